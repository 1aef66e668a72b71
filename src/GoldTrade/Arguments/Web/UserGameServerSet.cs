/*
 * Binds a user, given by Guid, name and int type, to a game code and a list of UserWebGameServer
 * entries.
 */
using System;
using System.Collections.Generic;
using Model;

namespace Arguments.Web
{
    public class UserGameServerSet
    {
        public string GameCode { get; set; }
        public List<UserWebGameServer> ServerList { get; set; }
        public Guid UserGuid { get; set; }
        public string UserName { get; set; }
        public int UserType { get; set; }
    }
}
