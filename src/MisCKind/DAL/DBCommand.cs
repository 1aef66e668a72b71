/*
 * Maps each stored-procedure name to SQL run on one SQLite connection, which the constructor opens
 * and Dispose closes, so each instance must be disposed. The three public Exec methods all pass
 * through Run. Run picks the SQL by name and binds the named inputs in order through Command. It
 * then derives the success flag and any output values from the number of rows changed.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace DAL
{
    /// <summary>
    /// Runs the stored procedures of the MIS layer on its SQLite database (appSettings "ConnectionString");
    /// the procedures are written below in C#. A command table holds the input parameters by name
    /// ("CKind") and the output parameters as "type:name" ("0:Flag"). A procedure succeeds when it
    /// runs without error and, where it has a Flag, sets it to "1".
    /// </summary>
    public class DBCommand : IDisposable
    {
        /// <summary>
        /// This connection is opened once per instance and shared by every call made on it.
        /// </summary>
        private readonly SqliteConnection conn;

        public DBCommand()
        {
            conn = new SqliteConnection(ConfigurationManager.AppSettings["ConnectionString"]);
            conn.Open();
        }

        public void Dispose()
        {
            conn.Dispose();
        }

        public void ExecSpRecord(string parStoredProcedure, out bool parSuccess, out DataTable parResult)
        {
            // A procedure with no inputs gets an empty table, so no output parameter is set and
            // success depends only on the SQL running.
            ExecSpRecord(new Hashtable(), parStoredProcedure, out parSuccess, out parResult);
        }

        public void ExecSpRecord(Hashtable parCommand, string parStoredProcedure, out bool parSuccess, out DataTable parResult)
        {
            Hashtable output;
            parResult = Run(parCommand, parStoredProcedure, out parSuccess, out output);
        }

        public void ExecSpNonRec(Hashtable parCommand, string parStoredProcedure, out bool parSuccess)
        {
            Hashtable output;
            Run(parCommand, parStoredProcedure, out parSuccess, out output);
        }

        /// <summary>Also gives the output parameters by name ("Flag").</summary>
        public void ExecSpReturn(Hashtable parCommand, string parStoredProcedure, out bool parSuccess, out Hashtable parOutHash)
        {
            Run(parCommand, parStoredProcedure, out parSuccess, out parOutHash);
        }

        private DataTable Run(Hashtable command, string procedure, out bool success, out Hashtable output)
        {
            output = new Hashtable();
            DataTable result = null;
            int changed = 0;
            try
            {
                switch (procedure)
                {
                    case "SP_tblMisCkindInfo_Add":
                        // The insert happens only for a new CKind. For a duplicate, the select
                        // yields no row, so changed stays 0 and a Flag output reads "0".
                        changed = Execute("insert into tblMisCkindInfo (CKind, CKindName, Memo) select @p0, @p1, @p2 where not exists (select 1 from tblMisCkindInfo where CKind = @p0)",
                            command["CKind"], command["CKindName"], command["Memo"]);
                        break;
                    case "SP_tblMisCkindInfo_Modify":
                        changed = Execute("update tblMisCkindInfo set CKindName = @p1, Memo = @p2 where CKind = @p0",
                            command["CKind"], command["CKindName"], command["Memo"]);
                        break;
                    case "SP_tblMisCkindInfo_GetAll":
                        result = Query("select * from tblMisCkindInfo order by CKind");
                        break;
                    case "SP_tblMisCkindInfo_GetOne":
                        result = Query("select * from tblMisCkindInfo where CKind = @p0", command["CKind"]);
                        break;
                    // An unknown procedure name fails without touching the database.
                    default:
                        success = false;
                        return null;
                }
            }
            catch (SqliteException)
            {
                // Only SQLite errors are turned into a failure; exceptions of any other type
                // propagate to the caller.
                success = false;
                return null;
            }
            success = true;
            // Each key containing a colon is an output parameter, and the text after the colon
            // becomes its name. Example: "0:Flag" with one updated row gives output["Flag"]="1"
            // and success true. The query procedures leave changed at 0, so asking one of them for
            // an output makes success false.
            foreach (DictionaryEntry entry in command)
                if (entry.Key.ToString().IndexOf(':') >= 0)
                {
                    string name = entry.Key.ToString().Substring(entry.Key.ToString().IndexOf(':') + 1);
                    output[name] = changed > 0 ? "1" : "0";
                    success = changed > 0;
                }
            return result;
        }

        private SqliteCommand Command(string sql, object[] values)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        private int Execute(string sql, params object[] values)
        {
            return Command(sql, values).ExecuteNonQuery();
        }

        private DataTable Query(string sql, params object[] values)
        {
            DataTable table = new DataTable();
            new SqliteDataAdapter(Command(sql, values)).Fill(table);
            return table;
        }
    }
}
