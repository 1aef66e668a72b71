/*
 * Declares a settable record with decimal ADRate and CBPrice, creation and effect times, a
 * creator, a game code and a Guid.
 */
using System;

namespace Model
{
    public class AccountRecordData
    {
        public decimal ADRate { get; set; }
        public decimal CBPrice { get; set; }
        public DateTime CreateTime { get; set; }
        public string CreateUser { get; set; }
        public DateTime EffectTime { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
    }
}
