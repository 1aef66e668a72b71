/*
 * Builds a summary table that counts reservation items in eight day windows around today, followed
 * by a total row. Each window pairs offsets from strRQST and strRQEND. ycFunction selects which
 * counter is queried: MGJS, HTYC, DQBYYC or BXQYC. Any other value reports 0 for every window.
 */
using System;
using System.Data;
using SQLDAL;

namespace BLL
{
    /// <summary>
    /// 预约合同的业务逻辑类
    /// </summary>
    public class YCContralBLL
    {
        public static DataSet GetYCDatas(string ycFunction)
        {
            // Offsets pair by index. Index 0 covers today+46 to today+60 and index 4 covers today
            // to today+7. Indexes 5 to 7 are past windows; index 5 runs from -7 to -1.
            string[] strRQST = new string[8] { "46", "31", "16", "8", "0", "-7", "-15", "-30" };
            string[] strRQEND = new string[8] { "60", "45", "30", "15", "7", "-1", "-8", "-16" };
            #region   预约
            System.Data.DataTable tableRQ = new DataTable();

            tableRQ.Columns.Add("种类", typeof(string));
            tableRQ.Columns.Add("时间", typeof(string));
            tableRQ.Columns.Add("日期", typeof(string));
            tableRQ.Columns.Add("件数", typeof(string));
            int RQTOTAL = 0;
            DateTime RQDay = System.DateTime.Today;
            int strTOTAL = 0;
            // Runs one step past the last index; that extra pass writes the total row, so the
            // table always has nine rows.
            for (int Iin = 0; Iin <= strRQST.Length; Iin++)
            {
                System.Data.DataRow tableRow = tableRQ.NewRow();
                if (Iin == strRQST.Length)
                {
                    tableRow[0] = "";
                    tableRow[1] = "";
                    tableRow[2] = "";
                    tableRow[3] = "共：" + RQTOTAL.ToString() + "件";
                }
                else
                {
                    // Only rows 0 and 5 get a kind label, marking where the future and past groups
                    // start; the other rows leave that column unset.
                    if (Iin == 5)
                        tableRow[0] = "过去未实施";
                    if (Iin == 0)
                        tableRow[0] = "未来预定实施";
                    // Past windows drop the minus signs and put the end offset first, so the label
                    // reads from nearer to farther: index 5 gives 1到7日内 and index 7 gives 16到30日内.
                    if (Iin >= 5)
                        tableRow[1] = strRQEND[Iin].Replace("-", "") + "到" + strRQST[Iin].Replace("-", "") + "日内";
                    else
                        tableRow[1] = strRQST[Iin] + "到" + strRQEND[Iin] + "日内";
                    // Shows the window as the month and day of today plus each offset, with no
                    // year.
                    tableRow[2] = RQDay.AddDays(int.Parse(strRQST[Iin])).Month.ToString() + "月" +
                         RQDay.AddDays(int.Parse(strRQST[Iin])).Day.ToString() + "日－" + RQDay.AddDays(int.Parse(strRQEND[Iin])).Month.ToString() +
                        "月" + RQDay.AddDays(int.Parse(strRQEND[Iin])).Day.ToString() + "日";
                    if (ycFunction.Equals("MGJS"))
                    {//门改计算
                        CMGContractJS mgCon = new CMGContractJS();
                        // The MGJS, DQBYYC and BXQYC counters take raw day offsets, while the HTYC
                        // counter takes dates computed from today.
                        strTOTAL = mgCon.SumMGContractJS(int.Parse(strRQST[Iin]), int.Parse(strRQEND[Iin]));
                        tableRow[3] = strTOTAL.ToString() + "件";
                        RQTOTAL += strTOTAL;
                    }
                    else if (ycFunction.Equals("HTYC"))
                    {//合同预约
                        CContract contractCon = new CContract();
                        strTOTAL = contractCon.SumContractYCALLCNT(RQDay.AddDays(int.Parse(strRQST[Iin])), RQDay.AddDays(int.Parse(strRQEND[Iin])));
                        tableRow[3] = strTOTAL.ToString() + "件";
                        RQTOTAL += strTOTAL;
                    }
                    else if (ycFunction.Equals("DQBYYC"))
                    {//定期保养预约
                        CDqCheck checkCon = new CDqCheck();
                        strTOTAL = checkCon.SumDqChecks(int.Parse(strRQST[Iin]), int.Parse(strRQEND[Iin]));
                        tableRow[3] = strTOTAL.ToString() + "件";
                        RQTOTAL += strTOTAL;
                    }
                    else if (ycFunction.Equals("BXQYC"))
                    {//保修期预约
                        CMachine mcCon = new CMachine();
                        strTOTAL = mcCon.SumBXEnd(int.Parse(strRQST[Iin]), int.Parse(strRQEND[Iin]));
                        tableRow[3] = strTOTAL.ToString() + "件";
                        RQTOTAL += strTOTAL;
                    }
                    else
                    {//地面工程的预约
                        tableRow[3] = "0件";
                    }
                }
                tableRQ.Rows.Add(tableRow);
            }
            #endregion
            DataSet fidSet = new DataSet();
            fidSet.Tables.Add(tableRQ);
            return fidSet;
        }
    }
}
