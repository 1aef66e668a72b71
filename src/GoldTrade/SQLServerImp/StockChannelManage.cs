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
            return Table.Rows<GameServerExtendConfig>(Table.List<GameServerExtendConfig>(ht).Tables[0]);
        }

        public StockChannelInfo SelectStockChannelInfo(Guid orderguid)
        {
            return Table.Select<StockChannelInfo>(orderguid);
        }

        public DataSet SelectStockChannelInfoList(Hashtable ht)
        {
            return Table.List<StockChannelInfo>(ht);
        }

        public bool UpdateGameServerExtendConfig(GameServerExtendConfig m_GameServerExtendConfig)
        {
            return Table.Update(m_GameServerExtendConfig);
        }

        public bool UpdateStockChannelInfo(Hashtable ht, Guid orderguid)
        {
            return Table.Update<StockChannelInfo>(ht, orderguid);
        }

        public DataTable selectWrokroomAutoGet(Hashtable ht)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }
    }
}
