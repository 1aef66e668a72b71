/*
 * Supplies, as SQLite scalar functions written in C#, the SQL Server functions the hospital SQL
 * calls: current date, string length and search, date difference and addition, date-to-text
 * conversion, and an order-times count. CBase's static constructor calls Register once. Input
 * dates are read with Convert.ToDateTime in the invariant culture. Output dates are fixed-width
 * text, so text order and substr on them follow date order. Each function that takes arguments
 * returns NULL when its key inputs are NULL.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

namespace DAL
{
    /// <summary>
    /// The SQL Server functions that the HIS SQL calls and SQLite lacks, registered on every connection.
    /// Dates are held as text 'yyyy-MM-dd HH:mm:ss'.
    /// </summary>
    internal static class SqlServerFunctions
    {
        internal static void Register()
        {
            // Each class's attribute gives its SQL name and argument count. A class not registered
            // here cannot be called from SQL.
            SqliteFunction.RegisterFunction(typeof(GetDate));
            SqliteFunction.RegisterFunction(typeof(Len));
            SqliteFunction.RegisterFunction(typeof(CharIndex));
            SqliteFunction.RegisterFunction(typeof(DateDiff));
            SqliteFunction.RegisterFunction(typeof(DateAdd));
            SqliteFunction.RegisterFunction(typeof(ConvertTo));
            SqliteFunction.RegisterFunction(typeof(OrderTimes));
        }

        private static bool IsNullValue(object value)
        {
            // SQL NULL arrives as DBNull; a plain null is checked too.
            return value == null || value is DBNull;
        }

        private static DateTime ToDate(object value)
        {
            // Text that cannot be read as a date throws FormatException.
            return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
        private class GetDate : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                // Local time to the second, in the same text form the other functions read back.
                return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>len(s): length without trailing blanks</summary>
        [SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Len : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                // Only trailing spaces are trimmed: "ab  " gives 2 and "  ab" gives 4.
                return IsNullValue(args[0]) ? (object)DBNull.Value : Convert.ToString(args[0], CultureInfo.InvariantCulture).TrimEnd(' ').Length;
            }
        }

        /// <summary>charindex(find, s): 1-based position of find in s, 0 when absent</summary>
        [SqliteFunction(Name = "charindex", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class CharIndex : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNullValue(args[0]) || IsNullValue(args[1])) return DBNull.Value;
                // IndexOf here ignores case and returns -1 when absent, so adding 1 gives the
                // 1-based position or 0. For example, charindex('c','abc') is 3, and an empty find
                // gives 1.
                return Convert.ToString(args[1], CultureInfo.InvariantCulture).IndexOf(Convert.ToString(args[0], CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase) + 1;
            }
        }

        /// <summary>datediff(part, start, end): number of part boundaries crossed from start to end</summary>
        [SqliteFunction(Name = "datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
        private class DateDiff : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNullValue(args[1]) || IsNullValue(args[2])) return DBNull.Value;
                DateTime start = ToDate(args[1]), end = ToDate(args[2]);
                // Only year, month and day parts are handled; any other part throws.
                switch (Convert.ToString(args[0]).ToLowerInvariant())
                {
                    case "yy": case "yyyy": case "year":
                        // Counts boundaries, not whole years, so the last day of one year to the
                        // first day of the next gives 1.
                        return end.Year - start.Year;
                    case "mm": case "m": case "month":
                        // The same holds for months: the 31st of one month to the 1st of the next
                        // gives 1.
                        return (end.Year - start.Year) * 12 + end.Month - start.Month;
                    case "dd": case "d": case "day":
                        // Times of day are dropped first, so 23:59 to 00:01 the next day gives 1.
                        // An end before the start gives a negative count.
                        return (int)(end.Date - start.Date).TotalDays;
                    default:
                        throw new ArgumentException("datediff: unsupported datepart " + args[0]);
                }
            }
        }

        /// <summary>dateadd(part, n, date): date moved by n years or months, as text 'yyyy-MM-dd HH:mm:ss'</summary>
        [SqliteFunction(Name = "dateadd", Arguments = 3, FuncType = FunctionType.Scalar)]
        private class DateAdd : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNullValue(args[1]) || IsNullValue(args[2])) return DBNull.Value;
                DateTime date = ToDate(args[2]);
                // A fractional n is rounded by Convert.ToInt32.
                int n = Convert.ToInt32(args[1]);
                switch (Convert.ToString(args[0]).ToLowerInvariant())
                {
                    case "yy": case "yyyy": case "year":
                        date = date.AddYears(n);
                        break;
                    case "mm": case "m": case "month":
                        // AddMonths keeps the day where it exists and otherwise takes the month's
                        // last day. For example, the 31st plus one month in a 30-day month gives
                        // the 30th.
                        date = date.AddMonths(n);
                        break;
                    default:
                        throw new ArgumentException("dateadd: unsupported datepart " + args[0]);
                }
                return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// FGetOrderTimeNew(start, start, printDate, schedule, freqCounter, freqInterval, freqIntervalUnit, duration, durationUnit):
        /// how many times an order is given on printDate's day, counting only times from start until start + duration
        /// (when given): the times of day in schedule ('08-12-16', hours or HH:mm), or with no schedule freqCounter times
        /// every freqInterval freqIntervalUnit from start on. The second argument repeats the start and is not used.
        /// </summary>
        [SqliteFunction(Name = "FGetOrderTimeNew", Arguments = 9, FuncType = FunctionType.Scalar)]
        private class OrderTimes : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                // Without a start or a print date there is nothing to count, so the result is
                // NULL.
                if (IsNullValue(args[0]) || IsNullValue(args[2])) return DBNull.Value;
                // day is midnight of the print date; only times on that calendar day are counted.
                DateTime start = ToDate(args[0]), day = ToDate(args[2]).Date;
                // A missing or zero duration sets no end. Otherwise end is start plus duration in
                // durationUnit, and that moment itself is excluded.
                DateTime end = IsNullValue(args[7]) || Convert.ToDouble(args[7]) == 0 ? DateTime.MaxValue : Add(start, Convert.ToDouble(args[7]), args[8]);
                List<DateTime> times = new List<DateTime>();
                // Convert.ToString turns DBNull into an empty string, so a NULL schedule falls
                // through to the frequency branch.
                string schedule = Convert.ToString(args[3]).Trim();
                if (schedule != "")
                {
                    // Entries are split on - , ; / and space. "8" means 08:00 and "8:30" means
                    // 08:30, each placed on the print day, so "08-12-16" gives three times. A
                    // non-numeric entry without a colon throws FormatException.
                    foreach (string time in schedule.Split(new[] { '-', ',', ';', '/', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        times.Add(day + (time.Contains(":") ? TimeSpan.Parse(time, CultureInfo.InvariantCulture) : TimeSpan.FromHours(int.Parse(time))));
                }
                else if (!IsNullValue(args[4]) && !IsNullValue(args[5]))
                {
                    // every is the gap between doses in ticks: one interval divided by
                    // freqCounter. For example, 2 times every 1 day gives 12 hours. A freqCounter
                    // of 0 throws DivideByZeroException.
                    long every = (Add(start, Convert.ToDouble(args[5]), args[6]) - start).Ticks / Convert.ToInt64(args[4]);
                    // Starts at the earliest start + k·every that is at or after midnight, with k
                    // never below 0, then steps by every until the day ends. For example, with a
                    // start at 20:00 the previous day and every = 12h, k = ceil(4h/12h) = 1,
                    // giving 08:00 and 20:00 on the print day.
                    for (DateTime time = start.AddTicks(Math.Max(0, ((day - start).Ticks + every - 1) / every) * every); time < day.AddDays(1); time = time.AddTicks(every))
                        times.Add(time);
                }
                // Times before the start or at or after the end are dropped. On the first day, a
                // scheduled hour earlier than the start time is therefore not counted.
                return times.FindAll(time => time >= start && time < end).Count;
            }

            /// <summary>date + n units: 分/minute, 时/hour, 周/week, 月/month, 年/year, else days (日/天/day)</summary>
            private static DateTime Add(DateTime date, double n, object unit)
            {
                // Chinese unit words are matched by character and English ones by prefix, with
                // "mi" tested before "mo". A bare "m" matches none of them and counts as days.
                string u = Convert.ToString(unit).ToLowerInvariant();
                if (u.Contains("分") || u.StartsWith("mi")) return date.AddMinutes(n);
                if (u.Contains("时") || u.StartsWith("h")) return date.AddHours(n);
                if (u.Contains("周") || u.StartsWith("w")) return date.AddDays(7 * n);
                // Months and years take whole numbers, and the cast drops the fraction, so 1.5
                // months adds 1 month.
                if (u.Contains("月") || u.StartsWith("mo")) return date.AddMonths((int)n);
                if (u.Contains("年") || u.StartsWith("y")) return date.AddYears((int)n);
                return date.AddDays(n);
            }
        }

        /// <summary>convert('varchar(n)', value, style): a date as text in style 120/20 (yyyy-MM-dd HH:mm:ss) or 23 (yyyy-MM-dd), cut to n</summary>
        [SqliteFunction(Name = "convert", Arguments = 3, FuncType = FunctionType.Scalar)]
        private class ConvertTo : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNullValue(args[1])) return DBNull.Value;
                string text = Convert.ToString(args[1], CultureInfo.InvariantCulture);
                int style = Convert.ToInt32(args[2]);
                // Styles 120 and 20 give full date-time text and 23 gives the date only. Any other
                // style keeps the value's own text.
                if (style == 120 || style == 20)
                    text = ToDate(args[1]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                else if (style == 23)
                    text = ToDate(args[1]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                string type = Convert.ToString(args[0]);
                int open = type.IndexOf('(');
                // The length is read between the parentheses, assuming ")" is the last character.
                // For example, 'varchar(10)' gives 10, which cuts style 120 output down to
                // yyyy-MM-dd. With no parenthesis the length is 30.
                int length = open < 0 ? 30 : int.Parse(type.Substring(open + 1, type.Length - open - 2));
                return text.Length > length ? text.Substring(0, length) : text;
            }
        }
    }
}
