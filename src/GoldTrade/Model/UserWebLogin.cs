/*
 * Holds a web user's login record per site: name, password, level, type, status, points, login
 * count and last login details.
 */
using System;

namespace Model
{
    public class UserWebLogin
    {
        public DateTime CreateTime { get; set; }
        public string Fullname { get; set; }
        public Guid Guid { get; set; }
        public int Integral { get; set; }
        public int LoginCount { get; set; }
        public string Password { get; set; }
        public int Status { get; set; }
        public string UserLevel { get; set; }
        public int UserType { get; set; }
        public string Username { get; set; }
        public string WebSiteMark { get; set; }
        /// <summary>
        /// Lower-case lastLogiinIp and lastLoginTime are the exact names anything referring to them
        /// must use.
        /// </summary>
        public string lastLogiinIp { get; set; }
        public DateTime lastLoginTime { get; set; }
    }
}
