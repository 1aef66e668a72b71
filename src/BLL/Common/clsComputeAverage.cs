/*
 * Computes a weighted score for one DataRow from two decimal columns and writes it into a third
 * column named by the caller, rounded to a whole number and raised to zero when negative.
 */
using System;
using System.Data;

namespace BLL.Common
{
    /// <summary>
    /// Summary description for clsComputeAverage.
    /// </summary>
    public class clsComputeAverage
    {
        public clsComputeAverage()
        {
            
        }

        /// <summary>
        /// 计算平均数
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="sNCZDM"></param>
        /// <param name="sNMZDM"></param>
        /// <param name="sNPJS"></param>
        public void ComputeAverage(DataRow dr, string sNCZDM, string sNMZDM, string sNPJS)
        {
            decimal nCZ = 0;
            decimal nMZ = 0;

            if (!Convert.IsDBNull(dr[sNCZDM]))
            {
                // The unboxing cast requires the column to hold a decimal; any other stored type
                // throws InvalidCastException. A DBNull in either column counts as 0.
                nCZ = (decimal)dr[sNCZDM];
            }
            if (!Convert.IsDBNull(dr[sNMZDM]))
            {
                nMZ = (decimal)dr[sNMZDM];
            }

            // The first column is weighted 8 and the second 4, over 12; for example, 90 and 60
            // give (720 + 240) / 12 = 80.
            decimal nPJS = ((nCZ * 8) + (nMZ * 4)) / 12;

            if (nPJS < 0)
            {
                nPJS = 0;
            }
            // Convert.ToInt64 rounds a half to the even neighbour, so 80.5 becomes 80 and 81.5
            // becomes 82.
            nPJS = Convert.ToInt64(nPJS);
            dr[sNPJS] = nPJS;

        }

    }
}
