using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    /// <summary>
    /// Power-leveling cost records (PLRecordData), one per game and site from EffectTime on; the
    /// operator who wrote a record last is kept in OperateUserName.
    /// </summary>
    public class PLRecordDataManage
    {
        public bool DeleteRecordData(Guid guid)
        {
            return Table.Delete<PLRecordData>(guid);
        }

        /// <summary>
        /// The records whose columns equal the given values (keys are column names).
        /// </summary>
        public IList<PLRecordData> GetAllPLRecordData(Dictionary<string, object> odata)
        {
            return Table.Rows<PLRecordData>(Table.List<PLRecordData>(odata).Tables[0]);
        }

        /// <summary>
        /// The latest record of the game.
        /// </summary>
        public PLRecordData GetPLRecordData(string gamecode)
        {
            List<PLRecordData> list = Table.Rows<PLRecordData>(Connection.Query("SELECT * FROM PLRecordData WHERE GameCode = @p0 ORDER BY EffectTime DESC LIMIT 1", gamecode).Tables[0]);
            return list.Count == 0 ? null : list[0];
        }
        public PLRecordData GetPLRecordData(Guid gamecode)
        {
            return Table.Select<PLRecordData>(gamecode);
        }

        /// <summary>
        /// The records of the comma-separated "sites" that take effect between "sEffectTime" and
        /// "eEffectTime".
        /// </summary>
        public IList<PLRecordData> GetPLRecordDataByTime(Dictionary<string, object> odata)
        {
            return Table.Rows<PLRecordData>(new Sql().And("EffectTime >= {0} AND EffectTime <= {1}", odata["sEffectTime"], odata["eEffectTime"]).In("WebSiteMark", odata["sites"].ToString().Split(','))
                .Query("SELECT * FROM PLRecordData").Tables[0]);
        }

        public bool InsertRecordData(PLRecordData data, SysUser user)
        {
            return Table.Insert(data) && SetOperator(data, user);
        }

        /// <summary>
        /// The power-leveling orders that match the tracking query: e-mail, order code, statuses and
        /// sites.
        /// </summary>
        public DataTable PLOrderTracking(Dictionary<ARule.PLOrderTracking, object> odata)
        {
            Hashtable where = new Hashtable();
            foreach (KeyValuePair<ARule.PLOrderTracking, object> e in odata)
                where[e.Key == ARule.PLOrderTracking.PLCusEmail ? "Email" : e.Key == ARule.PLOrderTracking.PLOrderCode ? "Code"
                    : e.Key == ARule.PLOrderTracking.OrderStatus ? "Status" : "WebSiteMark"] = e.Value;
            return Table.List<PLOrderInfo>(where).Tables[0];
        }

        public bool UpdateRecordData(PLRecordData data, SysUser user)
        {
            return Table.Update(data) && SetOperator(data, user);
        }

        private static bool SetOperator(PLRecordData data, SysUser user)
        {
            return Connection.Execute("UPDATE PLRecordData SET OperateUserName = @p0 WHERE Guid = @p1", user.Username, data.Guid) > 0;
        }
    }
}
