/*
 * Holds one user name with a Guid, and nothing else.
 */
using System;

namespace Model
{
    public class ItemAdmin
    {
        public Guid Guid { get; set; }
        public string UserName { get; set; }
    }
}
