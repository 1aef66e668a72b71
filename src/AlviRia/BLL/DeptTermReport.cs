/*
 * Builds a per-department, per-terminal consumption summary. AddDPTData fills the department tree
 * for an operator and finds the requested department node. For a node without children, it copies
 * that department's terminal rows into DeptDayTable; otherwise it writes one summed row per child
 * department plus one summed row for the department's own terminals, then adds DeptDayTable to
 * RptDS. GetDeptDate supplies those rows by calling the report procedure and recursing down the
 * tree, appending every result into the shared TempTable held in Tempds. GetEmpName and SysName
 * are separate lookups of an operator's name and the system name.
 */
using System.Data;
using System;
using AlviRia.DataModel;
using Microsoft.Web.UI.WebControls;

namespace AlviRia.BLL
{
    public class DeptTermReport
    {
        /// <summary>
        /// AddDPTData fills this tree via FillRptTree, and GetDeptDate then walks the filled tree.
        /// </summary>
        protected TreeView DptTree = new TreeView();
        /// <summary>
        /// Accumulator shared across the whole recursion of GetDeptDate. FillDS appends to it
        /// without clearing it, so rows pile up until tempds.Clear() empties it.
        /// </summary>
        private DataTable TempTable = new DataTable("TempTable");
        public DataSet RptDS = new DataSet();
        private DataTable DeptDayTable = new DataTable("DeptDayTable");
        private GetTreeView tr = new GetTreeView();                       // 产生一个TreeView树形的对象。
        private AlviRia.DataModel.ST_REPORTS SDD = new AlviRia.DataModel.ST_REPORTS();
        /// <summary>
        /// Holds TempTable as its single table. GetDeptDate returns this same DataSet every time,
        /// so every caller's tempds refers to the shared accumulator.
        /// </summary>
        private DataSet Tempds = new DataSet();
        private AlviRia.DataModel.BASE_SYSPARA SYSPARA = new AlviRia.DataModel.BASE_SYSPARA();

        public DeptTermReport()
        {
        }

        //  生成每个消费部门、消费终端的消费汇总至的结构。
        private void CreateTable()
        {
            // Both tables get the same ten columns, with counts as Int32 and amounts as Decimal.
            // Values assigned later are converted to these column types.
            TempTable.Columns.Add("DPTCODE", System.Type.GetType("System.String"));
            TempTable.Columns.Add("DPTNAME", System.Type.GetType("System.String"));
            TempTable.Columns.Add("TERMID", System.Type.GetType("System.String"));
            TempTable.Columns.Add("TERMNAME", System.Type.GetType("System.String"));
            TempTable.Columns.Add("PAYMN", System.Type.GetType("System.Decimal"));
            TempTable.Columns.Add("PAYNO", System.Type.GetType("System.Int32"));
            TempTable.Columns.Add("CASHMN", System.Type.GetType("System.Decimal"));
            TempTable.Columns.Add("CASHNO", System.Type.GetType("System.Int32"));
            TempTable.Columns.Add("TotalMN", System.Type.GetType("System.Decimal"));
            TempTable.Columns.Add("TotalNO", System.Type.GetType("System.Int32"));

            DeptDayTable.Columns.Add("DPTCODE", System.Type.GetType("System.String"));
            DeptDayTable.Columns.Add("DPTNAME", System.Type.GetType("System.String"));
            DeptDayTable.Columns.Add("TERMID", System.Type.GetType("System.String"));
            DeptDayTable.Columns.Add("TERMNAME", System.Type.GetType("System.String"));
            DeptDayTable.Columns.Add("PAYMN", System.Type.GetType("System.Decimal"));
            DeptDayTable.Columns.Add("PAYNO", System.Type.GetType("System.Int32"));
            DeptDayTable.Columns.Add("CASHMN", System.Type.GetType("System.Decimal"));
            DeptDayTable.Columns.Add("CASHNO", System.Type.GetType("System.Int32"));
            DeptDayTable.Columns.Add("TotalMN", System.Type.GetType("System.Decimal"));
            DeptDayTable.Columns.Add("TotalNO", System.Type.GetType("System.Int32"));
        }

        //  将消费信息填入消费详细汇总表中。
        private DataTable FillDS(DataSet ds)
        {
            // Each source row becomes one TempTable row. DPTCODE and DPTNAME are copied from the
            // first source row, while the other columns come from row i. An empty result adds
            // nothing and returns TempTable unchanged.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow dr = TempTable.NewRow();
                dr["DPTCODE"] = ds.Tables[0].Rows[0]["DPTCODE"].ToString();
                dr["DPTNAME"] = ds.Tables[0].Rows[0]["DPTNAME"].ToString();
                dr["TERMID"] = int.Parse(ds.Tables[0].Rows[i]["TERMID"].ToString());
                dr["TERMNAME"] = ds.Tables[0].Rows[i]["TERMNAME"].ToString();
                dr["PAYMN"] = decimal.Parse(ds.Tables[0].Rows[i]["PAYMN"].ToString());
                dr["PAYNO"] = int.Parse(ds.Tables[0].Rows[i]["PAYNO"].ToString());
                dr["CASHMN"] = decimal.Parse(ds.Tables[0].Rows[i]["CASHMN"].ToString());
                dr["CASHNO"] = int.Parse(ds.Tables[0].Rows[i]["CASHNO"].ToString());
                dr["TotalMN"] = decimal.Parse(ds.Tables[0].Rows[i]["TotalMN"].ToString());
                dr["TotalNO"] = int.Parse(ds.Tables[0].Rows[i]["TotalNO"].ToString());
                TempTable.Rows.Add(dr);
            }
            return TempTable;
        }

        //  根据传入的部门代码、日期范围、操作员信息得到消费信息
        private DataSet GetDeptDate(string DeptCode, string SDate, string EDate, string EmpCode, string strMealType)
        {
            Microsoft.Web.UI.WebControls.TreeNode OneNode = new Microsoft.Web.UI.WebControls.TreeNode();  //  生成一个树结点。
            DataSet ds = new DataSet();
            string BALAMT = "";
            string DYAMT = "";
            OneNode = tr.FindInTreeView(DeptCode, DptTree);                      //  查找部门代码为DeptCode的部门结点的对象OneNode。

            try
            {
                // Fetches the terminal rows for DeptCode itself. The BALAMT and DYAMT outputs are
                // not used here.
                SDD.RPT_TERMRECSTATDS(SDate, EDate, DeptCode, strMealType, ref ds, ref BALAMT, ref DYAMT);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
            // A leaf appends its rows directly. A department with children appends its own rows
            // only when there are any, then recurses into each child, whose rows land in the same
            // TempTable.
            if (OneNode.Nodes.Count == 0)   //  本部门对应的没有子树。
            {
                TempTable = FillDS(ds);
            }
            else   //  本部门对应的有子树
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    TempTable = FillDS(ds);
                }
                foreach (TreeNode OneSonNode in OneNode.Nodes)
                {
                    GetDeptDate(OneSonNode.ID.ToString(), SDate, EDate, EmpCode, strMealType);
                }
            }
            // TempTable is removed before being re-added, so Tempds holds one table however many
            // recursive calls reach this point. On the first call there is nothing to remove.
            if (Tempds.Tables.Count > 0)
            {
                Tempds.Tables.Remove(TempTable);
            }
            Tempds.Tables.Add(TempTable);
            return Tempds;
        }

        //  将部门汇总信息添加至消费表中
        public void AddDPTData(string DeptCode, string SDate, string EDate, string EmpCode, string strMealType)
        {
            // Columns must exist on both tables before any row below is built.
            CreateTable();
            Microsoft.Web.UI.WebControls.TreeNode OneNode = new Microsoft.Web.UI.WebControls.TreeNode();  //  生成一个树结点。
            DataSet tempds = new DataSet();           
            // The tree must be filled for EmpCode before FindInTreeView can locate DeptCode in it.
            tr.FillRptTree(EmpCode, DptTree);                              //  将时实消费终端得到树。
            OneNode = tr.FindInTreeView(DeptCode, DptTree);                      //  查找部门代码为DeptCode的部门结点的对象OneNode。
            #region 该部门无下属部门
            if (OneNode.Nodes.Count == 0)                 //  本部门对应的没有下属部门。
            {
                try
                {
                    // TempTable is still empty after CreateTable and a leaf has no children, so
                    // tempds holds only this department's own rows.
                    tempds = GetDeptDate(DeptCode, SDate, EDate, EmpCode, strMealType);
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception(ex.Message);
                }
                if (tempds.Tables[0].Rows.Count > 0)
                {
                    // Each returned terminal row is copied unchanged, except that DPTNAME is
                    // replaced by the tree node's text.
                    for (int line = 0; line < tempds.Tables[0].Rows.Count; line++)
                    {
                        DataRow dr = DeptDayTable.NewRow();
                        dr["DPTCODE"] = tempds.Tables[0].Rows[line]["DPTCODE"].ToString();
                        dr["DPTNAME"] = OneNode.Text;
                        dr["TERMID"] = tempds.Tables[0].Rows[line]["TERMID"].ToString();
                        dr["TERMNAME"] = tempds.Tables[0].Rows[line]["TERMNAME"].ToString();
                        dr["PAYMN"] = decimal.Parse(tempds.Tables[0].Rows[line]["PAYMN"].ToString());
                        dr["PAYNO"] = decimal.Parse(tempds.Tables[0].Rows[line]["PAYNO"].ToString());
                        dr["CASHMN"] = decimal.Parse(tempds.Tables[0].Rows[line]["CASHMN"].ToString());
                        dr["CASHNO"] = int.Parse(tempds.Tables[0].Rows[line]["CASHNO"].ToString());
                        dr["TotalMN"] = decimal.Parse(tempds.Tables[0].Rows[line]["TotalMN"].ToString());
                        dr["TotalNO"] = int.Parse(tempds.Tables[0].Rows[line]["TotalNO"].ToString());
                        DeptDayTable.Rows.Add(dr);
                    }

                }
                else
                {
                    // With no terminal rows, the department still appears as a single row of zeros
                    // with TERMID 0 and an empty terminal name.
                    DataRow drd = DeptDayTable.NewRow();
                    drd["DPTCODE"] = OneNode.ID.ToString();
                    drd["DPTNAME"] = OneNode.Text;
                    drd["TERMID"] = 0;
                    drd["TERMNAME"] = "";
                    drd["PAYMN"] = 0;
                    drd["PAYNO"] = 0;
                    drd["CASHMN"] = 0;
                    drd["CASHNO"] = 0;
                    drd["TotalMN"] = 0;
                    drd["TotalNO"] = 0;
                    DeptDayTable.Rows.Add(drd);
                }
            }
            #endregion
            else                             //  该部门含有下属部门，则求出所有下属部门的和，得到该部门的信息。
            {
                // Builds one row per child department, starting at zero and summed over every row
                // GetDeptDate returns for that child. Those rows include the rows of the child's
                // own descendants.
                foreach (TreeNode OneSonNode in OneNode.Nodes)                              //  依次对本部门的每个下属部门循环。
                {
                    DataRow ONEDep = DeptDayTable.NewRow();
                    ONEDep["DPTCODE"] = OneSonNode.ID.ToString();
                    ONEDep["DPTNAME"] = OneSonNode.Text;
                    ONEDep["TERMID"] = 0;
                    ONEDep["TERMNAME"] = "";
                    ONEDep["PAYMN"] = 0;
                    ONEDep["PAYNO"] = 0;
                    ONEDep["CASHMN"] = 0;
                    ONEDep["CASHNO"] = 0;
                    ONEDep["TotalMN"] = 0;
                    ONEDep["TotalNO"] = 0;
                    try
                    {

                        tempds = GetDeptDate(OneSonNode.ID.ToString(), SDate, EDate, EmpCode, strMealType);
                    }
                    catch (System.Exception ex)
                    {
                        throw new System.Exception(ex.Message);
                    }
                    for (int i = 0; i < tempds.Tables[0].Rows.Count; i++)
                    {
                        // Text columns are concatenated with no separator onto their starting
                        // values, so TERMID begins with "0" (rows 5 and 7 give "057"). Numeric
                        // columns are summed, e.g. PAYMN 0 + 12.5 + 3 = 15.5.
                        ONEDep["TERMID"] = ONEDep["TERMID"].ToString() + tempds.Tables[0].Rows[i]["TERMID"].ToString();
                        ONEDep["TERMNAME"] = ONEDep["TERMNAME"].ToString() + tempds.Tables[0].Rows[i]["TERMNAME"].ToString();
                        ONEDep["PAYMN"] = decimal.Parse(ONEDep["PAYMN"].ToString()) + decimal.Parse(tempds.Tables[0].Rows[i]["PAYMN"].ToString());
                        ONEDep["PAYNO"] = int.Parse(ONEDep["PAYNO"].ToString()) + int.Parse(tempds.Tables[0].Rows[i]["PAYNO"].ToString());
                        ONEDep["CASHMN"] = decimal.Parse(ONEDep["CASHMN"].ToString()) + decimal.Parse(tempds.Tables[0].Rows[i]["CASHMN"].ToString());
                        ONEDep["CASHNO"] = int.Parse(ONEDep["CASHNO"].ToString()) + int.Parse(tempds.Tables[0].Rows[i]["CASHNO"].ToString());
                        ONEDep["TotalMN"] = decimal.Parse(ONEDep["TotalMN"].ToString()) + decimal.Parse(tempds.Tables[0].Rows[i]["TotalMN"].ToString());
                        ONEDep["TotalNO"] = int.Parse(ONEDep["TotalNO"].ToString()) + int.Parse(tempds.Tables[0].Rows[i]["TotalNO"].ToString());
                    }

                    // DataSet.Clear removes the rows of every table in tempds, which is the shared
                    // TempTable. This lets the next child's sums start from an empty accumulator.
                    tempds.Clear();
                    DeptDayTable.Rows.Add(ONEDep);
                }

                // Both strings only receive procedure outputs that are not read afterwards.
                string BALAMT = "";
                string DYAMT = "";

                try
                {
                    // Queries only this department's own terminals. All returned rows are summed
                    // into the "own department" row.
                    SDD.RPT_TERMRECSTATDS(SDate, EDate, DeptCode, strMealType,
                        ref tempds, ref BALAMT, ref DYAMT);
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception(ex.Message);
                }

                //  将本部门的信息添加至表中。
                if (tempds.Tables[0].Rows.Count > 0)
                {
                    // The own-department row is seeded from the first returned row, and the loop
                    // from index 1 adds the rest, so two rows with PAYMN 10 and 4 give 14. With no
                    // rows, no own-department row is added.
                    DataRow ONEDep = DeptDayTable.NewRow();
                    ONEDep["DPTCODE"] = DeptCode;
                    ONEDep["DPTNAME"] = "本部门";
                    ONEDep["TERMID"] = tempds.Tables[0].Rows[0]["TERMID"].ToString();
                    ONEDep["TERMNAME"] = tempds.Tables[0].Rows[0]["TERMNAME"].ToString();
                    ONEDep["PAYMN"] = decimal.Parse(tempds.Tables[0].Rows[0]["PAYMN"].ToString());
                    ONEDep["PAYNO"] = int.Parse(tempds.Tables[0].Rows[0]["PAYNO"].ToString());
                    ONEDep["CASHMN"] = decimal.Parse(tempds.Tables[0].Rows[0]["CASHMN"].ToString());
                    ONEDep["CASHNO"] = int.Parse(tempds.Tables[0].Rows[0]["CASHNO"].ToString());
                    ONEDep["TotalMN"] = decimal.Parse(tempds.Tables[0].Rows[0]["TotalMN"].ToString());
                    ONEDep["TotalNO"] = int.Parse(tempds.Tables[0].Rows[0]["TotalNO"].ToString());
                    for (int i = 1; i < tempds.Tables[0].Rows.Count; i++)
                    {
                        ONEDep["TERMID"] = ONEDep["TERMID"].ToString() + tempds.Tables[0].Rows[i]["TERMID"].ToString();
                        ONEDep["TERMNAME"] = ONEDep["TERMNAME"].ToString() + tempds.Tables[0].Rows[i]["TERMNAME"].ToString();
                        ONEDep["PAYMN"] = decimal.Parse(ONEDep["PAYMN"].ToString()) + decimal.Parse(tempds.Tables[0].Rows[i]["PAYMN"].ToString());
                        ONEDep["PAYNO"] = int.Parse(ONEDep["PAYNO"].ToString()) + int.Parse(tempds.Tables[0].Rows[i]["PAYNO"].ToString());
                        ONEDep["CASHMN"] = decimal.Parse(ONEDep["CASHMN"].ToString()) + decimal.Parse(tempds.Tables[0].Rows[i]["CASHMN"].ToString());
                        ONEDep["CASHNO"] = int.Parse(ONEDep["CASHNO"].ToString()) + int.Parse(tempds.Tables[0].Rows[i]["CASHNO"].ToString());
                        ONEDep["TotalMN"] = decimal.Parse(ONEDep["TotalMN"].ToString()) + decimal.Parse(tempds.Tables[0].Rows[i]["TotalMN"].ToString());
                        ONEDep["TotalNO"] = int.Parse(ONEDep["TotalNO"].ToString()) + int.Parse(tempds.Tables[0].Rows[i]["TotalNO"].ToString());
                    }
                    DeptDayTable.Rows.Add(ONEDep);
                }
            }
            // DeptDayTable joins RptDS only here, after all of its rows are in place.
            RptDS.Tables.Add(DeptDayTable);
        }

        //  得到当前操作员的姓名。
        public string GetEmpName(string EmpCode)
        {
            // Load fills EmpInfo in place for the given code, and the name is read from it
            // afterwards.
            AlviRia.DataModel.BASE_EMPInfo EmpInfo = new AlviRia.DataModel.BASE_EMPInfo();
            AlviRia.DataModel.BASE_EMP Emp = new AlviRia.DataModel.BASE_EMP();
            EmpInfo.EMPCODE = EmpCode;
            Emp.Load(EmpInfo);
            return EmpInfo.EMPNAME;
        }

        //  得到系统名称

        public string SysName()
        {
            string name;
            DataSet ds;
            try
            {
                // Failures from GetAllDS are rethrown as plain Exceptions carrying only the
                // message.
                ds = SYSPARA.GetAllDS();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
            // The name comes from the second column of the first row of the parameter table. An
            // empty table makes Rows[0] throw.
            name = ds.Tables[0].Rows[0][1].ToString();
            return name;
        }
    }
}
