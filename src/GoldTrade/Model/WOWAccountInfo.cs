/*
 * Holds only a Guid key. AccountManage inserts, updates and deletes it through Table.
 */
using System;

namespace Model
{
    public class WOWAccountInfo
    {
        public Guid Guid { get; set; }
    }
}
