using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class PlayerStatusManage
    {
        public bool AddInfo(IList<PlayerStatusInfo> playerstatuslist)
        {
            return playerstatuslist.All(Table.Insert);
        }

        public bool DeletePlayerStatusInfo(Guid playerguid)
        {
            return Table.Delete<PlayerStatusInfo>(playerguid);
        }

        public DataTable SearchPlayerStatusList(Hashtable ht)
        {
            return Table.List<PlayerStatusInfo>(ht).Tables[0];
        }

        /// <summary>
        /// The characters of a server whose status came in longest ago, at most count of them.
        /// </summary>
        public DataTable SearchPlayerStatusList(string gameservercode, int count)
        {
            return Connection.Query("SELECT ManageGuid, CharName, GameServerCode FROM PlayerStatusInfo WHERE GameServerCode = @p0 ORDER BY ReceiveTime LIMIT @p1", gameservercode, count).Tables[0];
        }

        public bool UpdateInfo(IList<PlayerStatusInfo> playerstatuslist)
        {
            return playerstatuslist.All(Table.Update);
        }

        /// <summary>
        /// Stores the status that came in for each character (found by name and server).
        /// </summary>
        public bool UpdatePlayerStatusInfo(IList<PlayerStatusInfo> list)
        {
            return list.All(s => Connection.Execute("UPDATE PlayerStatusInfo SET Status = @p0, StatusRemark = @p1, ServerExp = @p2, ReceiveTime = @p3 WHERE CharName = @p4 AND GameServerCode = @p5",
                s.Status, s.StatusRemark, s.ServerExp, s.ReceiveTime, s.CharName, s.GameServerCode) > 0);
        }
    }
}
