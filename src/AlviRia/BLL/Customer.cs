/*
 * Builds a consumption summary for a list of departments. It asks REC_CUST_ACC for a cutoff value
 * and runs PROC_DEPTCUSTOMER for each department with that value. It then fetches one combined
 * result set keyed by the same value and adds its rows into the three public totals.
 */
using System;
using System.Data;
using AlviRia.DataModel;

namespace AlviRia.BLL
{


    /// <summary>
    /// "学生消费统计"Logic 业务逻辑层
    /// </summary>
    public class Customer
    {
        /// <summary>
        /// These running totals start at zero and are never reset, so a second DeptConsume call on
        /// the same instance adds onto the first call's figures.
        /// </summary>
        public decimal CountFare;   //总次数
        public decimal TotalFare;   //总金额
        public decimal StudNum;     //学生数

        //全局变量
        private string DeptCode; //部门代码
        private REC_CUST_ACC RCA = new REC_CUST_ACC();
        private GetTreeView tr = new GetTreeView();     //树型操作
        /// <summary>
        /// "学生消费统计"业务处理
        /// </summary>
        /// <param name="DeptList">部门数组</param>
        /// <param name="SDate">起始日期</param>
        /// <param name="EDate">截止日期</param>
        public DataTable DeptConsume(System.Collections.ArrayList DeptList, string SDate, string EDate)
        {
            DataSet TempDS = new DataSet();//消费流水统计
            decimal Max = 0, Max1 = 0;//最大月份                    
            decimal Count = 0;//1: 没有这样的操作部门

            //1'---------------------------获取本次统计的截止时间----------------------------
            try
            {
                // Passing zero fills Max, the cutoff value that every later call in this method is
                // keyed by.
                RCA.PROC_GETMAXRPTFC(new decimal(0), ref Max);
            }
            catch (Exception e)
            {
                // A data-layer failure is rethrown as a plain Exception that carries only the
                // original message.
                throw new Exception(e.Message);
            }
            for (int i = 0; i < DeptList.Count; i++)
            {
                DeptCode = DeptList[i].ToString();
                try
                {
                    RCA.PROC_DEPTCUSTOMER(DeptCode, SDate, EDate, Max, ref Count);
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                // A Count of 1 from the department call ends the loop, so any later departments in
                // DeptList are not processed.
                if (Count == 1)
                {
                    try
                    {
                        RCA.PROC_GETMAXRPTFC(Max, ref Max1);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                    Count = 1;
                    break;
                }
            }
            //1'------------------------获取以上代码的消费流水统计--------------------------
            try
            {
                RCA.PROC_GETDEPTCUSTOMERDS(Max, ref Count, ref TempDS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            // Each result row counts as one student, column 2 adds to CountFare and column 3 to
            // TotalFare; e.g. rows with (3, 12.5) and (2, 8) give StudNum 2, CountFare 5 and
            // TotalFare 20.5.
            for (int i = 0; i < TempDS.Tables[0].Rows.Count; i++)
            {
                StudNum = StudNum + 1;
                CountFare = CountFare + decimal.Parse(TempDS.Tables[0].Rows[i][2].ToString());
                TotalFare = TotalFare + decimal.Parse(TempDS.Tables[0].Rows[i][3].ToString());
            }

            return TempDS.Tables[0];
        }
    }
}
