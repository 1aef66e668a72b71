/*
 * A module: code, name, integer status, creation time and Guid.
 */
using System;

namespace Model
{
    public class ModuleInfo
    {
        public string Code { get; set; }
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public int Status { get; set; }
    }
}
