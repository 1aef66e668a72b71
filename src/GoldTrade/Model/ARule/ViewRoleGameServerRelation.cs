/*
 * Adds a nested enum to ARule whose only member, RoleGuid, takes the value 0.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum ViewRoleGameServerRelation
        {
            RoleGuid,
        }
    }
}
