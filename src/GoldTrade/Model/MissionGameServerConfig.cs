using System;

namespace Model
{
    /// <summary>
    /// The price mission that runs on a game server for a site.
    /// </summary>
    public class MissionGameServerConfig
    {
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public Guid MissionGuid { get; set; }
        public string WebSiteMark { get; set; }
    }
}
