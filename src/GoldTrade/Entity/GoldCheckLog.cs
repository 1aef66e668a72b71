/*
 * A gold check record: the order and its gold amount, the checked amount, server, yielder,
 * operating user and time.
 */
using System;

namespace Entity
{
    public class GoldCheckLog
    {
        public decimal CheckNum { get; set; }
        public DateTime CreateTime { get; set; }
        public string GameServer { get; set; }
        public Guid Guid { get; set; }
        public string OperationUser { get; set; }
        public string OrderCode { get; set; }
        public decimal OrderGoldNum { get; set; }
        public string Yielder { get; set; }
    }
}
