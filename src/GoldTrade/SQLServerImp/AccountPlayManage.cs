/*
 * Wraps the generic Table helpers to insert, update, delete and list manager and player records,
 * and builds a filtered, paged player query. Most methods pass their record or key straight to
 * Table and return its result; only SelectPlayerList composes conditions itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class AccountPlayManage
    {
        public bool AddPlayerInfo(AccountPlayerInfo player)
        {
            return Table.Insert(player);
        }

        public bool DeleteManager(Guid managerguid)
        {
            return Table.Delete<AccountManageInfo>(managerguid);
        }

        public bool DeletePlayerInfo(Guid playerguid)
        {
            return Table.Delete<AccountPlayerInfo>(playerguid);
        }

        public bool InsertManage(AccountManageInfo manager)
        {
            return Table.Insert(manager);
        }

        public DataTable SelectManagerList()
        {
            return Table.List<AccountManageInfo>(null).Tables[0];
        }

        /// <summary>One page of the listings that match strDic; pagecount: the number of pages.</summary>
        public DataTable SelectPlayerList(Dictionary<AccountPlayerInfo.Member, object> strDic, int PageIndex, int PageSize, ref int pagecount)
        {
            Sql filter = new Sql();
            foreach (KeyValuePair<AccountPlayerInfo.Member, object> e in strDic)
            {
                // CreateST and CreateET both bound CreateTime inclusively, giving a date range;
                // any other key becomes an equality test on the column named by the enum member.
                if (e.Key == AccountPlayerInfo.Member.CreateST)
                    filter.Add("CreateTime", ">=", e.Value);
                else if (e.Key == AccountPlayerInfo.Member.CreateET)
                    filter.Add("CreateTime", "<=", e.Value);
                else
                    filter.Add(e.Key.ToString(), "=", e.Value);
            }
            int total;
            // Callers pass a 1-based PageIndex while Page takes a 0-based one, so page 1 maps to
            // 0; rows come newest first.
            DataTable table = filter.Page("SELECT *", "FROM AccountPlayerInfo", "CreateTime DESC", PageSize, PageIndex - 1, out total).Tables[0];
            // The match count from Page feeds the page count returned through the ref parameter.
            pagecount = Sql.Pages(total, PageSize);
            return table;
        }

        public bool UpdateManager(AccountManageInfo manager)
        {
            return Table.Update(manager);
        }

        public bool UpdatePlayerInfo(AccountPlayerInfo player)
        {
            return Table.Update(player);
        }
    }
}
