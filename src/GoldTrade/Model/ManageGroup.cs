/*
 * Holds a group name with its Guid.
 */
using System;

namespace Model
{
    public class ManageGroup
    {
        public string GroupName { get; set; }
        public Guid Guid { get; set; }
    }
}
