/*
 * Business-layer operations for gold storage stocktaking records and gold-collection settlement
 * logs, all static and sharing no state, each handing its work to DAL.Storage. Adding a
 * stocktaking record can first fill in the prior stock from the account group, and updating one
 * stamps the check time and checking user. The two query methods build a Hashtable of column-keyed
 * criteria for the same DAL select. The settlement-log query turns the rows of the first returned
 * table into GoldCheckLog entities by column position.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BLL.Gold.Storage
{
    public class Check
    {
        /// <summary>
        /// 新增一项金库盘点记录
        /// </summary>
        /// <param name="checkinfo"></param>
        /// <returns></returns>
        public static bool Add(Model.StorageCheckInfo checkinfo, Entity.SysUser operateuser)
        {
            // The lookup runs only when an account group is set and StorageOldValue is still 0, so
            // a caller-supplied nonzero value is kept, while a genuine prior stock of 0 is also
            // looked up again.
            if (checkinfo.GuidGameAccountPart != Guid.Empty && checkinfo.StorageOldValue == 0)
            {
                //如果指定了账号分组，且没有指定更新前库存量
                checkinfo.StorageOldValue = Account.GetAccountPartInfo(checkinfo.GuidGameAccountPart, operateuser).StorageValue;
            }
            return DAL.Storage.InsertStorageCheckInfo(checkinfo);
        }

        /// <summary>
        /// 更新盘点记录[盘点时间，盘点人]
        /// </summary>
        /// <param name="m_Guid"></param>
        /// <param name="operateuser"></param>
        /// <returns></returns>
        public static bool Update(Guid m_Guid, Entity.SysUser operateuser)
        {
            // An empty Guid returns false without reaching the database.
            if (m_Guid == Guid.Empty)
            {
                return false;
            }
            else
            {
                // Only the check time, taken from the server's local clock, and the operator's
                // username are written to the record matched by m_Guid.
                Hashtable ht = new Hashtable();
                ht.Add(Model.ARule.StorageCheckInfo.CheckTime, DateTime.Now);   //盘点时间
                ht.Add(Model.ARule.StorageCheckInfo.CheckUser, operateuser.Username);   //盘点人
                return DAL.Storage.UpdateStorageCheckInfo(ht, m_Guid);
            }


        }
        /// <summary>
        /// 删除一条盘点记录
        /// </summary>
        /// <param name="checkguid"></param>
        /// <returns></returns>
        public static bool Delete(Guid checkguid, Entity.SysUser operateuser)
        {
            // The record is removed by its guid alone, and the result is whatever the DAL reports.
            return DAL.Storage.DeleteStorageCheckInfo(checkguid);
        }
      
        /// <summary>
        /// 获取账号分组的盘点记录[倒序结果]，如果没找到则返回一个长度为0的值
        /// </summary>
        /// <param name="accountpartguid"></param>
        /// <returns></returns>
        public static IList<Model.StorageCheckInfo> GetList(Guid accountpartguid, Entity.SysUser operateuser)
        {
            Hashtable ht = new Hashtable();
            // The key here is the literal column name rather than an ARule constant, and the
            // result comes back in whatever order the DAL select produces.
            ht.Add("GuidGameAccountPart", accountpartguid);
            return DAL.Storage.SelectStorageCheckInfoList(ht);
        }

        /// <summary>
        /// 根据提供的参数查询出金库盘点记录集
        /// </summary>
        /// <param name="args"></param>
        /// <param name="operater"></param>
        /// <returns></returns>
        public static IList<Model.StorageCheckInfo> GetList(Arguments.StorageCheckQuery args, Entity.SysUser operater)
        {
            IList<Model.StorageCheckInfo> list = new List<Model.StorageCheckInfo>();
            // Null strings and DateTime.MinValue dates are left out of the Hashtable, so they mean
            // "no filter" for that field.
            Hashtable ht = new Hashtable();
            //制单人
            if (args.CreateUser != null)
            {
                ht.Add(Model.ARule.StorageCheckInfo.CreateUser, args.CreateUser);
            }
            //所在服务器
            if (args.GameServerCode != null)
            {
                ht.Add(Model.ARule.StorageCheckInfo.GameServerCode, args.GameServerCode);
            }
            //盘点状态
            ht.Add(Model.ARule.StorageCheckInfo.CheckStatus, args.StorageState);
            //时间
            if (args.TimeStart != DateTime.MinValue)
                ht.Add(Model.ARule.StorageCheckInfo.CreateTime1, args.TimeStart);
            // Each bound is added on its own, so setting only TimeStart gives a range with no
            // upper limit.
            if (args.TimeEnd != DateTime.MinValue)
                ht.Add(Model.ARule.StorageCheckInfo.CreateTime2, args.TimeEnd);
            //查询
            return DAL.Storage.SelectStorageCheckInfoList(ht);
        }
        //采金记录

        #region 采金结算记录

        /// <summary>
        /// 采金结算记录
        /// </summary>
        /// <param name="goldchecklog"></param>
        /// <returns></returns>
        public static bool GoldCheckLogAdd(Entity.GoldCheckLog goldchecklog)
        {
            int in_i = 0;
            in_i = DAL.Storage.GoldCheckLogAdd(goldchecklog);
            // Any count of 0 or less is reported as failure.
            if (in_i <= 0)
            {

                return false;
            }
            return true;
        }
 
        /// <summary>
        /// 采金结算记录
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static IList<Entity.GoldCheckLog> GoldCheckLogSelect(Dictionary<string, DateTime> dic)
        {

            // The dictionary must hold both "from" and "to" keys, or the indexer throws
            // KeyNotFoundException.
            DateTime datefrom = dic["from"];
            DateTime dateto = dic["to"];
            System.Data.DataSet ds = DAL.Storage.GoldCheckLogSelect(datefrom, dateto);
                // A missing DataSet or one with no tables yields null rather than an empty list,
                // so callers must check for null.
                if (ds == null || ds.Tables.Count <= 0)
                    return null;
            System.Data.DataTable dt = ds.Tables[0];
            System.Data.DataRow[] drs = dt.Select();
            IList<Entity.GoldCheckLog> iLGoldCheckLog = new List<Entity.GoldCheckLog>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Entity.GoldCheckLog goldchecklog = new Entity.GoldCheckLog();
                // Columns are read by position: 0 guid, 1 order code, 2 server, 3 yielder, 4 order
                // gold, 5 create time, 6 check amount, 7 operator. Reordering the query's columns
                // breaks this mapping, and column 0 must hold a non-null Guid.
                goldchecklog.Guid = (Guid)drs[i][0];
                if (drs[i][1].ToString() != string.Empty || drs[i][1].ToString() != null)
                    goldchecklog.OrderCode = drs[i][1].ToString();
                else
                    goldchecklog.OrderCode = "";
                goldchecklog.GameServer = drs[i][2].ToString() != string.Empty ? drs[i][2].ToString() : "";
                goldchecklog.Yielder = drs[i][3].ToString() != string.Empty ? drs[i][3].ToString() : "";
                // A DBNull value turns into empty text and falls back to 0 or MinValue. Other text
                // is parsed with the current culture, so "12.5" becomes 12.5m, and text that does
                // not parse throws FormatException.
                goldchecklog.OrderGoldNum = drs[i][4].ToString() != string.Empty ? decimal.Parse(drs[i][4].ToString()) : 0;
                goldchecklog.CreateTime = drs[i][5].ToString() != string.Empty ? DateTime.Parse(drs[i][5].ToString()) : DateTime.MinValue;
                goldchecklog.CheckNum = drs[i][6].ToString() != string.Empty ? decimal.Parse(drs[i][6].ToString()) : 0;
                goldchecklog.OperationUser = drs[i][7].ToString() != string.Empty ? drs[i][7].ToString() : "";
                iLGoldCheckLog.Add(goldchecklog);

            }
            // A table with no rows returns an empty list, not null.
            return iLGoldCheckLog;

        }


        #endregion


    }
}
