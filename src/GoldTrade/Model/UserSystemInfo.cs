/*
 * Holds a system user's code, name, password, department, status and creation time.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    public class UserSystemInfo
    {
        public DateTime CreateTime { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidDept { get; set; }
        /// <summary>
        /// Starts null rather than empty, so callers must create the list before adding to it.
        /// </summary>
        public List<Guid> GuidRoleList { get; set; }
        public string Password { get; set; }
        public int Status { get; set; }
        public string UserCode { get; set; }
        public string Username { get; set; }
    }
}
