/*
 * Reads and writes AccountRecordData rows through the Table and Connection helpers. It fetches
 * single records by key or by game, and lists whose filter terms come from AccountManage.Filter.
 * Inserts and updates first stamp the acting user and the current time onto the record. The class
 * holds no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Database;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class AccountRecordDataManage
    {
        public bool DeleteRecordData(Guid guid)
        {
            return Table.Delete<AccountRecordData>(guid);
        }

        /// <summary>The game's record in effect now (the latest whose EffectTime has come).</summary>
        public AccountRecordData GetAccountRecordData(string gamecode)
        {
            // EffectTime <= now leaves out rows not yet in effect, and descending order with LIMIT
            // 1 keeps the newest of the rest. FirstOrDefault gives null when the game has none.
            return Table.Rows<AccountRecordData>(Connection.Query("SELECT * FROM AccountRecordData WHERE GameCode = @p0 AND EffectTime <= @p1 ORDER BY EffectTime DESC LIMIT 1", gamecode, DateTime.Now).Tables[0]).FirstOrDefault();
        }
        public AccountRecordData GetAccountRecordData(Guid gamecode)
        {
            // Despite the parameter name, this looks the record up by its Guid key.
            return Table.Select<AccountRecordData>(gamecode);
        }

        /// <summary>Records whose EffectTime lies from "StartTime" to "EndTime" (and of "GameCode").</summary>
        public IList<AccountRecordData> GetAccountRecordDataByTime(Dictionary<string, object> odata)
        {
            return Table.Rows<AccountRecordData>(AccountManage.Filter(typeof(AccountRecordData), string.Empty, odata, "EffectTime").Query("SELECT * FROM AccountRecordData", " ORDER BY EffectTime").Tables[0]);
        }

        /// <summary>Records whose columns equal the entries of odata.</summary>
        public IList<AccountRecordData> GetAllAccountRecordData(Dictionary<string, object> odata)
        {
            return Table.Rows<AccountRecordData>(AccountManage.Filter(typeof(AccountRecordData), string.Empty, odata, "CreateTime").Query("SELECT * FROM AccountRecordData", " ORDER BY GameCode, EffectTime").Tables[0]);
        }

        public bool InsertRecordData(AccountRecordData data, SysUser user)
        {
            data.CreateUser = user == null ? string.Empty : user.Username;
            data.CreateTime = DateTime.Now;
            return Table.Insert(data);
        }

        public bool UpdateRecordData(AccountRecordData data, SysUser user)
        {
            // Update restamps CreateUser and CreateTime too, so after an update they name the last
            // writer and time. A null user is stored as an empty name.
            data.CreateUser = user == null ? string.Empty : user.Username;
            data.CreateTime = DateTime.Now;
            return Table.Update(data);
        }
    }
}
