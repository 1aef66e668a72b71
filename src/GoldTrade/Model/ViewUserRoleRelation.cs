/*
 * Pairs a user's login fields, department, status and creation time with one role's key and name.
 * It holds data only.
 */
using System;

namespace Model
{
    public class ViewUserRoleRelation
    {
        public DateTime CreateTime { get; set; }
        public Guid GuidDept { get; set; }
        public string Password { get; set; }
        public Guid RoleGuid { get; set; }
        public string RoleName { get; set; }
        public int Status { get; set; }
        public string UserCode { get; set; }
        public Guid UserGuid { get; set; }
        public string Username { get; set; }
    }
}
