/*
 * Links a game server code to a search account by its Guid.
 */
using System;

namespace Model
{
    public class ServerCodeAccount
    {
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public Guid SearchAccountGuid { get; set; }
    }
}
