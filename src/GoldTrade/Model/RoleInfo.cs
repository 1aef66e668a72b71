/*
 * A role within a department Guid, with a name and an integer status.
 */
using System;

namespace Model
{
    public class RoleInfo
    {
        public Guid Guid { get; set; }
        public Guid GuidDept { get; set; }
        public string RoleName { get; set; }
        public int Status { get; set; }
    }
}
