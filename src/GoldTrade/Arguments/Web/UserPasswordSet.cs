/*
 * Pairs a user Guid with new password text.
 */
using System;

namespace Arguments.Web
{
    public class UserPasswordSet
    {
        public string NewPassword { get; set; }
        public Guid UserGuid { get; set; }
    }
}
