/*
 * Names an order by Guid and carries a plain int Flag.
 */
using System;

namespace Arguments
{
    public class PLOrderPaymentHandleArgs
    {
        public int Flag { get; set; }
        public Guid OrderGuid { get; set; }
    }
}
