/*
 * Links a game server code to a site mark under a Guid.
 */
using System;

namespace Model
{
    public class GoldSaleStockConfig
    {
        /// <summary>
        /// Lists the class's two string properties by name.
        /// </summary>
        public enum E_Member
        {
            GameServerCode,
            WebSiteMark,
        }
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public string WebSiteMark { get; set; }
    }
}
