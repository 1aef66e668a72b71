/*
 * One log entry: command text, user name, creation time, and its content as raw bytes.
 */
using System;

namespace Model
{
    public class LogHandleInfo
    {
        public string Command { get; set; }
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        public byte[] LogContent { get; set; }
        public string Username { get; set; }
    }
}
