/*
 * Builds a payment statistics report by department for a date range and a statistics number, using
 * a department tree built for one employee. AddDPTDataz is the entry point. It defines the table
 * columns and fills DptTree. A leaf department's query rows go straight into the report. For a
 * parent, each child's subtree is gathered by the recursive GetDeptDatez and folded into one row
 * per child and service area, followed by the parent's own rows. GetDeptDatez and FillDSz share
 * TempTable as an accumulator held in Tempds, and Tempds is emptied between children.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Web.UI.WebControls;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
    #region Statement

    #region RptTermPay

    public class RptTermPay
    {
        /// <summary>
        /// Filled by tr.FillRptTree in AddDPTDataz and then searched by both AddDPTDataz and
        /// GetDeptDatez, so AddDPTDataz must run before any lookup.
        /// </summary>
        protected Microsoft.Web.UI.WebControls.TreeView DptTree = new Microsoft.Web.UI.WebControls.TreeView();
       
        /// <summary>
        /// Shared accumulator: FillDSz appends to it and returns it, and each recursive
        /// GetDeptDatez call adds its department's rows here.
        /// </summary>
        private DataTable TempTable = new DataTable("TempTable");
        /// <summary>
        /// The report table placed in RptDS; in the leaf case it is replaced by the TempTable
        /// reference returned from FillDSz.
        /// </summary>
        private DataTable DeptDayTable = new DataTable("DeptDayTable");

        private GetTreeView tr = new GetTreeView();
        private ST_TERMPAYMENT SDD = new ST_TERMPAYMENT();

        /// <summary>
        /// Holds TempTable so the parent loop in AddDPTDataz can read a child's gathered rows and
        /// later empty them with Clear.
        /// </summary>
        public DataSet Tempds = new DataSet();
        /// <summary>
        /// Output of AddDPTDataz; receives exactly one table per call.
        /// </summary>
        public DataSet RptDS = new DataSet();

        private BASE_DEPTInfo DEPTInfo = new BASE_DEPTInfo();
        private BASE_DEPT DEPT = new BASE_DEPT();

        /// <summary>
        /// 期次代码和期次名称
        /// </summary>
        private BASE_TERMInfo TERMInfo = new BASE_TERMInfo();
        private BASE_TERM TERM = new BASE_TERM();
        #endregion

        public RptTermPay()
        {

        }

        /// <summary>
        /// Both tables get the same 15 columns in the same order, so DPTCODE is index 0, DPTNAME
        /// index 1, PAYNO index 2 and BANKMN index 12. Calling this twice on one instance throws
        /// DuplicateNameException, which limits each instance to one AddDPTDataz call.
        /// </summary>
        private void CreateTable()
        {
            TempTable.Columns.Add("DPTCODE", System.Type.GetType("System.String"));
            TempTable.Columns.Add("DPTNAME", System.Type.GetType("System.String"));
            TempTable.Columns.Add("PAYNO", System.Type.GetType("System.Int32"));
            TempTable.Columns.Add("PAYMN", System.Type.GetType("System.Decimal"));
            TempTable.Columns.Add("SAVNO", System.Type.GetType("System.Int32"));
            TempTable.Columns.Add("SAVMN", System.Type.GetType("System.Decimal"));
            TempTable.Columns.Add("LOADNO", System.Type.GetType("System.Int32"));
            TempTable.Columns.Add("LOADMN", System.Type.GetType("System.Decimal"));
            TempTable.Columns.Add("SUBSIDYNO", System.Type.GetType("System.Int32"));
            TempTable.Columns.Add("SUBSIDYMN", System.Type.GetType("System.Decimal"));
            TempTable.Columns.Add("MNGMN", System.Type.GetType("System.Decimal"));
            TempTable.Columns.Add("BANKNO", System.Type.GetType("System.Int32"));
            TempTable.Columns.Add("BANKMN", System.Type.GetType("System.Decimal"));
            TempTable.Columns.Add("SERVERID", System.Type.GetType("System.Int32"));
            TempTable.Columns.Add("AREANAME", System.Type.GetType("System.String"));

            DeptDayTable.Columns.Add("DPTCODE", System.Type.GetType("System.String"));
            DeptDayTable.Columns.Add("DPTNAME", System.Type.GetType("System.String"));
            DeptDayTable.Columns.Add("PAYNO", System.Type.GetType("System.Int32"));
            DeptDayTable.Columns.Add("PAYMN", System.Type.GetType("System.Decimal"));
            DeptDayTable.Columns.Add("SAVNO", System.Type.GetType("System.Int32"));
            DeptDayTable.Columns.Add("SAVMN", System.Type.GetType("System.Decimal"));
            DeptDayTable.Columns.Add("LOADNO", System.Type.GetType("System.Int32"));
            DeptDayTable.Columns.Add("LOADMN", System.Type.GetType("System.Decimal"));
            DeptDayTable.Columns.Add("SUBSIDYNO", System.Type.GetType("System.Int32"));
            DeptDayTable.Columns.Add("SUBSIDYMN", System.Type.GetType("System.Decimal"));
            DeptDayTable.Columns.Add("MNGMN", System.Type.GetType("System.Decimal"));
            DeptDayTable.Columns.Add("BANKNO", System.Type.GetType("System.Int32"));
            DeptDayTable.Columns.Add("BANKMN", System.Type.GetType("System.Decimal"));
            DeptDayTable.Columns.Add("SERVERID", System.Type.GetType("System.Int32"));
            DeptDayTable.Columns.Add("AREANAME", System.Type.GetType("System.String"));
        }

        /// <summary>
        /// 向表中填充数据
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        private DataTable FillDSz(DataSet ds)
        {
            // Query rows carry the department at index 0 and the counts and amounts at indexes 1
            // to 11, one less than in TempTable. Every value goes through ToString and Parse, so a
            // DBNull field becomes "" and makes Parse throw FormatException.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow dr = TempTable.NewRow();
                dr["DPTCODE"] = ds.Tables[0].Rows[i][0].ToString();
                // DPTNAME is taken from the same column 0 as DPTCODE.
                dr["DPTNAME"] = ds.Tables[0].Rows[i][0].ToString();
                dr["PAYNO"] = int.Parse(ds.Tables[0].Rows[i][1].ToString());
                dr["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[i][2].ToString());

                dr["SAVNO"] = int.Parse(ds.Tables[0].Rows[i][3].ToString());
                dr["SAVMN"] = decimal.Parse(ds.Tables[0].Rows[i][4].ToString());

                dr["LOADNO"] = int.Parse(ds.Tables[0].Rows[i][5].ToString());
                dr["LOADMN"] = decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
                dr["SUBSIDYNO"] = int.Parse(ds.Tables[0].Rows[i][7].ToString());
                dr["SUBSIDYMN"] = decimal.Parse(ds.Tables[0].Rows[i][8].ToString());
                dr["MNGMN"] = decimal.Parse(ds.Tables[0].Rows[i][9].ToString());
                dr["BANKNO"] = int.Parse(ds.Tables[0].Rows[i][10].ToString());
                dr["BANKMN"] = decimal.Parse(ds.Tables[0].Rows[i][11].ToString());
                dr["SERVERID"] = int.Parse(ds.Tables[0].Rows[i]["SERVERID"].ToString());
                dr["AREANAME"] = ds.Tables[0].Rows[i]["AREANAME"].ToString();
                TempTable.Rows.Add(dr);
            }
            // Returns the shared TempTable itself, so the assignment TempTable = FillDSz(...)
            // keeps the same object and rows keep accumulating.
            return TempTable;
        }

        /// <summary>
        /// 统计报表
        /// </summary>
        /// <param name="DeptCode"></param>
        /// <param name="SDate"></param>
        /// <param name="EDate"></param>
        /// <param name="EmpCode"></param>
        /// <param name="STATSN"></param>
        /// <returns></returns>
        private DataSet GetDeptDatez(string DeptCode, string SDate, string EDate, string EmpCode, int STATSN)
        {
            #region 过程调用传参数定义
            TreeNode TempNode = new TreeNode();
            DataSet TempDataSet = new DataSet();
            decimal TempCode = 0;
            #endregion
            
            // Relies on DptTree having been filled by AddDPTDataz beforehand.
            TempNode = tr.FindInTreeView(DeptCode, DptTree);
            try
            {
                SDD.RPT_STATDEPTPAYMENT_DAYDS(DeptCode, SDate, EDate, STATSN, ref TempCode, ref TempDataSet);
                
            }
            catch (Exception e)
            {
                // The caller receives a plain Exception carrying only the original message.
                throw new Exception(e.Message);
            }
            #region 如果节点为1(父结点)，则递归调用GetDeptDatez方法
            // A leaf's rows are always appended, even if there are none. A parent's rows are
            // appended only when it has some, and then its children are queried in turn. The whole
            // subtree therefore ends up in TempTable, and the recursion depth follows the tree
            // depth.
            if (TempNode.Nodes.Count == 0)
            {
                TempTable = FillDSz(TempDataSet);
            }
            else
            {
                if (TempDataSet.Tables[0].Rows.Count > 0)
                {
                    TempTable = FillDSz(TempDataSet);
                }
                foreach (TreeNode tn in TempNode.Nodes)
                {
                    try
                    {
                        GetDeptDatez(tn.ID.ToString(), SDate, EDate, EmpCode, STATSN);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                }
            }
            #endregion
            
            //因为TempTabl每次会删除行,所以移除再添加
            if (Tempds.Tables.Count > 0)
            {
                // A DataTable can belong to only one DataSet at a time, and adding it again
                // throws. Removing it first keeps TempTable in Tempds exactly once across the
                // recursive calls.
                Tempds.Tables.Remove(TempTable);
            }
            Tempds.Tables.Add(TempTable);
            return Tempds;
        }


        /// <summary>
        /// 门店的日报表统计     对DeptDayTable填充数据
        /// </summary>
        public void AddDPTDataz(string DeptCode, string SDate, string EDate, string EmpCode, int STATSN)
        {
            //建立TABLE
            CreateTable();
            
            #region 过程调用传参数定义
            TreeNode TempNode = new TreeNode();
            DataSet TempDataSet = new DataSet();
            decimal TempCode = 0;
            #endregion
            
            //找到相应节点
            tr.FillRptTree(EmpCode, DptTree);
            TempNode = tr.FindInTreeView(DeptCode, DptTree);

            //服渥区的数据 
            DataSet ds = new DataSet();

            #region  服渥区

            AlviRia.DataModel.BASE_AREA myArea = new AlviRia.DataModel.BASE_AREA();
            ds = myArea.GetAllDS();

            #endregion

            #region 递归到1级节点
            //如果节点为1(父结点)，则递归调用GetDeptDatez方法 
            if (TempNode.Nodes.Count == 0)
            {
                // A department with no child nodes is reported as-is from its own query, with no
                // per-area folding.
                TempCode = 0;
                try
                {
                    SDD.RPT_STATDEPTPAYMENT_DAYDS(DeptCode, SDate, EDate, STATSN, ref TempCode, ref TempDataSet);
                    
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                //添加数据
                DeptDayTable = FillDSz(TempDataSet);
                // DeptDayTable now refers to TempTable, so the report table is the one FillDSz
                // filled.
                RptDS.Tables.Add(DeptDayTable);
            }
            else
            {
            #endregion

                // Each child's whole subtree is gathered into TempTable and then summed per
                // service area. The results are indexed at 2 to 12 here because they come from
                // TempTable's layout, not the raw query layout.
                foreach (TreeNode tn in TempNode.Nodes)
                {
                    try
                    {
                        // The returned Tempds holds TempTable with the rows of this child and all
                        // its descendants.
                        TempDataSet = GetDeptDatez(tn.ID.ToString(), SDate, EDate, EmpCode, STATSN);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                    //服渥区的数据先填上
                    for (int i = 0; i <= ds.Tables[0].Rows.Count-1; i++)
                    {
                        // One candidate row is built per child per area. It carries the child's
                        // node ID and text and starts with zero counts.
                        DataRow dr = DeptDayTable.NewRow();
                        dr["DPTCODE"] = tn.ID.ToString();
                        dr["DPTNAME"] = tn.Text;
                        dr["PAYNO"] = 0;
                        dr["PAYMN"] = 0;
                        dr["SAVNO"] = 0;
                        dr["SAVMN"] = 0;
                        dr["LOADNO"] = 0;
                        dr["LOADMN"] = 0;
                        dr["SUBSIDYNO"] = 0;
                        dr["SUBSIDYMN"] = 0;
                        dr["MNGMN"] = 0;
                        dr["BANKNO"] = 0;
                        dr["BANKMN"] = 0;

                        for (int j = 0; j <= TempDataSet.Tables[0].Rows.Count - 1; j++)
                        {
                            // Sums every gathered row whose SERVERID equals this area's AREAID.
                            // For example, two rows for area 3 with PAYMN 10.5 and 4.5 give PAYMN
                            // 15.
                            if (int.Parse(TempDataSet.Tables[0].Rows[j]["SERVERID"].ToString()) == int.Parse(ds.Tables[0].Rows[i]["AREAID"].ToString()))
                            {
                                dr["PAYNO"] = int.Parse(dr["PAYNO"].ToString()) + int.Parse(TempDataSet.Tables[0].Rows[j][2].ToString());
                                dr["PAYMN"] = decimal.Parse(dr["PAYMN"].ToString()) + decimal.Parse(TempDataSet.Tables[0].Rows[j][3].ToString());
                                dr["SAVNO"] = int.Parse(dr["SAVNO"].ToString()) + int.Parse(TempDataSet.Tables[0].Rows[j][4].ToString());
                                dr["SAVMN"] = decimal.Parse(dr["SAVMN"].ToString()) + decimal.Parse(TempDataSet.Tables[0].Rows[j][5].ToString());
                                dr["LOADNO"] = int.Parse(dr["LOADNO"].ToString()) + int.Parse(TempDataSet.Tables[0].Rows[j][6].ToString());
                                dr["LOADMN"] = decimal.Parse(dr["LOADMN"].ToString()) + decimal.Parse(TempDataSet.Tables[0].Rows[j][7].ToString());
                                dr["SUBSIDYNO"] = int.Parse(dr["SUBSIDYNO"].ToString()) + int.Parse(TempDataSet.Tables[0].Rows[j][8].ToString());
                                dr["SUBSIDYMN"] = decimal.Parse(dr["SUBSIDYMN"].ToString()) + decimal.Parse(TempDataSet.Tables[0].Rows[j][9].ToString());
                                dr["MNGMN"] = decimal.Parse(dr["MNGMN"].ToString()) + decimal.Parse(TempDataSet.Tables[0].Rows[j][10].ToString());
                                dr["BANKNO"] = int.Parse(dr["BANKNO"].ToString()) + int.Parse(TempDataSet.Tables[0].Rows[j][11].ToString());
                                dr["BANKMN"] = decimal.Parse(dr["BANKMN"].ToString()) + decimal.Parse(TempDataSet.Tables[0].Rows[j][12].ToString());
                                // SERVERID and AREANAME are set only on a match, so an area with
                                // no matching rows keeps DBNull in both.
                                dr["SERVERID"] = int.Parse(TempDataSet.Tables[0].Rows[j]["SERVERID"].ToString());
                                dr["AREANAME"] = TempDataSet.Tables[0].Rows[j]["AREANAME"].ToString();

                            }
                        }

                        decimal Amt = 0;
                        Amt += decimal.Parse(dr["PAYMN"].ToString());
                        Amt += decimal.Parse(dr["SAVMN"].ToString());
                        Amt += decimal.Parse(dr["LOADMN"].ToString());
                        Amt += decimal.Parse(dr["SUBSIDYMN"].ToString());
                        Amt += decimal.Parse(dr["MNGMN"].ToString());
                        Amt += decimal.Parse(dr["BANKMN"].ToString());
                        // Amt totals the six money columns. A row with no match has Amt 0 and an
                        // AREANAME of "" (DBNull), so it is dropped. A row with any match whose
                        // AREANAME is not empty is kept, even when its amounts total zero.
                        if (Amt > 0 || dr["AREANAME"].ToString() != "")
                        {
                            DeptDayTable.Rows.Add(dr);
                        }
                    }

                    // Empties every table in Tempds, including TempTable, so the next child's
                    // subtree does not also contain this child's rows.
                    TempDataSet.Clear();
                }

                //填上自己有数据的
                decimal DCode = 0;

                try
                {
                    // Queries the parent department itself, so its own rows follow the per-child
                    // area rows in the report.
                    SDD.RPT_STATDEPTPAYMENT_DAYDS(DeptCode, SDate, EDate, STATSN, ref DCode, ref TempDataSet);

                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }

                if (TempDataSet.Tables[0].Rows.Count > 0)
                {
                    for (int j = 0; j <= TempDataSet.Tables[0].Rows.Count - 1; j++)
                    {
                        DataRow dr = DeptDayTable.NewRow();
                        // DPTCODE is taken from the first result row for every row, while DPTNAME
                        // comes from each row's own column 0.
                        dr["DPTCODE"] = TempDataSet.Tables[0].Rows[0][0].ToString();
                        dr["DPTNAME"] = TempDataSet.Tables[0].Rows[j][0].ToString();

                        dr["PAYNO"] = int.Parse(TempDataSet.Tables[0].Rows[j][1].ToString());
                        dr["PAYMN"] = decimal.Parse(TempDataSet.Tables[0].Rows[j][2].ToString());
                        dr["SAVNO"] = int.Parse(TempDataSet.Tables[0].Rows[j][3].ToString());
                        dr["SAVMN"] = decimal.Parse(TempDataSet.Tables[0].Rows[j][4].ToString());
                        dr["LOADNO"] = int.Parse(TempDataSet.Tables[0].Rows[j][5].ToString());
                        dr["LOADMN"] = decimal.Parse(TempDataSet.Tables[0].Rows[j][6].ToString());
                        dr["SUBSIDYNO"] = int.Parse(TempDataSet.Tables[0].Rows[j][7].ToString());
                        dr["SUBSIDYMN"] = decimal.Parse(TempDataSet.Tables[0].Rows[j][8].ToString());
                        dr["MNGMN"] = decimal.Parse(TempDataSet.Tables[0].Rows[j][9].ToString());
                        dr["BANKNO"] = int.Parse(TempDataSet.Tables[0].Rows[j][10].ToString());
                        dr["BANKMN"] = decimal.Parse(TempDataSet.Tables[0].Rows[j][11].ToString());
                        dr["SERVERID"] = int.Parse(TempDataSet.Tables[0].Rows[j]["SERVERID"].ToString());
                        dr["AREANAME"] = TempDataSet.Tables[0].Rows[j]["AREANAME"].ToString();
                        DeptDayTable.Rows.Add(dr);
                    }
                }

                // Adds the finished table to RptDS for both the parent and leaf paths; the leaf
                // path adds it earlier.
                RptDS.Tables.Add(DeptDayTable);
            }
        }

        /// <summary>
        /// Sets the code on a fresh BASE_EMPInfo and passes it to emp.Load. The name read back
        /// depends on Load filling that same object.
        /// </summary>
        public string GetEmpName(string EmpCode)
        {
            AlviRia.DataModel.BASE_EMPInfo info = new AlviRia.DataModel.BASE_EMPInfo();
            AlviRia.DataModel.BASE_EMP emp = new AlviRia.DataModel.BASE_EMP();
            info.EMPCODE = EmpCode;
            emp.Load(info);
            return info.EMPNAME;
        }
    }

    #endregion
}
