/*
 * Thin data access for game server extra settings (GameServerExtendConfig), stock channel records
 * (StockChannelInfo) and a list of stock orders to be booked in. Single rows go through the Table
 * helpers, and the list searches turn filter keys into conditions through Sql.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class StockChannelManage
    {
        public bool DeleteGameServerExtendConfig(Guid Guid)
        {
            return Table.Delete<GameServerExtendConfig>(Guid);
        }

        public bool DeleteStockChannelInfo(Guid infoguid)
        {
            return Table.Delete<StockChannelInfo>(infoguid);
        }

        public bool InsertGameServerExtendConfig(GameServerExtendConfig m_GameServerExtendConfig)
        {
            return Table.Insert(m_GameServerExtendConfig);
        }

        public bool InsertStockChannelInfo(StockChannelInfo channelinfo)
        {
            return Table.Insert(channelinfo);
        }

        public GameServerExtendConfig SelectGameServerExtendConfig(Guid m_Guid)
        {
            return Table.Select<GameServerExtendConfig>(m_Guid);
        }

        public IList<GameServerExtendConfig> SelectGameServerExtendConfigList(Hashtable ht)
        {
            // A GameCode filter matches by prefix, so "G1" selects the settings of every server
            // whose code starts with "G1".
            return Table.Rows<GameServerExtendConfig>(new Sql().Equal(ht, "GameCode", "GameServerCode LIKE {0} || '%'")
                .Query("SELECT * FROM GameServerExtendConfig", "ORDER BY GameServerCode").Tables[0]);
        }

        public StockChannelInfo SelectStockChannelInfo(Guid orderguid)
        {
            return Table.Select<StockChannelInfo>(orderguid);
        }

        public DataSet SelectStockChannelInfoList(Hashtable ht)
        {
            // The two CreateTimeComparer keys bound CreateTime inclusively on either side, and the
            // list comes newest first.
            return new Sql().Equal(ht, "CreateTimeComparerStart", "CreateTime >= {0}", "CreateTimeComparerEnd", "CreateTime <= {0}")
                .Query("SELECT * FROM StockChannelInfo", "ORDER BY CreateTime DESC");
        }

        public bool UpdateGameServerExtendConfig(GameServerExtendConfig m_GameServerExtendConfig)
        {
            return Table.Update(m_GameServerExtendConfig);
        }

        public bool UpdateStockChannelInfo(Hashtable ht, Guid orderguid)
        {
            // Only the columns named as keys in ht are changed on the record found by orderguid.
            return Table.Update<StockChannelInfo>(ht, orderguid);
        }

        /// <summary>
        /// Orders come oldest first. The inner join drops any order whose GuidGameAccountPart has
        /// no matching character row.
        /// </summary>
        public DataTable selectWrokroomAutoGet(Hashtable ht)
        {
            // The orders waiting to be booked in (keys: StockOrderInfo columns), each with the stock of the
            // character that receives it.
            return new Sql().Equal(ht, "GameServerCode", "o.GameServerCode = {0}", "Status", "o.Status = {0}", "WebSiteMark", "o.WebSiteMark = {0}")
                .Query("SELECT o.Guid, o.Code, o.GameServerCode, o.WebSiteMark, o.Status, o.StockTotalValue, o.StockTotalPrice, o.GuidGameAccountPart,"
                    + " p.CharacterName, p.StorageValue FROM StockOrderInfo o JOIN GameAccountPartInfo p ON p.Guid = o.GuidGameAccountPart", "ORDER BY o.CreateTime").Tables[0];
        }
    }
}
