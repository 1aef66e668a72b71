/*
 * Holds a search account's name, password, status and count; the nested enum lists four names,
 * valued 0 to 3.
 */
using System;

namespace Model
{
    public class SearchAccountInfo
    {
        public enum Member
        {
            Guid,
            AccountName,
            GameServerCode,
            AccountStatus,
        }
        public string AccountName { get; set; }
        public string AccountPassWord { get; set; }
        public int AccountStatus { get; set; }
        public Guid Guid { get; set; }
        public int StatusCount { get; set; }
    }
}
