/*
 * Links a role Guid to a module Guid.
 */
using System;

namespace Model
{
    public class RoleModuleRelation
    {
        public Guid Guid { get; set; }
        public Guid GuidModule { get; set; }
        public Guid GuidRole { get; set; }
    }
}
