/*
 * Builds deposit and withdrawal summary tables for a department and its children in a department
 * tree loaded for one operator. AddDPTData (per-area daily figures) and AddDPTLsData (deposit and
 * correction figures) first shape the two shared tables with CreateTable. They then call the
 * recursive GetDeptDate or GetDeptLsDate, which query the data layer for a department and every
 * descendant and append rows to TempTable through FillDS or FillLsDS. The callers sum those rows
 * into one row per child in DeptDayTable and add the parent's own figures. GetEmpName and SysName
 * are plain lookups for the report page.
 */
using System;
using System.Data;
using Microsoft.Web.UI.WebControls;
using AlviRia.DataModel;

namespace AlviRia.BLL
{
    /// <summary>
    /// 报表结果
    /// </summary>
    public class ReportRpt
    {
        /// <summary>
        /// Filled by FillRptTree for the operator at the start of each public report method; every
        /// department lookup in this class searches it, so it must be filled first.
        /// </summary>
        protected TreeView DptTree = new TreeView();   //部门树
        /// <summary>
        /// Scratch table that the recursive helpers append to; FillDS and FillLsDS return this same
        /// instance and Tempds holds it, so clearing Tempds empties it.
        /// </summary>
        private DataTable TempTable = new DataTable("TempTable");//创建临时表
        /// <summary>
        /// The table handed back to callers: one row per department, or per department and area in
        /// the daily report.
        /// </summary>
        private DataTable DeptDayTable = new DataTable("DeptDayTable");//创建临时表
        private GetTreeView tr = new GetTreeView();  //树型操作     
        private ST_DEPTPAYMENT_DAY SDD = new ST_DEPTPAYMENT_DAY();  //存款数据
        /// <summary>
        /// Holds TempTable as its only table; GetDeptDate and GetDeptLsDate both return this same
        /// object, so a caller's DataSet variable aliases it.
        /// </summary>
        private DataSet Tempds = new DataSet();//缓存数据集
        private BASE_SYSPARA SYSPARA = new BASE_SYSPARA();
        /// <summary>
        /// AddDPTData leaves its result here, since that method returns nothing.
        /// </summary>
        public DataSet RptDS = new DataSet(); //报表数据
        /// <summary>
        /// 构造临时表
        /// </summary>
        private void CreateTable(int type)
        {            
            // Type 1 gives both tables the 17-column layout used by AddDPTData, type 2 the
            // 7-column layout used by AddDPTLsData, and any other value adds nothing. Columns go
            // onto the instance's own tables, so a second call on the same object repeats column
            // names, which DataColumnCollection rejects with an exception; each ReportRpt
            // therefore serves one report.
            if (type==1)
            {

                // Column order matters: the report methods read TempTable rows by position, so
                // PAYNO must stay at index 2, right after DPTCODE and DPTNAME.
                TempTable.Columns.Add("DPTCODE", typeof(string));//部门代码
                TempTable.Columns.Add("DPTNAME", typeof(string));//部门名称
                TempTable.Columns.Add("PAYNO", typeof(int));    //存款笔数
                TempTable.Columns.Add("PAYMN", typeof(decimal));//存款金额
                TempTable.Columns.Add("SAVNO", typeof(int));    //储蓄笔数
                TempTable.Columns.Add("SAVMN", typeof(decimal));//储蓄金额
                TempTable.Columns.Add("LOADNO", typeof(int));    //充值笔数
                TempTable.Columns.Add("LOADMN", typeof(decimal));//充值金额
                TempTable.Columns.Add("SUBSIDYNO", typeof(int));    //补助笔数
                TempTable.Columns.Add("SUBSIDYMN", typeof(decimal));//补助金额
                TempTable.Columns.Add("MNGMN", typeof(decimal));//领取现金金额
                TempTable.Columns.Add("BANKNO", typeof(int));    //领取银行笔数
                TempTable.Columns.Add("BANKMN", typeof(decimal));//领取银行金额
                TempTable.Columns.Add("CORRECTNO", typeof(int));    //冲正笔数
                TempTable.Columns.Add("CORRECTMN", typeof(decimal));//冲正金额
                TempTable.Columns.Add("SERVERID", typeof(int));    //通讯机编码
                TempTable.Columns.Add("AREANAME", typeof(string));//通讯机名称

                DeptDayTable.Columns.Add("DPTCODE", typeof(string));//部门代码
                DeptDayTable.Columns.Add("DPTNAME", typeof(string));//部门名称
                DeptDayTable.Columns.Add("PAYNO", typeof(int));    //存款笔数
                DeptDayTable.Columns.Add("PAYMN", typeof(decimal));//存款金额
                DeptDayTable.Columns.Add("SAVNO", typeof(int));    //储蓄笔数
                DeptDayTable.Columns.Add("SAVMN", typeof(decimal));//储蓄金额
                DeptDayTable.Columns.Add("LOADNO", typeof(int));    //充值笔数
                DeptDayTable.Columns.Add("LOADMN", typeof(decimal));//充值金额
                DeptDayTable.Columns.Add("SUBSIDYNO", typeof(int));    //补助笔数
                DeptDayTable.Columns.Add("SUBSIDYMN", typeof(decimal));//补助金额
                DeptDayTable.Columns.Add("MNGMN", typeof(decimal));//领取现金金额
                DeptDayTable.Columns.Add("BANKNO", typeof(int));    //领取银行笔数
                DeptDayTable.Columns.Add("BANKMN", typeof(decimal));//领取银行金额
                DeptDayTable.Columns.Add("CORRECTNO", typeof(int));    //冲正笔数
                DeptDayTable.Columns.Add("CORRECTMN", typeof(decimal));//冲正金额

                DeptDayTable.Columns.Add("SERVERID", typeof(int));    //通讯机编码
                DeptDayTable.Columns.Add("AREANAME", typeof(string));//通讯机名称
            
            }
            if (type==2)
            {
                TempTable.Columns.Add("DPTCODE", typeof(string));//部门代码
                TempTable.Columns.Add("DPTNAME", typeof(string));//部门名称
                TempTable.Columns.Add("PAYNO", typeof(int));    //存款笔数
                TempTable.Columns.Add("PAYMN", typeof(decimal));//存款金额
                TempTable.Columns.Add("CORRECTNO", typeof(int));    //冲正笔数
                TempTable.Columns.Add("CORRECTMN", typeof(decimal));//冲正金额
                // TRANMN is never read from the data layer; FillLsDS and the own-department rows
                // compute it as pay amount minus correction amount.
                TempTable.Columns.Add("TRANMN", typeof(decimal));//实存金额
                DeptDayTable.Columns.Add("DPTCODE", typeof(string));//部门代码
                DeptDayTable.Columns.Add("DPTNAME", typeof(string));//部门名称
                DeptDayTable.Columns.Add("PAYNO", typeof(int));    //存款笔数
                DeptDayTable.Columns.Add("PAYMN", typeof(decimal));//存款金额
                DeptDayTable.Columns.Add("CORRECTNO", typeof(int));    //冲正笔数
                DeptDayTable.Columns.Add("CORRECTMN", typeof(decimal));//冲正金额
                DeptDayTable.Columns.Add("TRANMN", typeof(decimal));//实存金额
            }
            
        }
       
          /// <summary>
        /// "存取款分部门日汇总统计"
        /// </summary>
        private DataTable FillDS(DataSet ds)
        {
            // Appends one TempTable row per source row and returns TempTable itself, not a copy,
            // so calls made across the recursion accumulate in it. Source columns 1 to 11 are read
            // by position (pay count at 1 through bank amount at 11) and the last four by name, so
            // the procedure's result must contain columns named CORRECTNO, CORRECTMN, SERVERID and
            // AREANAME. An empty source adds nothing.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow dr = TempTable.NewRow();
                dr["DPTCODE"] = ds.Tables[0].Rows[0][0].ToString();
                // A placeholder only; the report methods take department names from tree node text
                // instead.
                dr["DPTNAME"] = "TempName";
                // A null cell turns into an empty string here, and int.Parse or decimal.Parse then
                // throws a FormatException.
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
                dr["CORRECTNO"] = int.Parse(ds.Tables[0].Rows[i]["CORRECTNO"].ToString());
                dr["CORRECTMN"] = decimal.Parse(ds.Tables[0].Rows[i]["CORRECTMN"].ToString());
                dr["SERVERID"] = int.Parse(ds.Tables[0].Rows[i]["SERVERID"].ToString());
                dr["AREANAME"] = ds.Tables[0].Rows[i]["AREANAME"].ToString();
                TempTable.Rows.Add(dr);
            }
            return TempTable;
        }
      
        /// <summary>
        ///"存取款分部门日汇总统计"
        /// </summary>
        /// <param name="DeptCode">部门代码</param>
        private DataSet GetDeptDate(string DeptCode,string SDate,string EDate,string EmpCode)
        {
            // Queries one department, then recurses into each child node, so TempTable ends up
            // holding rows for the whole subtree; e.g. a parent with children A and B yields the
            // parent's rows, then A's subtree rows, then B's. A leaf's result always goes to
            // FillDS, while a parent's goes only when it has rows.
            TreeNode Node = new TreeNode();
            DataSet ResultDS = new DataSet();
            decimal OutResult = 0;
            Node = tr.FindInTreeView(DeptCode, DptTree);
            try
            {
                // OutResult is local and never inspected; only the rows in ResultDS are used.
                SDD.RPT_STATDEPTPAYMENT_DAYDS(DeptCode,SDate,EDate, ref OutResult, ref ResultDS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            if (Node.Nodes.Count == 0)
            {
                TempTable = FillDS(ResultDS);
            }
            else
            {

                if (ResultDS.Tables[0].Rows.Count > 0)
                {
                    TempTable = FillDS(ResultDS);
                }
                foreach (TreeNode temp in Node.Nodes)
                {
                    // The child's return value is ignored; its rows reach the caller through the
                    // shared TempTable.
                    this.GetDeptDate(temp.ID.ToString(),SDate,EDate,EmpCode);
                }
            }
            // TempTable is always the same object, so removing and re-adding it keeps Tempds
            // holding exactly that one table at any recursion depth. Adding a table the collection
            // already holds would throw instead.
            if (Tempds.Tables.Count > 0)
            {
                Tempds.Tables.Remove(TempTable);
            }
            Tempds.Tables.Add(TempTable);

            return Tempds;
        }
        /// <summary>
        /// "临时表返回处理"
        /// </summary>
        private DataTable FillLsDS(DataSet ds)
        {
            // Same pattern as FillDS for the type-2 layout: columns 1 to 4 are pay count, pay
            // amount, correction count and correction amount. TRANMN is pay amount minus
            // correction amount, e.g. 500.00 and 20.00 give 480.00.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow dr = TempTable.NewRow();
                dr["DPTCODE"] = ds.Tables[0].Rows[0][0].ToString();
                dr["DPTNAME"] = "TempName";
                dr["PAYNO"] = int.Parse(ds.Tables[0].Rows[i][1].ToString());
                dr["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
                dr["CORRECTNO"] = int.Parse(ds.Tables[0].Rows[i][3].ToString());
                dr["CORRECTMN"] = decimal.Parse(ds.Tables[0].Rows[i][4].ToString());
                dr["TRANMN"] = decimal.Parse(ds.Tables[0].Rows[i][2].ToString()) - decimal.Parse(ds.Tables[0].Rows[i][4].ToString());

                TempTable.Rows.Add(dr);
            }
            return TempTable;
        }
        /// <summary>
        ///"存取款分部门日汇总统计"
        /// </summary>
        /// <param name="DeptCode">部门代码</param>
        private DataSet GetDeptLsDate(string SDate, string EDate, string DeptCode, ref string OutMessage,ref decimal OutResult)
        {
            // Recursive counterpart of GetDeptDate built on LSTJ_DEPTPAYMENT. OutMessage and
            // OutResult are passed down by reference, so afterwards the caller sees the values
            // written by the last department visited, not necessarily those of DeptCode itself.
            TreeNode Node = new TreeNode();
            DataSet ResultDS = new DataSet();
            
            Node = tr.FindInTreeView(DeptCode, DptTree);
            try
            {
                REC_CUST_ACC RCA = new REC_CUST_ACC();
                RCA.LSTJ_DEPTPAYMENT(SDate, EDate, DeptCode, ref OutMessage, ref OutResult, ref ResultDS);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            if (Node.Nodes.Count == 0)
            {
                TempTable = FillLsDS(ResultDS);
            }
            else
            {

                if (ResultDS.Tables[0].Rows.Count > 0)
                {
                    TempTable = FillLsDS(ResultDS);
                }
                foreach (TreeNode temp in Node.Nodes)
                {
                    this.GetDeptLsDate(SDate,EDate,temp.ID.ToString(),ref OutMessage, ref OutResult);
                }
            }
            if (Tempds.Tables.Count > 0)
            {
                Tempds.Tables.Remove(TempTable);
            }
            Tempds.Tables.Add(TempTable);

            return Tempds;
        }

        /// <summary>
        /// 判定汇总表是否已经包括了某部门的数据
        /// </summary>
        public bool IsInTable(DataTable Table, string dptcode, ref int row)
        {
            // Scans every row, comparing column 0 with dptcode; with several matches, row ends at
            // the last one. Because row is 0 both when nothing matches and when the match is row
            // 0, callers must check the return value; e.g. codes A, B, A searched for A give true
            // with row 2.
            bool retu = false;
            row = 0;
            for (int i = 0; i < Table.Rows.Count; i++)
            {
                if (Table.Rows[i][0].ToString() == dptcode)
                {
                    retu = true;
                    row = i;
                }
            }
            return retu;
        }
        /// <summary>
        /// "数据统计(流水统计)"
        /// </summary>
        /// <param name="EmpCode">操作员代码</param>
        /// <param name="DeptCode">部门代码</param>
        public DataSet AddDPTLsData(string EmpCode, string SDate, string EDate, string DeptCode, ref string OutMessage, ref decimal OutResult)
        {
            DataSet lsDS = new DataSet();
            // Must come first: it gives TempTable and DeptDayTable the type-2 columns that every
            // row below writes to.
            CreateTable(2);
            TreeNode Node = new TreeNode();
            DataSet ResultDS = new DataSet();
            //防止客户端"自动作废日账"带来的找不到部门数据的问题
            tr.FillRptTree(EmpCode, DptTree);
            // The tree was just built for this operator, and both this lookup and the ones inside
            // GetDeptLsDate depend on it.
            Node = tr.FindInTreeView(DeptCode, DptTree);

            // A leaf department is reported row by row; a department with children gets one summed
            // row per child plus rows for its own figures.
            if (Node.Nodes.Count == 0)
            {
                try
                {
                    ResultDS = GetDeptLsDate(SDate,EDate,DeptCode,ref OutMessage,ref OutResult);
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                //无论当前节点接不接客户端(ST_DEPTPAYMENT为DEPTCODE)的
                if (ResultDS.Tables[0].Rows.Count > 0)
                {

                    // ResultDS is Tempds holding TempTable, so column 2 here is PAYNO. A row with
                    // a zero pay count is replaced by an all-zero row under the node's own code.
                    for (int i = 0; i < ResultDS.Tables[0].Rows.Count; i++)
                    {
                        if (decimal.Parse(ResultDS.Tables[0].Rows[i][2].ToString()) != 0)
                        {
                            //无论当前节点接不接客户端(ST_DEPTPAYMENT为DEPTCODE)的
                            DataRow dr = DeptDayTable.NewRow();
                            dr["DPTCODE"] = ResultDS.Tables[0].Rows[i][0].ToString();
                            dr["DPTNAME"] = Node.Text;
                            dr["PAYNO"] = int.Parse(ResultDS.Tables[0].Rows[i][2].ToString());
                            dr["PAYMN"] = decimal.Parse(ResultDS.Tables[0].Rows[i][3].ToString());
                            dr["CORRECTNO"] = int.Parse(ResultDS.Tables[0].Rows[i][4].ToString());
                            dr["CORRECTMN"] = decimal.Parse(ResultDS.Tables[0].Rows[i][5].ToString());
                            dr["TRANMN"] = decimal.Parse(ResultDS.Tables[0].Rows[i][6].ToString());
                            DeptDayTable.Rows.Add(dr);
                        }
                        else
                        {
                            DataRow dr1 = DeptDayTable.NewRow();
                            dr1["DPTCODE"] = Node.ID.ToString();
                            dr1["DPTNAME"] = Node.Text;
                            dr1["PAYNO"] = 0;
                            dr1["PAYMN"] = 0;
                            dr1["CORRECTNO"] = 0;
                            dr1["CORRECTMN"] = 0;
                            dr1["TRANMN"] = 0;
                            DeptDayTable.Rows.Add(dr1);
                        }
                    }
                    
                }
                else
                {
                    //无论当前节点接不接客户端（ST_DEPTPAYMENT无记录）
                    DataRow dr = DeptDayTable.NewRow();
                    // An empty result still yields one all-zero row, so the department appears in
                    // the report.
                    dr["DPTCODE"] = Node.ID.ToString();
                    dr["DPTNAME"] = Node.Text;
                    dr["PAYNO"] = 0;
                    dr["PAYMN"] = 0;
                    dr["CORRECTNO"] = 0;
                    dr["CORRECTMN"] = 0;
                    dr["TRANMN"] = 0;
                    DeptDayTable.Rows.Add(dr);
                }
            }
            else
            {
                // Each child gets exactly one row, even when all figures stay zero; it is seeded
                // with zeros because the sums below parse the current cell values.
                foreach (TreeNode temp in Node.Nodes)
                {
                    DataRow dr = DeptDayTable.NewRow();
                    dr["DPTCODE"] = temp.ID.ToString();
                    dr["DPTNAME"] = temp.Text;
                    dr["PAYNO"] = 0;
                    dr["PAYMN"] = 0;
                    dr["CORRECTNO"] = 0;
                    dr["CORRECTMN"] = 0;
                    dr["TRANMN"] = 0;
                    try
                    {
                        // Returns the shared Tempds, whose table now holds rows for the child's
                        // whole subtree.
                        ResultDS = GetDeptLsDate(SDate,EDate,temp.ID.ToString(),ref OutMessage,ref OutResult);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                    for (int i = 0; i < ResultDS.Tables[0].Rows.Count; i++)
                    {
                        // Rows with a zero pay count are skipped, and the others add columns 2 to
                        // 6 into the child's row; e.g. two subtree rows with PAYNO 3 and 4 give
                        // the child PAYNO 7.
                        if (int.Parse(ResultDS.Tables[0].Rows[i][2].ToString()) != 0)
                        {
                            dr["PAYNO"] = int.Parse(dr["PAYNO"].ToString()) + int.Parse(ResultDS.Tables[0].Rows[i][2].ToString());
                            dr["PAYMN"] = decimal.Parse(dr["PAYMN"].ToString()) + decimal.Parse(ResultDS.Tables[0].Rows[i][3].ToString());
                            dr["CORRECTNO"] = int.Parse(dr["CORRECTNO"].ToString()) + int.Parse(ResultDS.Tables[0].Rows[i][4].ToString());
                            dr["CORRECTMN"] = decimal.Parse(dr["CORRECTMN"].ToString()) + decimal.Parse(ResultDS.Tables[0].Rows[i][5].ToString());
                            dr["TRANMN"] = decimal.Parse(dr["TRANMN"].ToString()) + decimal.Parse(ResultDS.Tables[0].Rows[i][6].ToString());
                        }
                    }
                    // ResultDS is Tempds, so this empties TempTable and the next child's sum does
                    // not include this child's rows.
                    ResultDS.Clear();
                    DeptDayTable.Rows.Add(dr);
                }

                try
                {
                    REC_CUST_ACC RCA = new REC_CUST_ACC();
                    // The parent's own figures come from a direct call rather than GetDeptLsDate,
                    // so its children are not counted a second time. The returned rows are in the
                    // procedure's raw layout, with pay amount at 2 and correction amount at 4, not
                    // the TempTable layout read above.
                    RCA.LSTJ_DEPTPAYMENT(SDate, EDate, DeptCode, ref OutMessage, ref OutResult, ref ResultDS);
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                {
                    if (ResultDS.Tables[0].Rows.Count > 0)//是否接客户端（或者有自己部门的数据） 
                    {
                        for (int i = 0; i < ResultDS.Tables[0].Rows.Count; i++)
                        {
                            // Here column 2 is the pay amount, so a row with a zero amount is
                            // dropped rather than zero-filled. TRANMN is computed, e.g. 300 paid
                            // minus 50 corrected gives 250.
                            if (decimal.Parse(ResultDS.Tables[0].Rows[i][2].ToString()) != 0)
                            {
                                DataRow dr = DeptDayTable.NewRow();
                                dr["DPTCODE"] = ResultDS.Tables[0].Rows[i][0].ToString();
                                dr["DPTNAME"] = Node.Text;
                                dr["PAYNO"] = int.Parse(ResultDS.Tables[0].Rows[i][1].ToString());
                                dr["PAYMN"] = decimal.Parse(ResultDS.Tables[0].Rows[i][2].ToString());
                                dr["CORRECTNO"] = int.Parse(ResultDS.Tables[0].Rows[i][3].ToString());
                                dr["CORRECTMN"] = decimal.Parse(ResultDS.Tables[0].Rows[i][4].ToString());
                                dr["TRANMN"] = decimal.Parse(ResultDS.Tables[0].Rows[i][2].ToString()) - decimal.Parse(ResultDS.Tables[0].Rows[i][4].ToString());
                                DeptDayTable.Rows.Add(dr);
                            }
                        }
                       
                    }
                }
            }
            // DeptDayTable now belongs to lsDS, and a DataTable can belong to only one DataSet at
            // a time.
            lsDS.Tables.Add(DeptDayTable);
            return lsDS;
        }
        /// <summary>
        /// 数据统计表
        /// </summary>
        public void AddDPTData(string DeptCode, string SDate, string EDate, string EmpCode)
        {
            // Gives both shared tables the 17-column type-1 layout.
            CreateTable(1);
            TreeNode Node = new TreeNode();
            DataSet ResultDS = new DataSet();
            DataSet SrvDS = new DataSet();
            BASE_AREA AREA = new BASE_AREA();
            // All areas are loaded up front; result rows are matched to an area when SERVERID
            // equals AREAID, and output follows the area table's row order.
            SrvDS = AREA.GetAllDS();
            //防止客户端"自动作废日账"带来的找不到部门数据的问题
            tr.FillRptTree(EmpCode, DptTree);
            Node = tr.FindInTreeView(DeptCode, DptTree);

            if (Node.Nodes.Count == 0)
            {
                try
                {
                    ResultDS = GetDeptDate(DeptCode, SDate, EDate, EmpCode);
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                // For each area, every result row whose SERVERID equals that AREAID is copied, so
                // a row whose server matches no area is left out. The source is TempTable, so each
                // value sits one position right of the procedure's layout (PAYNO at 2).
                if (ResultDS.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < SrvDS.Tables[0].Rows.Count; i++)
                    {
                        for (int j = 0; j < ResultDS.Tables[0].Rows.Count; j++)
                        {
                            if (int.Parse(ResultDS.Tables[0].Rows[j]["SERVERID"].ToString()) == int.Parse(SrvDS.Tables[0].Rows[i]["AREAID"].ToString()))
                            {
                                //无论当前节点接不接客户端(ST_DEPTPAYMENT_DAY为DEPTCODE)的

                                DataRow dr = DeptDayTable.NewRow();
                                dr["DPTCODE"] = ResultDS.Tables[0].Rows[j][0].ToString();
                                dr["DPTNAME"] = Node.Text;
                                dr["PAYNO"] = decimal.Parse(ResultDS.Tables[0].Rows[j][2].ToString());
                                dr["PAYMN"] = decimal.Parse(ResultDS.Tables[0].Rows[j][3].ToString());
                                dr["SAVNO"] = int.Parse(ResultDS.Tables[0].Rows[j][4].ToString());
                                dr["SAVMN"] = decimal.Parse(ResultDS.Tables[0].Rows[j][5].ToString());
                                dr["LOADNO"] = int.Parse(ResultDS.Tables[0].Rows[j][6].ToString());
                                dr["LOADMN"] = decimal.Parse(ResultDS.Tables[0].Rows[j][7].ToString());
                                dr["SUBSIDYNO"] = int.Parse(ResultDS.Tables[0].Rows[j][8].ToString());
                                dr["SUBSIDYMN"] = decimal.Parse(ResultDS.Tables[0].Rows[j][9].ToString());
                                dr["MNGMN"] = decimal.Parse(ResultDS.Tables[0].Rows[j][10].ToString());
                                dr["BANKNO"] = int.Parse(ResultDS.Tables[0].Rows[j][11].ToString());
                                dr["BANKMN"] = decimal.Parse(ResultDS.Tables[0].Rows[j][12].ToString());
                                dr["CORRECTNO"] = int.Parse(ResultDS.Tables[0].Rows[j]["CORRECTNO"].ToString());
                                dr["CORRECTMN"] = decimal.Parse(ResultDS.Tables[0].Rows[j]["CORRECTMN"].ToString());
                                dr["SERVERID"] = int.Parse(ResultDS.Tables[0].Rows[j]["SERVERID"].ToString());
                                dr["AREANAME"] = ResultDS.Tables[0].Rows[j]["AREANAME"].ToString();
                                DeptDayTable.Rows.Add(dr);
                            }
                        }
                    }

                }
                else
                {
                    //无论当前节点接不接客户端(ST_DEPTPAYMENT_DAY为DEPTCODE)的
                    DataRow dr = DeptDayTable.NewRow();
                    // With no rows, one zero row with SERVERID 0 and an empty area name keeps the
                    // department in the report.
                    dr["DPTCODE"] = Node.ID.ToString();
                    dr["DPTNAME"] = Node.Text;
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
                    dr["CORRECTNO"] = 0;
                    dr["CORRECTMN"] = 0;
                    dr["SERVERID"] = 0;
                    dr["AREANAME"] = "";
                    DeptDayTable.Rows.Add(dr);
                }
            }
            else
            {
                // For each child, one candidate row per area sums that child's subtree rows for
                // the area.
                foreach (TreeNode temp in Node.Nodes)
                {
                    try
                    {
                        ResultDS = GetDeptDate(temp.ID.ToString(), SDate, EDate, EmpCode);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                    for (int i = 0; i < SrvDS.Tables[0].Rows.Count; i++)
                    {
                        // SERVERID and AREANAME are not seeded, so they stay DBNull unless a
                        // matching row sets them. DBNull.ToString() gives an empty string, which
                        // the filter below relies on.
                        DataRow dr = DeptDayTable.NewRow();
                        dr["DPTCODE"] = temp.ID.ToString();
                        dr["DPTNAME"] = temp.Text;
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
                        dr["CORRECTNO"] = 0;
                        dr["CORRECTMN"] = 0;

                        for (int j = 0; j < ResultDS.Tables[0].Rows.Count; j++)
                        {
                            if (int.Parse(ResultDS.Tables[0].Rows[j]["SERVERID"].ToString()) == int.Parse(SrvDS.Tables[0].Rows[i]["AREAID"].ToString()))
                            {
                                dr["PAYNO"] = int.Parse(dr["PAYNO"].ToString()) + int.Parse(ResultDS.Tables[0].Rows[j][2].ToString());
                                dr["PAYMN"] = decimal.Parse(dr["PAYMN"].ToString()) + decimal.Parse(ResultDS.Tables[0].Rows[j][3].ToString());
                                dr["SAVNO"] = int.Parse(dr["SAVNO"].ToString()) + int.Parse(ResultDS.Tables[0].Rows[j][4].ToString());
                                dr["SAVMN"] = decimal.Parse(dr["SAVMN"].ToString()) + decimal.Parse(ResultDS.Tables[0].Rows[j][5].ToString());
                                dr["LOADNO"] = int.Parse(dr["LOADNO"].ToString()) + int.Parse(ResultDS.Tables[0].Rows[j][6].ToString());
                                dr["LOADMN"] = decimal.Parse(dr["LOADMN"].ToString()) + decimal.Parse(ResultDS.Tables[0].Rows[j][7].ToString());
                                dr["SUBSIDYNO"] = int.Parse(dr["SUBSIDYNO"].ToString()) + int.Parse(ResultDS.Tables[0].Rows[j][8].ToString());
                                dr["SUBSIDYMN"] = decimal.Parse(dr["SUBSIDYMN"].ToString()) + decimal.Parse(ResultDS.Tables[0].Rows[j][9].ToString());
                                dr["MNGMN"] = decimal.Parse(dr["MNGMN"].ToString()) + decimal.Parse(ResultDS.Tables[0].Rows[j][10].ToString());
                                dr["BANKNO"] = int.Parse(dr["BANKNO"].ToString()) + int.Parse(ResultDS.Tables[0].Rows[j][11].ToString());
                                dr["BANKMN"] = decimal.Parse(dr["BANKMN"].ToString()) + decimal.Parse(ResultDS.Tables[0].Rows[j][12].ToString());
                                dr["CORRECTNO"] = int.Parse(dr["CORRECTNO"].ToString()) + int.Parse(ResultDS.Tables[0].Rows[j]["CORRECTNO"].ToString());
                                dr["CORRECTMN"] = decimal.Parse(dr["CORRECTMN"].ToString()) + decimal.Parse(ResultDS.Tables[0].Rows[j]["CORRECTMN"].ToString());
                                // Each match overwrites SERVERID and AREANAME, so they keep the
                                // last matching row's values.
                                dr["SERVERID"] = int.Parse(ResultDS.Tables[0].Rows[j]["SERVERID"].ToString());
                                dr["AREANAME"] = ResultDS.Tables[0].Rows[j]["AREANAME"].ToString();
                            }
                        }

                        // Sums every amount column; the row is kept only if this total is positive
                        // or a matching row supplied an area name. E.g. a child with no rows for
                        // area 3 has a total of 0 and a DBNull area name, so no row is added for
                        // that area.
                        decimal total = new decimal(0);
                        total += decimal.Parse(dr["PAYMN"].ToString());
                        total += decimal.Parse(dr["SAVMN"].ToString());
                        total += decimal.Parse(dr["LOADMN"].ToString());
                        total += decimal.Parse(dr["SUBSIDYMN"].ToString());
                        total += decimal.Parse(dr["MNGMN"].ToString());
                        total += decimal.Parse(dr["BANKMN"].ToString());
                        total += decimal.Parse(dr["CORRECTMN"].ToString());
                        if ((total > 0) || (dr["AREANAME"].ToString() != ""))
                        {
                            DeptDayTable.Rows.Add(dr);
                        }
                    }
                    // Empties TempTable through the shared Tempds, so the next child's sums start
                    // from its own rows only.
                    ResultDS.Clear();
                }
                decimal OutResult = 0;
                try
                {
                    // The parent's own figures are fetched directly, so its children are not
                    // counted again. ResultDS is passed by reference and read below in the
                    // procedure's raw layout, with pay count at 1.
                    SDD.RPT_STATDEPTPAYMENT_DAYDS(DeptCode, SDate, EDate, ref OutResult, ref ResultDS);
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                {
                    if (ResultDS.Tables[0].Rows.Count > 0)
                    {
                        // Only the first returned row is used, and it is labelled with a fixed
                        // name rather than a tree node's text.
                        DataRow dr = DeptDayTable.NewRow();
                        dr["DPTCODE"] = DeptCode;
                        dr["DPTNAME"] = "本部门";
                        dr["PAYNO"] = int.Parse(ResultDS.Tables[0].Rows[0][1].ToString());
                        dr["PAYMN"] = decimal.Parse(ResultDS.Tables[0].Rows[0][2].ToString());
                        dr["SAVNO"] = int.Parse(ResultDS.Tables[0].Rows[0][3].ToString());
                        dr["SAVMN"] = decimal.Parse(ResultDS.Tables[0].Rows[0][4].ToString());
                        dr["LOADNO"] = int.Parse(ResultDS.Tables[0].Rows[0][5].ToString());
                        dr["LOADMN"] = decimal.Parse(ResultDS.Tables[0].Rows[0][6].ToString());
                        dr["SUBSIDYNO"] = int.Parse(ResultDS.Tables[0].Rows[0][7].ToString());
                        dr["SUBSIDYMN"] = decimal.Parse(ResultDS.Tables[0].Rows[0][8].ToString());
                        dr["MNGMN"] = decimal.Parse(ResultDS.Tables[0].Rows[0][9].ToString());
                        dr["BANKNO"] = int.Parse(ResultDS.Tables[0].Rows[0][10].ToString());
                        dr["BANKMN"] = decimal.Parse(ResultDS.Tables[0].Rows[0][11].ToString());
                        dr["CORRECTNO"] = int.Parse(ResultDS.Tables[0].Rows[0]["CORRECTNO"].ToString());
                        dr["CORRECTMN"] = decimal.Parse(ResultDS.Tables[0].Rows[0]["CORRECTMN"].ToString()); 
                        dr["SERVERID"] = int.Parse(ResultDS.Tables[0].Rows[0]["SERVERID"].ToString()); 
                        dr["AREANAME"] = ResultDS.Tables[0].Rows[0]["AREANAME"].ToString();
                        DeptDayTable.Rows.Add(dr);
                    }
                }
            }
            // The result goes into RptDS because the method returns nothing. DeptDayTable can join
            // only one DataSet, which ties the instance to a single call.
            RptDS.Tables.Add(DeptDayTable);
        }
        //添加页面需要用到的方法

        /// <summary>
        /// 取操作用户姓名
        /// </summary>
        public string GetEmpName(string EmpCode)
        {
            // The name is read back from the same EmpInfo object passed to Load, so it is whatever
            // Load sets on it for that EMPCODE.
            BASE_EMPInfo EmpInfo = new BASE_EMPInfo();
            BASE_EMP Emp = new BASE_EMP();
            EmpInfo.EMPCODE = EmpCode;
            Emp.Load(EmpInfo);
            return EmpInfo.EMPNAME;
        }

      //添加页面需要用到的方法

      /// <summary>
      /// 取系统的名称
      /// </summary>
      public string SysName()
      {
          string sysname;
          DataSet ds;
          try
          {
              // As in every try block in this file, a data-layer failure is rethrown as a plain
              // Exception carrying only the message.
              ds = SYSPARA.GetAllDS();
          }
          catch (Exception e)
          {
              throw new Exception(e.Message);
          }
          // The name is column 1 of the first system parameter row; an empty parameter table makes
          // Rows[0] throw.
          sysname = ds.Tables[0].Rows[0][1].ToString();
          return sysname;
      }

    }
}
