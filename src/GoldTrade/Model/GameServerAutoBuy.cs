/*
 * Pairs a game server code with an integer flag and a Guid.
 */
using System;

namespace Model
{
    public class GameServerAutoBuy
    {
        public int Flag { get; set; }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
    }
}
