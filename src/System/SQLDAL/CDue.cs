using System;
using System.Data;
using System.Data.SqlClient;

namespace SQLDAL
{
    /// <summary>Counts the rows of a table whose date column falls in a range of days.</summary>
    internal static class CDue
    {
        public static int Count(string table, string dateColumn, DateTime start, DateTime end)
        {
            DataSet ds = DBUtility.SqlHelper.ExecuteDataset(CommandType.Text,
                "select count(*) from " + table + " where " + dateColumn + " between @start and @end",
                new SqlParameter("@start", start.ToString("yyyy-MM-dd")), new SqlParameter("@end", end.ToString("yyyy-MM-dd")));
            return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
        }
    }
}
