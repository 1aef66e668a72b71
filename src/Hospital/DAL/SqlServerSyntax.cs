/*
 * Rewrites a T-SQL statement for SQLite: it splits the text into tokens, edits the token list in
 * place and joins it back. Next and Prev step over blank tokens, which are whitespace, comments
 * and tokens already emptied. End and Item count parentheses to find where an inserted clause
 * belongs. Tokens are emptied rather than removed, so indices stay valid while the loop runs, and
 * inserts only go after the current index. A second pass turns + into || once every other rewrite
 * is done.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DAL
{
    /// <summary>
    /// Turns the SQL Server (T-SQL) forms that the HIS SQL is written in into SQLite's:
    /// 'alias'=expr, + between strings, select top n, (nolock), isnull(a,b), dbo.f(...), datediff(dd,...), dateadd(dd,...), convert(varchar(n),...),
    /// and (select x ... for xml path('')). Everything else passes unchanged.
    /// </summary>
    internal static class SqlServerSyntax
    {
        private static readonly Regex Token = new Regex(@"'(?:[^']|'')*'|--[^\n]*|/\*.*?\*/|\s+|[\w@#$.]+|.", RegexOptions.Singleline);

        internal static string ToSqlite(string sql)
        {
            List<string> t = new List<string>();
            foreach (Match m in Token.Matches(sql)) t.Add(m.Value);
            for (int i = 0; i < t.Count; i++)
            {
                string w = t[i].ToLowerInvariant();
                // n and nn are the next two non-blank tokens; either can be t.Count, which Is
                // treats as no match.
                int n = Next(t, i), nn = Next(t, n);
                if (w == "(" && Is(t, n, "nolock") && Is(t, nn, ")"))
                {
                    int p = Prev(t, i);
                    // Emptying the three tokens and a preceding with removes the whole hint, so
                    // from T with (nolock) becomes from T.
                    t[i] = t[n] = t[nn] = "";
                    if (Is(t, p, "with")) t[p] = "";
                }
                else if (w == "isnull" && Is(t, n, "("))
                {
                    t[i] = "ifnull";
                }
                else if (w.StartsWith("dbo.") && Is(t, n, "("))
                {
                    t[i] = t[i].Substring(4);
                }
                else if ((w == "datediff" || w == "dateadd") && Is(t, n, "("))
                {
                    // The first argument is quoted, so datediff(dd,a,b) becomes
                    // datediff('dd',a,b).
                    t[nn] = "'" + t[nn] + "'";
                }
                else if (w == "convert" && Is(t, n, "(") && Regex.IsMatch(t[nn], "^n?(var)?char$", RegexOptions.IgnoreCase))
                {
                    int a = Next(t, nn);
                    if (Is(t, a, "("))
                    {
                        // For convert(varchar(20),x), a is the inner (, Next(a) is 20 and close is
                        // its ). The length is joined to the type token, the inner parentheses are
                        // emptied and the type is quoted, giving convert('varchar(20)',x). Without
                        // a length the result is convert('varchar',x).
                        int close = Next(t, Next(t, a));
                        t[nn] += "(" + t[Next(t, a)] + ")";
                        for (int k = a; k <= close; k++) t[k] = "";
                    }
                    t[nn] = "'" + t[nn] + "'";
                }
                else if (w == "top" && (Is(t, Prev(t, i), "select") || Is(t, Prev(t, i), "distinct")))
                {
                    // select top n ... -> select ... limit n, at the end of its own (sub)query
                    string count = t[n];
                    t[i] = t[n] = "";
                    // The limit goes where the enclosing subquery closes or just before the
                    // statement's ';', so an order by stays in front of it.
                    int end = End(t, i);
                    t.Insert(end, " limit " + count);
                }
                else if (w == "for" && Is(t, n, "xml"))
                {
                    // (select x from ... for xml path('')) -> (select group_concat(x, '') from ...)
                    int s = i, depth = 0;
                    // Walks back to the select that opens this query. A ) counts as entering
                    // nested parentheses and a ( as leaving them, so a select inside a subquery is
                    // passed over.
                    while (!(depth == 0 && Is(t, s, "select"))) { s--; depth += t[s] == ")" ? 1 : t[s] == "(" ? -1 : 0; }
                    int f = s;
                    depth = 0;
                    while (!(depth == 0 && Is(t, f, "from"))) { f++; depth += t[f] == "(" ? 1 : t[f] == ")" ? -1 : 0; }
                    // Four steps from xml land on the ) of path(''); every token from for to there
                    // is emptied.
                    int close = Next(t, Next(t, Next(t, Next(t, n))));
                    for (int k = i; k <= close; k++) t[k] = "";
                    t[f] = ", '') " + t[f];
                    // The item list between select and from gets wrapped, so select x from becomes
                    // select group_concat( x , '') from.
                    t[s] += " group_concat(";
                }
                else if (t[i].StartsWith("'") && Is(t, n, "=") && (Is(t, Prev(t, i), "select") || Is(t, Prev(t, i), ",")))
                {
                    // 'alias'=expr -> expr as "alias"
                    string alias = t[i].Substring(1, t[i].Length - 2).Replace("''", "'");
                    t[i] = t[n] = "";
                    // The expression runs to the next comma, from or ';' at its own depth, or to
                    // the ) that closes its subquery, and the alias goes there. Inserted text
                    // starts with a space, so Blank treats it as blank in later lookups.
                    int end = Item(t, n);
                    t.Insert(end, " as \"" + alias + "\"");
                }
            }
            for (int i = 0; i < t.Count; i++)
            {
                // A + becomes || only when a string literal stands on either side of it; a +
                // between two columns or numbers stays an addition.
                if (t[i] == "+" && (t[Prev(t, i)].StartsWith("'") || t[Next(t, i)].StartsWith("'"))) t[i] = "||";
            }
            return string.Concat(t);
        }

        private static bool Is(List<string> t, int i, string word)
        {
            return i >= 0 && i < t.Count && string.Equals(t[i], word, StringComparison.OrdinalIgnoreCase);
        }

        private static bool Blank(string token)
        {
            return token.Length == 0 || char.IsWhiteSpace(token[0]) || token.StartsWith("--") || token.StartsWith("/*");
        }

        private static int Next(List<string> t, int i)
        {
            do { i++; } while (i < t.Count && Blank(t[i]));
            return i;
        }

        private static int Prev(List<string> t, int i)
        {
            do { i--; } while (i >= 0 && Blank(t[i]));
            return i;
        }

        /// <summary>end of the (sub)query holding token i: its closing parenthesis, or the statement's end before ';'</summary>
        private static int End(List<string> t, int i)
        {
            int depth = 0;
            for (; i < t.Count; i++)
            {
                if (t[i] == "(") depth++;
                else if (t[i] == ")" && --depth < 0) return i;
                else if (t[i] == ";" && depth == 0) return i;
            }
            return t.Count;
        }

        /// <summary>end of the select item after token i: a ',' or ')' at its level, from, or the end</summary>
        private static int Item(List<string> t, int i)
        {
            int depth = 0;
            for (i++; i < t.Count; i++)
            {
                if (t[i] == "(") depth++;
                else if (t[i] == ")" && --depth < 0) return i;
                else if (depth == 0 && (t[i] == "," || Is(t, i, "from") || t[i] == ";")) return i;
            }
            return t.Count;
        }
    }
}
