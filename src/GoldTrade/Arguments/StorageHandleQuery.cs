/*
 * Storage handling criteria with two time spans, StartTime/EndTime and OrderST/OrderET. It has
 * both a single int Status and a StatusList, and either can be set without the other.
 */
using System;
using System.Collections.Generic;

namespace Arguments
{
    public class StorageHandleQuery
    {
        public DateTime EndTime { get; set; }
        public string OrderCode { get; set; }
        public DateTime OrderET { get; set; }
        public DateTime OrderST { get; set; }
        public DateTime StartTime { get; set; }
        public int Status { get; set; }
        public List<int> StatusList { get; set; }
        public string UserName { get; set; }
    }
}
