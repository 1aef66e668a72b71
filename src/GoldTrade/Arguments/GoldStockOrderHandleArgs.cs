/*
 * Two values: a log string and an order Guid.
 */
using System;

namespace Arguments
{
    public class GoldStockOrderHandleArgs
    {
        public string HandleLog { get; set; }
        public Guid OrderGuid { get; set; }
    }
}
