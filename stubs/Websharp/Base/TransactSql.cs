// A replacement for the outside library Websharp, written from its callers: the callers' SQL is written
// for SQL Server, and this turns its Transact-SQL forms into SQLite's.
using System.Text.RegularExpressions;

namespace Websharp.Base
{
    internal static class TransactSql
    {
        private static readonly Regex NoLock = new Regex(@"\s*(with\s*)?\(\s*nolock\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex Owner = new Regex(@"\bdbo\.", RegexOptions.IgnoreCase);
        private static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex Top = new Regex(@"^(\s*select\s+)top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex NumberThenWord = new Regex(@"(?<=[\s=<>(,]\d+)(?=[a-z_])", RegexOptions.IgnoreCase);
        private static readonly Regex NextSelect = new Regex(@"(?<![(\s]|union|all)(\s*\n\s*)(?=select\b)", RegexOptions.IgnoreCase);

        /// <summary>
        /// Table hints "(nolock)" and the "dbo." owner are dropped, isnull(a,b) becomes ifnull(a,b),
        /// "select top n ..." becomes "select ... limit n", a number written against the next word
        /// ("=0and") is parted from it, and statements of a batch that follow each
        /// other on new lines are separated by ";".
        /// </summary>
        public static string ToSqlite(string sql)
        {
            sql = NoLock.Replace(sql, " ");
            sql = Owner.Replace(sql, "");
            sql = IsNull.Replace(sql, "ifnull(");
            sql = NumberThenWord.Replace(sql, " ");
            sql = NextSelect.Replace(sql, ";$1");
            Match top = Top.Match(sql);
            if (top.Success)
                sql = top.Groups[1].Value + top.Groups[3].Value.TrimEnd().TrimEnd(';') + " limit " + top.Groups[2].Value;
            return sql;
        }
    }
}
