/*
 * Holds login tracking for one user by UserInfoGuid: last login time and IP, count, last password
 * change and a remark.
 */
using System;

namespace Model
{
    public class SysUserLoginCheck
    {
        public Guid Guid { get; set; }
        public DateTime LastLoginTime { get; set; }
        public DateTime LatestUpdatePwdTime { get; set; }
        public int LoginCount { get; set; }
        public string LoginIP { get; set; }
        public string Remark { get; set; }
        public Guid UserInfoGuid { get; set; }
    }
}
