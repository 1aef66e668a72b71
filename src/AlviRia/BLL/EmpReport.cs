/*
 * Builds a per-employee payment report table over a date range. ViewBanByEmp prepares the columns
 * through CreatTable, then handles each employee code in turn: it fetches that employee's figures
 * from ST_EMPPAYMENT, hands them to FillDs to append rows to the shared TermTable, and adds the
 * employee's result into a running total. FillDs resolves employee and department names through
 * the reused EMP/DEPT loader fields. At the end, TermTable is placed in Termds and returned.
 * GetEmpName and GetDeptCode are standalone lookups that use their own local objects.
 */
using System;
using System.Data;
using AlviRia.DataModel;
using System.Collections;

namespace AlviRia.BLL
{
	/// <summary>
	/// EmpReport 的摘要说明。
	/// </summary>
	public class EmpReport
	{
		public ArrayList ErrDpt;
		private AlviRia.DataModel.ST_TERMPAYMENT STTerm=new AlviRia.DataModel.ST_TERMPAYMENT();
		/// <summary>
		/// Collects every row FillDs writes across all employees of one ViewBanByEmp call; it is
		/// the table ViewBanByEmp puts into Termds.
		/// </summary>
		private DataTable TermTable=new DataTable("TermTable");
		private DataTable TempTable=new DataTable("TempTable");
		private DataTable DptPayTable=new DataTable();
		private DataTable ErrTable=new DataTable();
		public DataSet Termds=new DataSet();
		public DataSet Tempds=new DataSet();
		public DataSet Errds=new DataSet();
		/// <summary>
		/// These info/loader pairs are reused for every row: FillDs sets a code on the info object,
		/// calls Load, then reads the name and department code back from the same object, so they
		/// hold whatever the last lookup produced.
		/// </summary>
		private AlviRia.DataModel.BASE_DEPTInfo DEPTInfo=new AlviRia.DataModel.BASE_DEPTInfo();
		private AlviRia.DataModel.BASE_DEPT DEPT=new AlviRia.DataModel.BASE_DEPT();
		private AlviRia.DataModel.BASE_EMPInfo EMPInfo=new AlviRia.DataModel.BASE_EMPInfo();
		private AlviRia.DataModel.BASE_EMP EMP=new AlviRia.DataModel.BASE_EMP();

		public EmpReport()
		{}

        /// <summary>
        /// The numeric columns are declared in the same order as source columns 1 through 27, which
        /// FillDs copies by position. Adding a column name that already exists throws, so this may
        /// run only once per EmpReport instance.
        /// </summary>
        private void CreatTable()
        {
            TermTable.Columns.Add("EMPNAME", System.Type.GetType("System.String"));
            TermTable.Columns.Add("DPTNAME", System.Type.GetType("System.String"));

            TermTable.Columns.Add("SAVNO", System.Type.GetType("System.Int32"));
            TermTable.Columns.Add("SAVMN", System.Type.GetType("System.Decimal"));
            TermTable.Columns.Add("LODNO", System.Type.GetType("System.Int32"));
            TermTable.Columns.Add("LODMN", System.Type.GetType("System.Decimal"));
            TermTable.Columns.Add("NEWNO", System.Type.GetType("System.Int32"));
            TermTable.Columns.Add("NEWMN", System.Type.GetType("System.Decimal"));
            TermTable.Columns.Add("NEWFARE", System.Type.GetType("System.Decimal"));
            TermTable.Columns.Add("WRITEOFFNO", System.Type.GetType("System.Int32"));
            TermTable.Columns.Add("WRITEOFFMN", System.Type.GetType("System.Decimal"));
            TermTable.Columns.Add("WRITEOFFFARE", System.Type.GetType("System.Decimal"));
            TermTable.Columns.Add("LOSSNO", System.Type.GetType("System.Int32"));
            TermTable.Columns.Add("LOSSMN", System.Type.GetType("System.Decimal"));
            TermTable.Columns.Add("LOSSFARE", System.Type.GetType("System.Decimal"));
            TermTable.Columns.Add("UNLOSSNO", System.Type.GetType("System.Int32"));
            TermTable.Columns.Add("UNLOSSMN", System.Type.GetType("System.Decimal"));
            TermTable.Columns.Add("UNLOSSFARE", System.Type.GetType("System.Decimal"));
            TermTable.Columns.Add("RENEWNO", System.Type.GetType("System.Int32"));
            TermTable.Columns.Add("RENEWMN", System.Type.GetType("System.Decimal"));
            TermTable.Columns.Add("RENEWFARE", System.Type.GetType("System.Decimal"));
            TermTable.Columns.Add("CORRECTNO", System.Type.GetType("System.Int32"));
            TermTable.Columns.Add("CORRECTFARE", System.Type.GetType("System.Decimal"));

            TermTable.Columns.Add("RENTNO", System.Type.GetType("System.Int32"));
            TermTable.Columns.Add("RENTFAR", System.Type.GetType("System.Decimal"));

            TermTable.Columns.Add("BACKRENT", System.Type.GetType("System.Int32"));
            TermTable.Columns.Add("BACKRENTFAR", System.Type.GetType("System.Decimal"));

            TermTable.Columns.Add("BANKNO", System.Type.GetType("System.Int32"));
            TermTable.Columns.Add("BANKMN", System.Type.GetType("System.Decimal"));

            TermTable.Columns.Add("areaname", System.Type.GetType("System.String"));
        }

        /// <summary>
        /// Appends one TermTable row per row of the first table in ds, copying values by column
        /// index. If that table is empty, it adds a single all-zero row for EmpCode so every
        /// requested employee still appears in the report.
        /// </summary>
        private void FillDs(DataSet ds, string EmpCode)
        {
            string empid = EmpCode;
            if (ds.Tables[0].Rows.Count > 0)
            {

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow NewRow;
                    NewRow = TermTable.NewRow();
                    // The employee code comes from column 0 of the source row, not from EmpCode,
                    // and it drives both the employee and department lookups.
                    EMPInfo.EMPCODE = ds.Tables[0].Rows[i][0].ToString();
                    EMP.Load(EMPInfo);
                    // Column 28 is appended in parentheses, so a loaded name "A" with column 28
                    // "B" gives "A(B)".
                    NewRow["EMPNAME"] = EMPInfo.EMPNAME + "(" + ds.Tables[0].Rows[i][28].ToString() + ")";
                    DEPTInfo.DPTCODE = EMPInfo.DPTCODE;
                    DEPT.Load(DEPTInfo);
                    NewRow["DPTNAME"] = DEPTInfo.DPTNAME;

                    // Each value goes through ToString before parsing, so a DBNull (which becomes
                    // an empty string) or any non-numeric text throws FormatException and aborts
                    // the whole report.
                    NewRow["SAVNO"] = int.Parse(ds.Tables[0].Rows[i][1].ToString());
                    NewRow["SAVMN"] = decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
                    NewRow["LODNO"] = int.Parse(ds.Tables[0].Rows[i][3].ToString());
                    NewRow["LODMN"] = decimal.Parse(ds.Tables[0].Rows[i][4].ToString());
                    NewRow["NEWNO"] = int.Parse(ds.Tables[0].Rows[i][5].ToString());
                    NewRow["NEWMN"] = decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
                    NewRow["NEWFARE"] = decimal.Parse(ds.Tables[0].Rows[i][7].ToString());
                    NewRow["WRITEOFFNO"] = int.Parse(ds.Tables[0].Rows[i][8].ToString());
                    NewRow["WRITEOFFMN"] = decimal.Parse(ds.Tables[0].Rows[i][9].ToString());
                    NewRow["WRITEOFFFARE"] = decimal.Parse(ds.Tables[0].Rows[i][10].ToString());
                    NewRow["LOSSNO"] = int.Parse(ds.Tables[0].Rows[i][11].ToString());
                    NewRow["LOSSMN"] = decimal.Parse(ds.Tables[0].Rows[i][12].ToString());
                    NewRow["LOSSFARE"] = decimal.Parse(ds.Tables[0].Rows[i][13].ToString());
                    NewRow["UNLOSSNO"] = int.Parse(ds.Tables[0].Rows[i][14].ToString());
                    NewRow["UNLOSSMN"] = decimal.Parse(ds.Tables[0].Rows[i][15].ToString());
                    NewRow["UNLOSSFARE"] = decimal.Parse(ds.Tables[0].Rows[i][16].ToString());
                    NewRow["RENEWNO"] = int.Parse(ds.Tables[0].Rows[i][17].ToString());
                    NewRow["RENEWMN"] = decimal.Parse(ds.Tables[0].Rows[i][18].ToString());
                    NewRow["RENEWFARE"] = decimal.Parse(ds.Tables[0].Rows[i][19].ToString());
                    NewRow["CORRECTNO"] = int.Parse(ds.Tables[0].Rows[i][20].ToString());
                    NewRow["CORRECTFARE"] = decimal.Parse(ds.Tables[0].Rows[i][21].ToString());
                    NewRow["RENTNO"] = int.Parse(ds.Tables[0].Rows[i][22].ToString());
                    NewRow["RENTFAR"] = decimal.Parse(ds.Tables[0].Rows[i][23].ToString());
                    NewRow["BACKRENT"] = int.Parse(ds.Tables[0].Rows[i][24].ToString());
                    NewRow["BACKRENTFAR"] = decimal.Parse(ds.Tables[0].Rows[i][25].ToString());
                    NewRow["BANKNO"] = int.Parse(ds.Tables[0].Rows[i][26].ToString());
                    NewRow["BANKMN"] = decimal.Parse(ds.Tables[0].Rows[i][27].ToString());
                    TermTable.Rows.Add(NewRow);
                }
            }
            else
            {
                // With no source rows, the name is looked up from the passed EmpCode and is
                // written without the parenthesised suffix.
                DataRow NewRow;
                NewRow = TermTable.NewRow();
                EMPInfo.EMPCODE = empid;
                EMP.Load(EMPInfo);
                NewRow["EMPNAME"] = EMPInfo.EMPNAME;
                DEPTInfo.DPTCODE = EMPInfo.DPTCODE;
                DEPT.Load(DEPTInfo);
                NewRow["DPTNAME"] = DEPTInfo.DPTNAME;

                NewRow["SAVNO"] = 0;
                NewRow["SAVMN"] = 0;
                NewRow["LODNO"] = 0;
                NewRow["LODMN"] = 0;
                NewRow["NEWNO"] = 0;
                NewRow["NEWMN"] = 0;
                NewRow["NEWFARE"] = 0;
                NewRow["WRITEOFFNO"] = 0;
                NewRow["WRITEOFFMN"] = 0;
                NewRow["WRITEOFFFARE"] = 0;
                NewRow["LOSSNO"] = 0;
                NewRow["LOSSMN"] = 0;
                NewRow["LOSSFARE"] = 0;
                NewRow["UNLOSSNO"] = 0;
                NewRow["UNLOSSMN"] = 0;
                NewRow["UNLOSSFARE"] = 0;
                NewRow["RENEWNO"] = 0;
                NewRow["RENEWMN"] = 0;
                NewRow["RENEWFARE"] = 0;
                NewRow["CORRECTNO"] = 0;
                NewRow["CORRECTFARE"] = 0;
                NewRow["RENTNO"] = 0;
                NewRow["RENTFAR"] = 0;
                NewRow["BACKRENT"] = 0;
                NewRow["BACKRENTFAR"] = 0;
                NewRow["BANKNO"] = 0;
                NewRow["BANKMN"] = 0;
                TermTable.Rows.Add(NewRow);
            }
        }

        /// <summary>
        /// 按业务员价格统计
        /// </summary>
        public DataSet ViewBanByEmp(ArrayList EmpList, string SDate, string EDate, int StatSN, ref decimal outResult)
        {
            // CreatTable and the Termds.Tables.Add below both act on instance fields, so a second
            // call on the same EmpReport would add duplicate columns and a duplicate table; use a
            // new instance for each report.
            CreatTable();
            DataSet TermDs = new DataSet();
            decimal Result = 0;
            // outResult is reset here and then built up only from each employee's Result.
            outResult = 0;
            string EmpCode;

            AlviRia.DataModel.ST_EMPPAYMENT STEmp = new AlviRia.DataModel.ST_EMPPAYMENT();
            for (int i = 0; i < EmpList.Count; i++)
            {
                // A fresh DataSet for each employee keeps one employee's rows from carrying into
                // FillDs for the next.
                DataSet LocDs = new DataSet();
                EmpCode = EmpList[i].ToString();
                try
                {
                    STEmp.RPT_EMPPAYMENTBYEMPDS(EmpCode, SDate, EDate, StatSN, ref Result, ref LocDs);
                }
                catch (Exception er)
                {
                    // Rethrowing as a plain Exception keeps only the message; the original
                    // exception type and stack trace are lost to the caller.
                    throw new Exception(er.Message);
                }
                FillDs(LocDs, EmpCode);
                // Result is shared across iterations and refilled by each call, e.g. results 10.5
                // and 4 for two employees give outResult 14.5.
                outResult += Result;
            }
            // TermTable holds rows for all employees in EmpList order; with an empty EmpList it is
            // added with columns but no rows, and outResult stays 0.
            Termds.Tables.Add(TermTable);

            return Termds;
        }

		public string GetEmpName(string EmpCode)
		{
			// Uses local objects rather than the shared EMPInfo/EMP fields, so calling it does not
			// change the lookup state FillDs relies on.
			AlviRia.DataModel.BASE_EMPInfo emp=new AlviRia.DataModel.BASE_EMPInfo();
			AlviRia.DataModel.BASE_EMP Emp=new AlviRia.DataModel.BASE_EMP();
			emp.EMPCODE=EmpCode;
			Emp.Load(emp);
			return emp.EMPNAME;
		}

		public string GetDeptCode(string EmpCode)
		{
			AlviRia.DataModel.BASE_EMPInfo emp=new AlviRia.DataModel.BASE_EMPInfo();
			AlviRia.DataModel.BASE_EMP Emp=new AlviRia.DataModel.BASE_EMP();
			emp.EMPCODE=EmpCode;
			Emp.Load(emp);
			// The department is loaded from the employee's DPTCODE, and the code is read back from
			// the department object after Load.
			AlviRia.DataModel.BASE_DEPTInfo dept=new AlviRia.DataModel.BASE_DEPTInfo();
			AlviRia.DataModel.BASE_DEPT Dept=new AlviRia.DataModel.BASE_DEPT();
			dept.DPTCODE=emp.DPTCODE;
			Dept.Load(dept);	
			return dept.DPTCODE;
		}
	}
}
