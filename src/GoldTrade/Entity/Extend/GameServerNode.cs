using System.Collections.Generic;
using Model;

namespace Entity.Extend
{
    /// <summary>
    /// Groups game servers under their game: a server belongs to the game whose code starts its
    /// server code.
    /// </summary>
    public static class GameServerNode
    {
        public static IList<GameServerInfo> Fill(string gamecode, IList<GameServerInfo> serverlist)
        {
            IList<GameServerInfo> servers = new List<GameServerInfo>();
            foreach (GameServerInfo server in serverlist)
                if (server.Code != null && server.Code.StartsWith(gamecode))
                    servers.Add(server);
            return servers;
        }
    }
}
