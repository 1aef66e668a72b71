using System;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace DataAcc
{
    /// <summary>
    /// The functions that the given SQL calls and SQLite lacks (LEN, LEFT, RIGHT, CONCAT),
    /// registered for every connection that OleDataAcc opens.
    /// </summary>
    internal static class SqlFunctions
    {
        internal static void Register()
        {
            SqliteFunction.RegisterFunction(typeof(Len));
            SqliteFunction.RegisterFunction(typeof(Left));
            SqliteFunction.RegisterFunction(typeof(Right));
            SqliteFunction.RegisterFunction(typeof(Concat));
        }

        /// <summary>
        /// SQLite parses LEFT and RIGHT as join keywords; written as [LEFT]( they call the functions below.
        /// </summary>
        internal static string Prepare(string sSql)
        {
            return Regex.Replace(sSql, @"\b(LEFT|RIGHT)\s*\(", "[$1](", RegexOptions.IgnoreCase);
        }

        private static string Text(object o)
        {
            return o == null || o is DBNull ? null : Convert.ToString(o);
        }

        /// <summary>LEN(s): length without trailing spaces.</summary>
        [SqliteFunction(Name = "LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Len : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                string s = Text(args[0]);
                return s == null ? (object)DBNull.Value : s.TrimEnd(' ').Length;
            }
        }

        /// <summary>LEFT(s, n) or RIGHT(s, n): the first or the last n characters.</summary>
        private static object Cut(object[] args, bool bLeft)
        {
            string s = Text(args[0]);
            if (s == null) return DBNull.Value;
            int n = Math.Min(s.Length, Math.Max(0, Convert.ToInt32(args[1])));
            return bLeft ? s.Substring(0, n) : s.Substring(s.Length - n);
        }

        [SqliteFunction(Name = "LEFT", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class Left : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return Cut(args, true);
            }
        }

        [SqliteFunction(Name = "RIGHT", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class Right : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return Cut(args, false);
            }
        }

        /// <summary>CONCAT(a, b, ...): the texts joined, NULL read as empty.</summary>
        [SqliteFunction(Name = "CONCAT", Arguments = -1, FuncType = FunctionType.Scalar)]
        private class Concat : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                StringBuilder sb = new StringBuilder();
                foreach (object o in args)
                {
                    sb.Append(Text(o));
                }
                return sb.ToString();
            }
        }
    }
}
