/*
 * Runs SQL against an SQLite database through one connection that opens on first use and stays
 * until Dispose. Statements built through Command pass through SqlFunctions.Prepare, and the
 * static constructor registers SqlFunctions before any instance is used. Queries go through Run
 * and writes through InTransaction; both clear ErroMessage first and catch exceptions into it,
 * returning null or false, so callers must check the result. Fill copies query results into
 * DataTables and chooses the column types itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

namespace DataAcc
{
    /// <summary>
    /// 数据访问类：在本程序的 SQLite 数据库上执行 SQL。
    /// 出错时不抛出异常，错误信息放在 ErroMessage 中（无错为空串）。
    /// </summary>
    public class OleDataAcc : IDisposable
    {
        /// <summary>
        /// 当前数据库类型。默认 Oracle：代码中该类型的分支（IFNULL、CONCAT、substr）SQLite 可以执行，
        /// 所有分支共用的 SQL Server 函数（LEN、LEFT、RIGHT）由 SqlFunctions 注册。
        /// </summary>
        public static DBConnInfo.enumConnType dbType = DBConnInfo.enumConnType.Oracle;

        /// <summary>
        /// 最近一次操作的错误信息
        /// </summary>
        public string ErroMessage = string.Empty;

        /// <summary>
        /// Created closed by the constructor and set to null by Dispose, after which any call fails
        /// with a NullReferenceException in Conn.
        /// </summary>
        private SqliteConnection m_conn;

        static OleDataAcc()
        {
            // Runs once per process, before the first instance is created or any static member is
            // used.
            SqlFunctions.Register();
        }

        public OleDataAcc(string sConn)
        {
            // Only builds the connection; nothing opens until a command needs Conn, so a bad
            // connection string fails on the first call.
            m_conn = new SqliteConnection(sConn);
        }

        private SqliteConnection Conn
        {
            get
            {
                if (m_conn.State != ConnectionState.Open)
                {
                    m_conn.Open();
                    // SQLite's automatic indexes compare without the RTRIM collation of the code
                    // columns, which loses rows in joins
                    using (SqliteCommand cmd = m_conn.CreateCommand())
                    {
                        cmd.CommandText = "PRAGMA automatic_index = OFF";
                        cmd.ExecuteNonQuery();
                    }
                }
                return m_conn;
            }
        }

        private SqliteCommand Command(string sSql, SqliteTransaction trans)
        {
            // Reading Conn here opens the connection if needed.
            SqliteCommand cmd = Conn.CreateCommand();
            cmd.CommandText = SqlFunctions.Prepare(sSql);
            // Null for reads; writes pass the transaction from InTransaction, which is null when
            // bTrans is false.
            cmd.Transaction = trans;
            return cmd;
        }

        /// <summary>
        /// 查询，结果放入名为 sTableName 的表
        /// </summary>
        public DataSet GetDataSet(string sSql, string sTableName)
        {
            return GetDataSet(new string[] { sSql }, new string[] { sTableName });
        }

        /// <summary>
        /// 依次执行多条查询，第 i 条的结果放入名为 sTableNames[i] 的表（同名则追加行）
        /// </summary>
        public DataSet GetDataSet(string[] sSqls, string[] sTableNames)
        {
            // A failure in any query discards the whole DataSet: Run returns null even when
            // earlier queries succeeded.
            return Run(delegate
            {
                DataSet ds = new DataSet();
                for (int i = 0; i < sSqls.Length; i++)
                {
                    // Each reader is closed before the next query starts on the shared connection.
                    using (SqliteDataReader dr = Command(sSqls[i], null).ExecuteReader())
                    {
                        // Queries with the same table name append into one table, and Fill matches
                        // their columns by name; names {"A","A"} give one table A holding the rows
                        // of both queries.
                        Fill(ds.Tables.Contains(sTableNames[i]) ? ds.Tables[sTableNames[i]] : ds.Tables.Add(sTableNames[i]), dr);
                    }
                }
                return ds;
            });
        }

        /// <summary>
        /// 执行一项操作；出错时记下错误信息，返回 null
        /// </summary>
        private T Run<T>(Func<T> f) where T : class
        {
            // Cleared first so that a success never leaves an earlier error behind.
            ErroMessage = string.Empty;
            try
            {
                // Only exceptions thrown inside f are caught; a reader returned by f can still
                // throw later, while it is being read.
                return f();
            }
            catch (Exception e)
            {
                ErroMessage = e.Message;
                // T is a class so null can signal failure; a null that f returns itself, such as
                // ExecuteScalar with no rows, looks the same but leaves ErroMessage empty.
                return null;
            }
        }

        /// <summary>
        /// 读入查询结果（同名表则追加行）。表字段按其声明的类型；计算列（SUM、COUNT...）在 SQLite 中
        /// 没有类型，全为数值或空时按 decimal，否则按字符串读入
        /// </summary>
        private static void Fill(DataTable dt, SqliteDataReader dr)
        {
            // All rows are buffered before the columns are made, because typing an untyped column
            // needs every value in it.
            List<object[]> rows = new List<object[]>();
            while (dr.Read())
            {
                object[] values = new object[dr.FieldCount];
                dr.GetValues(values);
                rows.Add(values);
            }
            DataColumn[] cols = new DataColumn[dr.FieldCount];
            for (int i = 0; i < cols.Length; i++)
            {
                string name = dr.GetName(i);
                // A name already in the table reuses that column, which is how a later query
                // appends rows; the IndexOf test stops two result columns with the same name from
                // sharing one DataColumn.
                if (dt.Columns.Contains(name) && Array.IndexOf(cols, dt.Columns[name]) < 0)
                {
                    cols[i] = dt.Columns[name];
                    continue;
                }
                // A duplicate name gets a number: a second column Total becomes Total1, or Total2
                // if Total1 is also taken.
                for (int n = 1; dt.Columns.Contains(name); n++) name = dr.GetName(i) + n;
                Type type = dr.GetFieldType(i);
                // An empty declared type marks an expression column; for example, SUM values read
                // as long 3 and double 4.5 give decimal, while a single text value makes the whole
                // column string.
                if (dr.GetDataTypeName(i) == string.Empty)
                {
                    type = rows.TrueForAll(r => r[i] is DBNull || r[i] is long || r[i] is double) ? typeof(decimal) : typeof(string);
                }
                cols[i] = dt.Columns.Add(name, type);
            }
            // BeginLoadData suspends constraint checks and index upkeep while the rows are added,
            // and EndLoadData restores them.
            dt.BeginLoadData();
            foreach (object[] values in rows)
            {
                DataRow row = dt.NewRow();
                for (int i = 0; i < cols.Length; i++) row[cols[i]] = values[i];
                dt.Rows.Add(row);
            }
            dt.EndLoadData();
            // AcceptChanges marks the loaded rows as unchanged, so a later UpDateDataSet writes
            // only the edits made after loading.
            dt.AcceptChanges();
        }

        /// <summary>
        /// 返回数据读取器（本对象 Dispose 前有效）
        /// </summary>
        public IDataReader GetDataReader(string sSql)
        {
            // The reader keeps the shared connection busy until it is closed; it is not closed
            // here, and the connection itself closes only on Dispose.
            return Run<IDataReader>(() => Command(sSql, null).ExecuteReader());
        }

        /// <summary>
        /// 返回查询结果的第一行第一列
        /// </summary>
        public object GetOnlyOneValue(string sSql)
        {
            // Returns null both on error and when there is no row; only ErroMessage tells the two
            // apart.
            return Run(() => Command(sSql, null).ExecuteScalar());
        }

        public bool ExecuteNonQuery(string sSql)
        {
            // Even a single statement runs inside a transaction.
            return ExecuteNonQuery(new string[] { sSql });
        }

        /// <summary>
        /// 在一个事务中执行多条语句，出错则全部回滚
        /// </summary>
        public bool ExecuteNonQuery(string[] sSqls)
        {
            return Execute(sSqls, null, true);
        }

        /// <summary>
        /// 不用事务依次执行多条语句（每条都带上参数 parms），遇错即停，已执行的不回滚
        /// </summary>
        public bool ExecuteNonQueryNoTrans(string[] sSqls, IDataParameter[] parms = null)
        {
            // With parms left null, the statements run without parameters.
            return Execute(sSqls, parms, false);
        }

        private bool Execute(string[] sSqls, IDataParameter[] parms, bool bTrans)
        {
            return InTransaction(bTrans, delegate(SqliteTransaction trans)
            {
                foreach (string sSql in sSqls)
                {
                    // Each statement gets new parameters copied from parms by name and value only,
                    // so one list can serve every statement.
                    SqliteCommand cmd = Command(sSql, trans);
                    if (parms != null)
                    {
                        foreach (IDataParameter p in parms)
                        {
                            cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
                        }
                    }
                    // A failure stops the loop; with a transaction the earlier statements roll
                    // back, without one they stay.
                    cmd.ExecuteNonQuery();
                }
            });
        }

        /// <summary>
        /// 执行一项写操作（bTrans 为真时在一个事务中，出错则回滚）；出错时记下错误信息，返回 false
        /// </summary>
        private bool InTransaction(bool bTrans, Action<SqliteTransaction> work)
        {
            ErroMessage = string.Empty;
            SqliteTransaction trans = null;
            try
            {
                if (bTrans)
                {
                    // Opens Conn first if needed; the statements in work must carry trans, as
                    // Execute's commands do through Command.
                    trans = Conn.BeginTransaction();
                }
                work(trans);
                if (trans != null)
                {
                    trans.Commit();
                }
                return true;
            }
            catch (Exception e)
            {
                ErroMessage = e.Message;
                if (trans != null)
                {
                    // Rolls back only when a transaction began; if BeginTransaction itself failed,
                    // trans is null and there is nothing to roll back.
                    trans.Rollback();
                }
                return false;
            }
        }

        /// <summary>
        /// 表（或视图）是否存在
        /// </summary>
        public bool TableExist(string sTableName)
        {
            // The match ignores case, so t_abc finds T_ABC, and a view counts as a table.
            SqliteCommand cmd = Command("select count(*) from sqlite_master where type in ('table','view') and name = @name COLLATE NOCASE", null);
            cmd.Parameters.AddWithValue("@name", sTableName);
            // Not wrapped in Run: a failure here throws to the caller and leaves ErroMessage
            // unchanged.
            return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
        }

        public bool UpDateDataSet(DataSet ds, string sSelectSql, string sTableName)
        {
            return UpDateDataSet(ds, new string[] { sSelectSql }, new string[] { sTableName });
        }

        /// <summary>
        /// 将数据集中各表的修改按对应的查询语句写回数据库（一个事务）
        /// </summary>
        public bool UpDateDataSet(DataSet ds, string[] sSelectSqls, string[] sTableNames)
        {
            return InTransaction(true, delegate(SqliteTransaction trans)
            {
                // sSelectSqls[i] describes the ds table named sTableNames[i]; all tables are
                // written in one transaction, so a failure in any of them rolls back the others.
                for (int i = 0; i < sSelectSqls.Length; i++)
                {
                    // The select command carries trans, and the command builder derives its
                    // commands from it.
                    using (SqliteDataAdapter da = new SqliteDataAdapter(Command(sSelectSqls[i], trans)))
                    using (new SqliteCommandBuilder(da))
                    {
                        // the builder makes the insert/update/delete commands (update and delete need the table's primary key)
                        da.Update(ds, sTableNames[i]);
                    }
                }
            });
        }

        /// <summary>
        /// 备份 SQL Server 数据库（bInit 为真时覆盖备份文件）。需要 SQL Server，
        /// 在其他数据库上该语句失败，错误放在 ErroMessage 中。
        /// </summary>
        public bool BackUpDataBaseForSQLServer(string sFileName, string sDBName, bool bInit)
        {
            // Runs without a transaction, and the names are bound as the parameters @db and @file
            // instead of being joined into the text.
            return ExecuteNonQueryNoTrans(new string[] { "BACKUP DATABASE @db TO DISK = @file WITH " + (bInit ? "INIT" : "NOINIT") },
                new IDataParameter[] { new SqliteParameter("@db", sDBName), new SqliteParameter("@file", sFileName) });
        }

        public void Dispose()
        {
            // A second call finds m_conn null and does nothing.
            if (m_conn != null)
            {
                m_conn.Dispose();
                m_conn = null;
            }
        }
    }
}
