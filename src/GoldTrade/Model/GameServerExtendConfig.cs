/*
 * Pairs a game server code with a Boolean IsAutoChannel setting and a Guid.
 */
using System;

namespace Model
{
    public class GameServerExtendConfig
    {
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public bool IsAutoChannel { get; set; }
    }
}
