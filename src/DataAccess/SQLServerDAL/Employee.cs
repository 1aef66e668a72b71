/*
 * Reads and writes the Employee table of the SQLite database named by the ConnectionString app
 * setting. Each public method opens its own connection through Open and builds a command whose
 * positional values bind to @p0, @p1 and so on, in order. The connection is disposed before the
 * method returns, so calls share no state. Reads go through Query into a DataSet, and writes go
 * through Execute.
 */
using System;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace DataAccess.SQLServerDAL
{
    /// <summary>The employees (table Employee) of the sample's SQLite database (appSettings "ConnectionString").</summary>
    public class Employee
    {
        private static SqliteCommand Command(SqliteConnection conn, string sql, params object[] values)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            // A null argument is sent as DBNull.Value, which SQLite stores as NULL.
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        private static SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection(ConfigurationManager.AppSettings["ConnectionString"]);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Returns the affected row count, although the public methods of this class discard it.
        /// </summary>
        private static int Execute(string sql, params object[] values)
        {
            using (SqliteConnection conn = Open())
                return Command(conn, sql, values).ExecuteNonQuery();
        }

        /// <summary>
        /// The connection is closed once Fill has copied the rows, so the returned DataSet stands
        /// alone; its single table is named ds.
        /// </summary>
        private static DataSet Query(string sql, params object[] values)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection conn = Open())
                new SqliteDataAdapter(Command(conn, sql, values)).Fill(ds, "ds");
            return ds;
        }

        public bool Exists(int ID)
        {
            // Convert.ToInt32 turns SQLite's long count into an int, so the result is true when at
            // least one row has this ID.
            using (SqliteConnection conn = Open())
                return Convert.ToInt32(Command(conn, "select count(1) from Employee where ID=@p0", ID).ExecuteScalar()) > 0;
        }

        /// <summary>Adds the employee; the database gives its ID.</summary>
        public void Add(DataAccess.Model.Employee model)
        {
            // The new ID is not read back, so model.ID keeps whatever value the caller passed in.
            Execute("insert into Employee (Name, Sex, Department, Salary) values (@p0,@p1,@p2,@p3)", model.Name, model.Sex, model.Department, model.Salary);
        }

        public void Update(DataAccess.Model.Employee model)
        {
            // Rows are matched on model.ID; an ID that has no row changes nothing and raises no
            // error.
            Execute("update Employee set Name=@p0, Sex=@p1, Department=@p2, Salary=@p3 where ID=@p4", model.Name, model.Sex, model.Department, model.Salary, model.ID);
        }

        public void Delete(int ID)
        {
            Execute("delete from Employee where ID=@p0", ID);
        }

        /// <summary>The employee with this ID, null when there is none.</summary>
        public DataAccess.Model.Employee GetModel(int ID)
        {
            // Tables[0] is the single table that Query fills.
            DataTable table = Query("select * from Employee where ID=@p0", ID).Tables[0];
            if (table.Rows.Count == 0)
                return null;
            DataRow row = table.Rows[0];
            DataAccess.Model.Employee model = new DataAccess.Model.Employee();
            model.ID = Convert.ToInt32(row["ID"]);
            // The as cast gives null for a NULL column instead of throwing.
            model.Name = row["Name"] as string;
            model.Sex = row["Sex"] as string;
            model.Department = row["Department"] as string;
            // A NULL salary becomes 0, so a returned 0 cannot tell a missing salary from a real
            // zero.
            model.Salary = row["Salary"] == DBNull.Value ? 0 : Convert.ToDecimal(row["Salary"]);
            return model;
        }

        public DataSet GetList()
        {
            return Query("select * from Employee order by ID");
        }

        /// <summary>Page PageIndex (from 1) of PageSize employees of the where clause (all when it is empty).</summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere)
        {
            // PageIndex counts from 1: with PageSize 10 and PageIndex 3 the offset is 10 × 2 = 20,
            // which gives rows 21 to 30 in ID order. strWhere is joined into the SQL text, while
            // limit and offset are bound as parameters.
            return Query("select * from Employee" + (string.IsNullOrEmpty(strWhere) ? "" : " where " + strWhere) + " order by ID limit @p0 offset @p1", PageSize, PageSize * (PageIndex - 1));
        }
    }
}
