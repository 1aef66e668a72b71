/*
 * Reads and writes cUserInfo rows, each call on its own SQLite connection: Command opens the
 * connection and binds values as @p0, @p1 by position, and Scalar, Execute and Read close that
 * connection when done. Users are added, changed, removed, fetched by U_ID, paged, or looked up by
 * name and password. Paging also records the total number of users for RecordCount.
 */
using System;
using System.Collections;
using System.Configuration;
using Mono.Data.Sqlite;
using Model;

namespace DAL
{
    /// <summary>Data layer of the user info (table cUserInfo) over the part's SQLite database.</summary>
    public class IcUserInfo
    {
        /// <summary>
        /// Set only by GetcUserInfoList, so it stays 0 until that has run on this instance.
        /// </summary>
        private int recordCount;

        /// <summary>The number of users, as counted by the last GetcUserInfoList.</summary>
        public int RecordCount
        {
            get { return recordCount; }
        }

        /// <summary>
        /// Opens a new connection each time and hands it back inside the command; the caller must
        /// dispose cmd.Connection, as the nested using blocks below do.
        /// </summary>
        private static SqliteCommand Command(string sql, params object[] values)
        {
            SqliteConnection conn = new SqliteConnection(ConfigurationManager.AppSettings["ConnectionString"]);
            conn.Open();
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return cmd;
        }

        private static object Scalar(string sql, params object[] values)
        {
            using (SqliteCommand cmd = Command(sql, values))
            using (cmd.Connection)
                return cmd.ExecuteScalar();
        }

        private static int Execute(string sql, params object[] values)
        {
            using (SqliteCommand cmd = Command(sql, values))
            using (cmd.Connection)
                return cmd.ExecuteNonQuery();
        }

        /// <summary>Adds a user and returns its new U_ID.</summary>
        public int Insert(cUserInfoInfo info)
        {
            // Both statements run in one command on one connection, so last_insert_rowid gives
            // this insert's key.
            return Convert.ToInt32(Scalar("insert into cUserInfo (U_Name,U_Pwd) values (@p0,@p1); select last_insert_rowid()", info.U_Name, info.U_Pwd));
        }

        public int Update(cUserInfoInfo info)
        {
            // Returns the number of rows changed, 0 when no user has that U_ID.
            return Execute("update cUserInfo set U_Name=@p0,U_Pwd=@p1 where U_ID=@p2", info.U_Name, info.U_Pwd, info.U_ID);
        }

        public int Del(int U_ID)
        {
            return Execute("delete from cUserInfo where U_ID=@p0", U_ID);
        }

        public cUserInfoInfo GetcUserInfoInfo(int U_ID)
        {
            IList list = Read("select U_ID,U_Name,U_Pwd from cUserInfo where U_ID=@p0", U_ID);
            return list.Count == 0 ? null : (cUserInfoInfo)list[0];
        }

        /// <summary>Page pageNo (from 1) of the users, pageSize a page; sets RecordCount.</summary>
        public IList GetcUserInfoList(int pageSize, int pageNo)
        {
            // The count covers all users, not only the requested page, and runs on a separate
            // connection from the page read.
            recordCount = Convert.ToInt32(Scalar("select count(*) from cUserInfo"));
            // Example: pageSize 10 and pageNo 3 give offset 20, so users 21 to 30 in U_ID order
            // are returned.
            return Read("select U_ID,U_Name,U_Pwd from cUserInfo order by U_ID limit @p0 offset @p1", pageSize, pageSize * (pageNo - 1));
        }

        /// <summary>The U_ID of the user with this name and password, 0 when there is none.</summary>
        public int ExistsUserInfo(cUserInfoInfo cu)
        {
            // ExecuteScalar gives null when nothing matches, which becomes 0; if several rows
            // share the name and password, the first one returned is used.
            object id = Scalar("select U_ID from cUserInfo where U_Name=@p0 and U_Pwd=@p1", cu.U_Name, cu.U_Pwd);
            return id == null ? 0 : Convert.ToInt32(id);
        }

        /// <summary>
        /// Maps each row to a cUserInfoInfo; a database null in U_Name or U_Pwd becomes null,
        /// because the as cast fails on DBNull.
        /// </summary>
        private static IList Read(string sql, params object[] values)
        {
            ArrayList list = new ArrayList();
            using (SqliteCommand cmd = Command(sql, values))
            using (cmd.Connection)
            using (SqliteDataReader dr = cmd.ExecuteReader())
                while (dr.Read())
                {
                    cUserInfoInfo info = new cUserInfoInfo();
                    info.U_ID = Convert.ToInt32(dr["U_ID"]);
                    info.U_Name = dr["U_Name"] as string;
                    info.U_Pwd = dr["U_Pwd"] as string;
                    list.Add(info);
                }
            return list;
        }
    }
}
