/*
 * Links one user to one role by their Guids.
 */
using System;

namespace Model
{
    public class UserRoleRelation
    {
        public Guid Guid { get; set; }
        public Guid GuidRole { get; set; }
        public Guid GuidUser { get; set; }
    }
}
