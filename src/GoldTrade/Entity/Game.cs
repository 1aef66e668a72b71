/*
 * A game's copied column values plus its server list, which the constructor leaves null for the
 * caller to set.
 */
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace Entity
{
    public class Game : GameInfo
    {
        public Game()
        {
        }
        public Game(GameInfo gameinfo)
        {
            Table.Copy(gameinfo, this);
        }

        public IList<GameServerInfo> ServerList { get; set; }
    }
}
