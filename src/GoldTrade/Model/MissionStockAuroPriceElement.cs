/*
 * A named element with a code, a summary and a Guid; plain data only.
 */
using System;

namespace Model
{
    public class MissionStockAuroPriceElement
    {
        public string Code { get; set; }
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public string Summary { get; set; }
    }
}
