using System.Collections;
using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace BLL
{
    /// <summary>
    /// Site configuration look-ups.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// The game line that a sales site runs for a game, or null when the site has none.
        /// </summary>
        public static WebSiteGame GetGameInfo(string websitemark, string gamecode)
        {
            Hashtable where = new Hashtable();
            where.Add("WebSiteMark", websitemark);
            where.Add("GameCode", gamecode);
            List<WebSiteGame> list = Table.Rows<WebSiteGame>(Table.List<WebSiteGame>(where).Tables[0]);
            return list.Count > 0 ? list[0] : null;
        }
    }
}
