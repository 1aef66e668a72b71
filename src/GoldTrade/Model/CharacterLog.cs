/*
 * Declares a character log record that names the operating user by code and name, and the order by
 * both code and Guid.
 */
using System;

namespace Model
{
    public class CharacterLog
    {
        public string CharacterName { get; set; }
        public DateTime CreateTime { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public string OperateUserCode { get; set; }
        public string OperateUserName { get; set; }
        public string OrderCode { get; set; }
        public Guid OrderGuid { get; set; }
    }
}
