using System;

namespace Model
{
    public class UserRoleRelation
    {
        public Guid Guid { get; set; }
    }
}
