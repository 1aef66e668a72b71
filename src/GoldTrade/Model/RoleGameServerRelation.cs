/*
 * Links a role Guid to one game server code.
 */
using System;

namespace Model
{
    public class RoleGameServerRelation
    {
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidRole { get; set; }
    }
}
