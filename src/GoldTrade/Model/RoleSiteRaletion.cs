/*
 * Links a role Guid to one site mark.
 */
using System;

namespace Model
{
    public class RoleSiteRaletion
    {
        public Guid Guid { get; set; }
        public Guid GuidRole { get; set; }
        public string WebSiteMark { get; set; }
    }
}
