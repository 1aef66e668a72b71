/*
 * Builds a per-cardholder consumption report table from two stored-procedure results. A public
 * entry point first fetches per-customer totals into ds1, then fetches the detail rows into ds.
 * FILLDS walks the detail rows, looks up each customer's name, sex and department name through the
 * data-model loaders, and attaches that customer's total from ds1. Results accumulate in the
 * public AnalyTable, whose columns CreateTable adds at the start of each entry point. The two
 * entry points differ only in whether the detail query is narrowed to one account code.
 */
using System.Data;
using System;
using AlviRia.DataModel;
using System.Data.SqlClient;
using Microsoft.Web.UI.WebControls;

namespace AlviRia.BLL
{
    public class ClientAnalyse
    {
        #region 定义变量
        //  根据给定条件得到的当前用户信息
        private decimal Customerid;
        /// <summary>
        /// Customer id of the previous detail row. FILLDS compares it with Customerid so that
        /// consecutive rows for the same customer reuse ConsumeTotal without rescanning ds1.
        /// </summary>
        private decimal ACustomerid;
        /// <summary>
        /// Total of the last cardholder looked up. Zero if a cardholder has no row in the totals
        /// set.
        /// </summary>
        private decimal ConsumeTotal;
        private string Acccode;
        private string CustDept;
        /// <summary>
        /// These data-model objects are reused for every row. Each Load call fills the matching
        /// Info object in place, so that object's fields are read right after the call.
        /// </summary>
        private AlviRia.DataModel.REC_CUST_ACC cust = new AlviRia.DataModel.REC_CUST_ACC();
        private AlviRia.DataModel.BASE_CUSTOMERS customer = new AlviRia.DataModel.BASE_CUSTOMERS();
        private AlviRia.DataModel.BASE_CUSTOMERSInfo customerinfo = new AlviRia.DataModel.BASE_CUSTOMERSInfo();
        private AlviRia.DataModel.BASE_CUSTDEPT custdept = new AlviRia.DataModel.BASE_CUSTDEPT();
        private AlviRia.DataModel.BASE_CUSTDEPTInfo custdeptinfo = new AlviRia.DataModel.BASE_CUSTDEPTInfo();

        //  统计结果详细表的数据集

        public DataTable AnalyTable = new DataTable("AnalyTable");
        #endregion

        public ClientAnalyse()
        {
        }

        //  建立统计结果详细表。
        private void CreateTable()
        {
            AnalyTable.Columns.Add("OUTID", System.Type.GetType("System.Decimal"));
            AnalyTable.Columns.Add("NAME", System.Type.GetType("System.String"));
            AnalyTable.Columns.Add("SEX", System.Type.GetType("System.String"));
            AnalyTable.Columns.Add("CLASS", System.Type.GetType("System.String"));
            AnalyTable.Columns.Add("CONSUMETYPE", System.Type.GetType("System.String"));
            AnalyTable.Columns.Add("CONSUMENO", System.Type.GetType("System.Decimal"));
            AnalyTable.Columns.Add("CONSUME", System.Type.GetType("System.Decimal"));
            AnalyTable.Columns.Add("CONSUMETOTAL", System.Type.GetType("System.Decimal"));
        }

        //  将消费统计结果填入详细表。
        private void FILLDS(DataSet ds,DataSet ds1)
        {
            // Detail rows in ds carry the customer id in column 0, the account code in 1, the
            // amount in 2 and the count in 3. Rows in ds1 carry the customer id in column 0 and
            // that customer's total in column 1.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                Customerid = decimal.Parse(ds.Tables[0].Rows[i][0].ToString());
                customerinfo.CUSTOMERID = Customerid;
                customer.Load(customerinfo);
                DataRow dr = AnalyTable.NewRow();
                dr["OUTID"] = customerinfo.OUTID;
                dr["NAME"] = customerinfo.NAME;
                // Any SEX value other than 1, including 0, gets the second label.
                if (customerinfo.SEX == 1)
                {
                    dr["SEX"] = "男";
                }
                else
                {
                    dr["SEX"] = "女";
                }
                CustDept = customerinfo.CUSTDEPT ;
                // Department codes are split into segments of 2, 2, 3 and 3 characters, absent
                // segments are padded as "00" or "000", and the name at the deepest given level
                // goes into CLASS. For example, "0102003" gives "01", "02", "003", "000" and
                // DPNAME3. A code of any other length leaves CLASS unset.
                if (CustDept.Length == 2)
                {
                    custdeptinfo.DPCODE1 = CustDept.Substring(0, 2);
                    custdeptinfo.DPCODE2 = "00";
                    custdeptinfo.DPCODE3 = "000";
                    custdeptinfo.DPCODE4 = "000";
                    custdept.Load(custdeptinfo);
                    dr["CLASS"] = custdeptinfo.DPNAME1;
                }
                if (CustDept.Length == 4)
                {
                    custdeptinfo.DPCODE1 = CustDept.Substring(0, 2);
                    custdeptinfo.DPCODE2 = CustDept.Substring(2, 2);
                    custdeptinfo.DPCODE3 = "000";
                    custdeptinfo.DPCODE4 = "000";
                    custdept.Load(custdeptinfo);
                    dr["CLASS"] = custdeptinfo.DPNAME2;
                }
                if (CustDept.Length == 7)
                {
                    custdeptinfo.DPCODE1 = CustDept.Substring(0, 2);
                    custdeptinfo.DPCODE2 = CustDept.Substring(2, 2);
                    custdeptinfo.DPCODE3 = CustDept.Substring(4, 3);
                    custdeptinfo.DPCODE4 = "000";
                    custdept.Load(custdeptinfo);
                    dr["CLASS"] = custdeptinfo.DPNAME3;
                }
                if (CustDept.Length == 10)
                {
                    custdeptinfo.DPCODE1 = CustDept.Substring(0, 2);
                    custdeptinfo.DPCODE2 = CustDept.Substring(2, 2);
                    custdeptinfo.DPCODE3 = CustDept.Substring(4, 3);
                    custdeptinfo.DPCODE4 = CustDept.Substring(7, 3);
                    custdept.Load(custdeptinfo);
                    dr["CLASS"] = custdeptinfo.DPNAME4;
                }
                Acccode = ds.Tables[0].Rows[i][1].ToString();
                // Account codes 210 to 215 and 100 map to fixed labels. Any other code leaves
                // CONSUMETYPE as DBNull.
                if (Acccode == "210")
                {
                    dr["CONSUMETYPE"] = "餐饮支出";
                }
                else if (Acccode == "211")
                {
                    dr["CONSUMETYPE"] = "淋浴支出";
                }
                else if (Acccode == "212")
                {
                    dr["CONSUMETYPE"] = "复印支出";
                }
                else if (Acccode == "213")
                {
                    dr["CONSUMETYPE"] = "上机支出";
                }
                else if (Acccode == "214")
                {
                    dr["CONSUMETYPE"] = "医疗支出";
                }
                else if (Acccode == "215")
                {
                    dr["CONSUMETYPE"] = "商场购物";
                }
                else if (Acccode == "100")
                {
                    dr["CONSUMETYPE"] = "所有消费";
                }
                dr["CONSUMENO"] = decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
                dr["CONSUME"] = decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
                
                if (ACustomerid != Customerid)
                {
                    ConsumeTotal = 0;
                    // Scans every row of the totals set. If a customer appears more than once, the
                    // last match wins.
                    for (int j = 0; j < ds1.Tables[0].Rows.Count; j++)
                    {
                        if (Customerid == decimal.Parse(ds1.Tables[0].Rows[j][0].ToString()))
                        {
                            ConsumeTotal = decimal.Parse(ds1.Tables[0].Rows[j][1].ToString());
                        }
                    }
                }
                ACustomerid = Customerid;
                // If the totals set lacks this customer, zero is written here.
                dr["CONSUMETOTAL"] = ConsumeTotal;
                AnalyTable.Rows.Add(dr);
            }
        }

        //  按给定条件统计交易金额、交易次数数据表的形式(所有类型的消费统计)。

        public DataTable CustConsume(string CustDpt, string SDate, string EDate,
            decimal Sex, decimal SMoney, decimal EMoney, ref decimal OutConsume)
        {
            CreateTable();
            DataSet ds = new DataSet();
            DataSet ds1 = new DataSet();
            decimal RetConsume = new decimal(0);
            decimal MaxConsume = new decimal(0);
            try
            {
                // The totals query runs first so ds1 is ready before FILLDS, and its MaxConsume
                // output is discarded. The detail query then fills ds and OutConsume.
                cust.PROC_CONSUME_ALLDS(CustDpt, SDate, EDate, Sex, SMoney, EMoney, ref MaxConsume, ref ds1);
                cust.PROC_CONSUME_ANAYSEDS(CustDpt, SDate, EDate, Sex, SMoney, EMoney, ref OutConsume, ref RetConsume, ref ds);
            }
            catch (System.Exception ex)
            {
                // Only the message survives the rethrow. FILLDS is not reached, so no rows are
                // added to AnalyTable.
                throw new System.Exception(ex.Message);
            }
            FILLDS(ds, ds1);
            return AnalyTable;
        }

        //  按给定条件统计交易金额、交易次数数据表的形式(某一类型的消费统计)。
        public DataTable CustConsumeAcccode(string CustDpt, string SDate, string EDate,
            string SAcccode, decimal Sex, decimal SMoney, decimal EMoney, ref decimal OutConsume)
        {
            CreateTable();
            DataSet ds = new DataSet();
            DataSet ds1 = new DataSet();
            decimal RetConsume = new decimal(0);
            decimal MaxConsume = new decimal(0);
            try
            {
                // Same flow as CustConsume, except that the detail query is narrowed to SAcccode.
                // PROC_CONSUME_ALLDS never receives SAcccode, so CONSUMETOTAL still reflects the
                // unnarrowed totals query.
                cust.PROC_CONSUME_ALLDS(CustDpt, SDate, EDate, Sex, SMoney, EMoney, ref MaxConsume, ref ds1);
                cust.PROC_CONSUME_ACCCODEDS(CustDpt, SDate, EDate, SAcccode, Sex, SMoney, EMoney, ref OutConsume, ref RetConsume, ref ds);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
            FILLDS(ds, ds1);
            return AnalyTable;
        }

    }
}
