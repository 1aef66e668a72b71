/*
 * Everything one order handling call needs: order, client and client-order Guids, status and flag
 * arrays, log and remark texts. OtherData is an untyped object that a reader has to cast.
 */
using System;
using System.Collections.Generic;
using Model;

namespace Arguments
{
    public class PLOrderHandleArgs
    {
        public Guid ClientGuid { get; set; }
        public Guid ClientOrderGuid { get; set; }
        public Named.PLOrderStatus[] CompleteFlags { get; set; }
        public string HandleLog { get; set; }
        public Named.PLProblemsOrderFlag[] OrderFlags { get; set; }
        public Guid OrderGuid { get; set; }
        public object OtherData { get; set; }
        public string Remark { get; set; }
    }
}
