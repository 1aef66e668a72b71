/*
 * Plain data holder for one command handed to CWowPlus: the Lua text, its target server, and its
 * priority, timing and result.
 */
using System;

namespace WowPlus
{
    public class CWowCommand
    {
        public Guid ItemID { get; set; }
        public string Lua { get; set; }
        public long OverTime { get; set; }
        public int Priority { get; set; }
        public string Result { get; set; }
        public string RunTime { get; set; }
        public string Server { get; set; }
    }
}
