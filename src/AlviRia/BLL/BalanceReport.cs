/*
 * Builds a settlement report as DataTables: a cash-income side, a merchant-payout side, and a
 * side-by-side merge of the two. IncomePayout calls BillIncome and then BillPayout, and zips their
 * rows into one table. Each side runs SDD.BILL_INCOME_PAYOUTDS with a numeric mode for the date
 * range. It then turns the result into labelled section, detail and total rows, with every amount
 * formatted as a string. Totals, column layouts and the department list live in instance fields
 * and are never reset as a whole, so each instance is meant to produce one report.
 */
using System;
using System.Data;
using System.Collections;

using AlviRia.DataModel;


namespace AlviRia.BLL
{
	/// <summary>
	/// 结算表类
	/// </summary>
	public class BalanceReport
	{
		private decimal ZSAVNO = 0;				//总充值交易笔数
		private decimal ZSAVMN = 0;				//总充值金额
		private decimal ZPOUNDAGENO = 0;		//总手续费交易笔数
		private decimal ZPOUNDATEMN = 0;		//总手续费金额
		private decimal ZNEWNO = 0;				//总制卡交易笔数
		private decimal ZNEWMN = 0;				//总制卡金额
		private decimal ZRENEWNO = 0;			//总换卡交易笔数
		private decimal ZRENEWMN = 0;			//总换卡金额
		private decimal ZBANKNO = 0;			//总银行圈存交易笔数
		private decimal ZBANKMN = 0;			//总银行圈存金额
		private string DeptCode = "";			//部门编码
        private decimal ZRECORDNO = 0;			//部门合计交易笔数
		private decimal ZRECORDMN = 0;			//部门合计交易金额
		private decimal ZCORRECTNO = 0;			//部门合计纠错笔数
		private decimal ZCORRECTMN = 0;			//部门合计纠错金额
		private decimal ZTRANSFERMN = 0;		//部门合计实际转帐金额
		/// <summary>
		/// Per-department running totals. BillPayout resets them before each top-level department
		/// and sums that department's rows from TempTable into them.
		/// </summary>
		private decimal sRECORDNO = 0;
		private decimal sRECORDMN = 0;
		private decimal sCORRECTNO = 0;
		private decimal sCORRECTMN = 0;
		private decimal sTRANSFERMN = 0;
		private decimal ZMNGMN = 0;				//总管理费金额
		private decimal sMNGMN = 0;				//部门管理费金额
		/// <summary>
		/// The report tables are fields whose columns are added by CreateTable or IncomePayout.
		/// Adding a column name that already exists makes DataTable throw, so each build method can
		/// run only once per instance.
		/// </summary>
		private DataTable IncomeTable = new DataTable("IncomeTable");		//现金债权
		private DataTable PayoutTable = new DataTable("PayoutTable");		//商户转帐
		private DataTable TempTable = new DataTable("TempTable");			//临时表
		private DataTable IncomePayoutTable = new DataTable("IncomePayoutTable");				//资金债权/商户转帐
		private DataTable Table = new DataTable();
		private DataTable Table1 = new DataTable();
		/// <summary>
		/// Filled by the mode-8 query in FillIncomeDS. Only row 0 is read.
		/// </summary>
		private DataSet dsSubsidy = new DataSet();
		private DataSet dsEXSubsidy = new DataSet();
        private ST_DEPTPAYMENT_DAY SDD = new ST_DEPTPAYMENT_DAY ();
		private BASE_EMPInfo EMPInfo = new BASE_EMPInfo();
		private BASE_EMP EMP = new BASE_EMP ();
		private BASE_DEPTInfo DEPTInfo = new BASE_DEPTInfo();
		private BASE_DEPT DEPT = new BASE_DEPT () ;
		/// <summary>
		/// Codes of the top-level departments BillPayout reports on. Entries are appended on each
		/// BillPayout call and never removed.
		/// </summary>
		private ArrayList DeptList = new ArrayList ();
		private GetTreeView tr = new GetTreeView();
		/// <summary>
		/// Filled by tr.TreeFill in BillPayout. DeptData looks up nodes here, so the tree must be
		/// filled before DeptData runs.
		/// </summary>
		private Microsoft.Web.UI.WebControls.TreeView DptTree = new Microsoft.Web.UI.WebControls.TreeView();	//部门结构树

		/// <summary>
		/// All state comes from the field initializers; the constructor adds nothing.
		/// </summary>
		public BalanceReport()
		{
        }

		/// <summary>
		/// 生成现金债权/商户转帐数据集
		/// </summary>
		/// <param name="SDate">起始日期</param>
		/// <param name="EDate">结束日期</param>
		/// <param name="decSavingAmount">充值合计金额</param>
		/// <param name="decPayOutAmount">商户转帐合计金额</param>
		/// <returns>现金债权/商户转帐数据集</returns>
		public DataTable IncomePayout (string SDate,string EDate,ref decimal decSavingAmount,ref decimal decPayOutAmount)
		{
			// The merged columns are added to the field table on each call. A second call on the
			// same instance would repeat them and throw.
			IncomePayoutTable.Columns.Add ("NAME1",Type.GetType("System.String"));
			IncomePayoutTable.Columns.Add ("RECORDNO1",Type.GetType("System.String"));
			IncomePayoutTable.Columns.Add ("RECORDMN1",Type.GetType("System.String"));
			IncomePayoutTable.Columns.Add ("NAME",Type.GetType("System.String"));
			IncomePayoutTable.Columns.Add ("RECORDNO",Type.GetType("System.String"));
			IncomePayoutTable.Columns.Add ("RECORDMN",Type.GetType("System.String"));
			IncomePayoutTable.Columns.Add ("CORRECTNO",Type.GetType("System.String"));
			IncomePayoutTable.Columns.Add ("CORRECTMN",Type.GetType("System.String"));
			IncomePayoutTable.Columns.Add ("MNGMN",Type.GetType("System.String"));
            IncomePayoutTable.Columns.Add("TRANSFERMN", Type.GetType("System.String"));

			// BillIncome runs first, so the decSavingAmount total is final before the payout side
			// starts. Both return field tables, so Table and Table1 hold references to IncomeTable
			// and PayoutTable.
			Table = BillIncome (SDate,EDate,ref decSavingAmount);
			Table1 = BillPayout (SDate,EDate,ref decPayOutAmount);

			DataRow row;
			// Rows are paired by index up to the shorter table. For example, 5 income rows and 8
			// payout rows give i = 5. Rows 0–4 are paired here, and the block below adds payout
			// rows 5–7 with empty income cells. The result always has as many rows as the longer
			// table.
			int i = Minixe (Table.Rows.Count,Table1.Rows.Count);
			for (int j=0;j<i;j++)
			{
				row = IncomePayoutTable.NewRow ();
				row["NAME1"]		= Table.Rows[j]["NAME1"].ToString ();
				row["RECORDNO1"]	= Table.Rows[j]["RECORDNO1"].ToString ();
				row["RECORDMN1"]	= Table.Rows[j]["RECORDMN1"].ToString ();
				row["NAME"]			= Table1.Rows[j]["NAME"].ToString ();
				row["RECORDNO"]		= Table1.Rows[j]["RECORDNO"].ToString ();
				row["RECORDMN"]		= Table1.Rows[j]["RECORDMN"].ToString ();
				row["CORRECTNO"]	= Table1.Rows[j]["CORRECTNO"].ToString ();
				row["CORRECTMN"]	= Table1.Rows[j]["CORRECTMN"].ToString ();
				row["MNGMN"]		= Table1.Rows[j]["MNGMN"].ToString ();
                row["TRANSFERMN"] = Table1.Rows[j]["TRANSFERMN"].ToString();
				IncomePayoutTable.Rows.Add (row);
			}

			// At most one of these two branches runs. When the counts are equal, neither runs and
			// only the paired rows remain.
			if (Table.Rows.Count < Table1.Rows.Count)
			{
				for (int j=i;j<Table1.Rows.Count;j++)
				{
					row = IncomePayoutTable.NewRow ();
					row["NAME1"]		= "";
					row["RECORDNO1"]	= "";
					row["RECORDMN1"]	= "";
					row["NAME"]			= Table1.Rows[j]["NAME"].ToString ();
					row["RECORDNO"]		= Table1.Rows[j]["RECORDNO"].ToString ();
					row["RECORDMN"]		= Table1.Rows[j]["RECORDMN"].ToString ();
					row["CORRECTNO"]	= Table1.Rows[j]["CORRECTNO"].ToString ();
					row["CORRECTMN"]	= Table1.Rows[j]["CORRECTMN"].ToString ();
					row["MNGMN"]		= Table1.Rows[j]["MNGMN"].ToString ();
                    row["TRANSFERMN"] = Table1.Rows[j]["TRANSFERMN"].ToString();
					IncomePayoutTable.Rows.Add (row);
				}
			}
			// Income rows beyond the payout count get empty strings in every payout column.
			if (Table.Rows.Count > Table1.Rows.Count)
			{
				for (int j=i;j<Table.Rows.Count;j++)
				{
					row = IncomePayoutTable.NewRow ();
					row["NAME1"]		= Table.Rows[j]["NAME1"].ToString ();
					row["RECORDNO1"]	= Table.Rows[j]["RECORDNO1"].ToString ();
					row["RECORDMN1"]	= Table.Rows[j]["RECORDMN1"].ToString ();
					row["NAME"]			= "";
					row["RECORDNO"]		= "";
					row["RECORDMN"]		= "";
					row["CORRECTNO"]	= "";
					row["CORRECTMN"]	= "";
					row["MNGMN"]		= "";
                    row["TRANSFERMN"] = "";
					IncomePayoutTable.Rows.Add (row);
				}
			}
			return IncomePayoutTable;
		}

		/// <summary>
		/// 求两个数中最小的数
		/// </summary>
		/// <param name="a">数据1</param>
		/// <param name="b">数据2</param>
		/// <returns>最小的数</returns>
		private int Minixe (int a,int b)
		{
			// Returns the smaller of the two values. On a tie it returns b, which is the same
			// value.
			if (a >= b)
			{
				return b;
			}
			else
			{
				return a;
			}
		}

		/// <summary>
		/// 生成现金债权数据集
		/// </summary>
		/// <param name="SDate">起始日期</param>
		/// <param name="EDate">结束日期</param>
		/// <param name="decSavingAmount">充值合计</param>
		/// <returns>现金债权数据集</returns>
		public DataTable BillIncome (string SDate,string EDate,ref decimal decSavingAmount)
		{
			// Mode 0 is queried with an empty department code. Its total output is not used;
			// FillIncomeDS computes the totals itself.
			CreateTable (0);
			decimal decRecordMN = 0;
			DataSet ds = new DataSet ();

			try
			{
                SDD.BILL_INCOME_PAYOUTDS("", SDate, EDate, 0, out decRecordMN, out ds);
			}
			catch (Exception ex)
			{
				// Rethrows as a plain Exception that carries only the message, so callers lose the
				// original exception type and stack.
				throw (new Exception (ex.Message));
			}
			// FillIncomeDS runs further queries of its own (modes 8 and 9) and sets
			// decSavingAmount from zero.
			FillIncomeDS(ds,SDate,EDate,ref decSavingAmount);
			return IncomeTable;
		}

		/// <summary>
		/// 生成商户转帐数据集
		/// </summary>
		/// <param name="SDate">起始日期</param>
		/// <param name="EDate">结束日期</param>
		/// <param name="decPayOutAmount">商户转帐合计</param>
		/// <returns>商户转帐数据集</returns>
		public DataTable BillPayout (string SDate,string EDate,ref decimal decPayOutAmount)
		{
			CreateTable (1);
			// The department tree must exist before DeptData runs, because DeptData finds nodes
			// with FindInTreeView on DptTree.
			tr.TreeFill(DptTree);
			decimal decRecordMN = 0;
			DataSet ds = new DataSet ();

			// The department grand totals and per-department totals listed here restart at zero.
			// The total rows written below then reflect only this call's departments.
			ZRECORDNO	= 0;
			ZRECORDMN	= 0;
			ZCORRECTNO	= 0;
			ZCORRECTMN	= 0;
            ZTRANSFERMN = 0;
			sRECORDNO	= 0;
			sRECORDMN	= 0;
			sCORRECTNO	= 0;
			sCORRECTMN	= 0;
			sMNGMN		= 0;
            sTRANSFERMN = 0;

            // PayoutTable row 0 is a caption row of column headings. The InsertAt index at the end
            // counts it.
            DataRow row = PayoutTable.NewRow();
            row["NAME"] = "项目";
            row["RECORDNO"] = "交易次数";
            row["RECORDMN"] = "交易金额";
            row["CORRECTNO"] = "纠错次数";
            row["CORRECTMN"] = "纠错金额";
            row["MNGMN"] = "管理费";
            row["TRANSFERMN"] = "实际转帐金额";
            PayoutTable.Rows.Add(row);
			try
			{
				SDD.BILL_INCOME_PAYOUTDS ("",SDate,EDate,2,out decRecordMN,out ds);
				
			}
			catch (Exception ex)
			{
				throw (new Exception (ex.Message));
			}

            // The cash-withdrawal line defaults to 0 and 0.00 and keeps those values when the
            // mode-2 query's first cell is empty.
            row = PayoutTable.NewRow();
            row["NAME"] = "一、现金取款";
            row["RECORDNO"] = "0";
            row["RECORDMN"] = "0.00";

			decPayOutAmount = 0;

			// Reads only row 0 of the mode-2 result, so that table must have at least one row. Its
			// first cell is the count and its second the amount.
			if (ds.Tables[0].Rows[0][0].ToString() != "")
			{
                row["RECORDNO"] = ds.Tables[0].Rows[0][0].ToString();
                row["RECORDMN"] = String.Format("{0:F2}", decimal.Parse(ds.Tables[0].Rows[0][1].ToString()));
				// decPayOutAmount was just set to zero. It now holds the cash-withdrawal amount,
				// and the merchant transfer total is added at the end.
				decPayOutAmount = decPayOutAmount + decimal.Parse(ds.Tables[0].Rows[0][1].ToString());
			}
            PayoutTable.Rows.Add(row);

			DataSet dsEmp = new DataSet ();

			try
			{
				SDD.BILL_INCOME_PAYOUTDS("",SDate,EDate,11,out decRecordMN,out dsEmp);
			}
			catch (Exception ex)
			{
				throw (new Exception (ex.Message));
			}

			// One detail row per employee from the mode-11 query, numbered from 1 and placed right
			// after the withdrawal line.
			if (dsEmp.Tables[0].Rows.Count > 0)
			{
				for (int i=0;i < dsEmp.Tables[0].Rows.Count;i++)
				{
					row = PayoutTable.NewRow ();
                    row["NAME"] = " " + (i + 1).ToString() + "." + dsEmp.Tables[0].Rows[i]["EMPNAME"].ToString();
					row["RECORDNO"]	= dsEmp.Tables[0].Rows[i]["LODNO"].ToString();
                    row["RECORDMN"] = string.Format("{0:F2}", decimal.Parse(dsEmp.Tables[0].Rows[i]["LODMN"].ToString()));
					PayoutTable.Rows.Add (row);
				}
			}

			DataSet Dptds = new DataSet ();
			Dptds = DEPT.GetAllDS ();
			for (int i=0 ; i<Dptds.Tables[0].Rows.Count ; i++)
			{
                // Only departments whose ACCPTY is "A" become report lines. Their sub-departments
                // are reached through DptTree in DeptData, not through this filter.
                if (Dptds.Tables[0].Rows[i]["ACCPTY"].ToString() == "A")
                {
				    DeptList.Add(Dptds.Tables[0].Rows[i]["DPTCODE"].ToString());
                }
			}

            for (int i = 0; i < DeptList.Count; i++)
            {
                sRECORDNO = 0;
                sRECORDMN = 0;
                sCORRECTNO = 0;
                sCORRECTMN = 0;
                sMNGMN = 0;
                sTRANSFERMN = 0;

                DeptCode = DeptList[i].ToString();
                // DeptData appends rows for this department and every descendant into TempTable,
                // and the loop below sums them.
                DeptData(DeptCode, SDate, EDate);

                row = PayoutTable.NewRow();
                for (int k = 0; k < TempTable.Rows.Count; k++)
                {
                    sRECORDNO = sRECORDNO + decimal.Parse(TempTable.Rows[k]["RECORDNO"].ToString());
                    sRECORDMN = sRECORDMN + decimal.Parse(TempTable.Rows[k]["RECORDMN"].ToString());
                    sCORRECTNO = sCORRECTNO + decimal.Parse(TempTable.Rows[k]["CORRECTNO"].ToString());
                    sCORRECTMN = sCORRECTMN + decimal.Parse(TempTable.Rows[k]["CORRECTMN"].ToString());
                    sMNGMN = sMNGMN + decimal.Parse(TempTable.Rows[k]["MNGMN"].ToString());
                }

                // Clears the rows so the next department's sum starts from an empty TempTable. The
                // columns remain.
                TempTable.Rows.Clear();
                // Transfer is amount minus corrections; the management fee is not subtracted. For
                // example, 1000.00 minus 50.00 gives 950.00.
                sTRANSFERMN = sRECORDMN - sCORRECTMN;
                ZRECORDNO = ZRECORDNO + sRECORDNO;
                ZRECORDMN = ZRECORDMN + sRECORDMN;
                ZCORRECTNO = ZCORRECTNO + sCORRECTNO;
                ZCORRECTMN = ZCORRECTMN + sCORRECTMN;
                ZMNGMN = ZMNGMN + sMNGMN;
                ZTRANSFERMN = ZTRANSFERMN + sTRANSFERMN;
                // Loading DEPTInfo by code supplies the department name for the row label.
                row["DPTCODE"] = DeptCode;
                DEPTInfo.DPTCODE = DeptCode;
                DEPT.Load(DEPTInfo);
                row["NAME"] = " " + (i + 1).ToString() + "." + DEPTInfo.DPTNAME;
                // The decimal count goes into a string column, where DataTable stores its string
                // form.
                row["RECORDNO"] = sRECORDNO;
                row["RECORDMN"] = String.Format("{0:F2}", sRECORDMN);
                row["CORRECTNO"] = sCORRECTNO;
                row["CORRECTMN"] = String.Format("{0:F2}", sCORRECTMN);
                row["MNGMN"] = String.Format("{0:F2}", sMNGMN);
                row["TRANSFERMN"] = String.Format("{0:F2}", sTRANSFERMN);
                PayoutTable.Rows.Add(row);
            }
			//求总计信息到相应表
			row = PayoutTable.NewRow ();
			row["NAME"]			= "二、商户转帐";
			row["RECORDNO"]		= ZRECORDNO;
			row["RECORDMN"]		= String.Format ("{0:F2}",ZRECORDMN);
			row["CORRECTNO"]	= ZCORRECTNO;
			row["CORRECTMN"]	= String.Format ("{0:F2}",ZCORRECTMN);
			row["MNGMN"]		= String.Format ("{0:F2}",ZMNGMN);
			row["TRANSFERMN"]	= String.Format ("{0:F2}",ZTRANSFERMN);
			// The final payout total is the cash-withdrawal amount plus the sum of all department
			// transfers.
			decPayOutAmount = decPayOutAmount + ZTRANSFERMN;
            // The index places the total after the caption row, the withdrawal line and the
            // employee rows. For example, with 3 employee rows it goes in at index 5, just before
            // the first department row.
            PayoutTable.Rows.InsertAt(row, dsEmp.Tables[0].Rows.Count + 2);

			return PayoutTable;
		}

		/// <summary>
		/// 根据部门编码递归生成部门数据
		/// </summary>
		/// <param name="DeptCode">部门编码</param>
		/// <param name="SDate">起始日期</param>
		/// <param name="EDate">结束日期</param>
		public void DeptData (string DeptCode,string SDate,string EDate)
		{
			// Collects rows for one department and then recurses into its child nodes. The effect
			// is a depth-first walk of the department's subtree, with every visited node adding
			// rows to TempTable.
			decimal decRecordMN = 0;
			DataSet ds = new DataSet ();
			
			Microsoft.Web.UI.WebControls.TreeNode tn = new Microsoft.Web.UI.WebControls.TreeNode ();
			// The new node created above is replaced by the lookup result. Children come from the
			// DptTree structure, not from the database.
			tn = tr.FindInTreeView(DeptCode,DptTree);
			if (tn.Nodes.Count == 0)
			{
				try
				{
					SDD.BILL_INCOME_PAYOUTDS(DeptCode,SDate,EDate,1,out decRecordMN,out ds);
				}
				catch (Exception ex)
				{
					throw (new Exception (ex.Message));
				}
				// A leaf node makes only the mode-1 query for its own code.
				FillPayoutDS (ds);
			}
			else
			{
				try
				{
					SDD.BILL_INCOME_PAYOUTDS(DeptCode,SDate,EDate,1,out decRecordMN,out ds);
				}
				catch (Exception ex)
				{
					throw (new Exception (ex.Message));
				}
				FillPayoutDS (ds);
				// A parent node adds its own rows first and then each child's subtree. The
				// caller's sum therefore covers the whole branch.
				foreach (Microsoft.Web.UI.WebControls.TreeNode tna in tn.Nodes)
				{
					DeptData (tna.ID.ToString(),SDate,EDate);
				}
			}
		}

		/// <summary>
		/// 根据数据类型生成数据表框架
		/// </summary>
		/// <param name="BillType">数据类型</param>
		/// <remarks>
		/// 0——债务数据表\n
		/// 1——转账数据表
		/// </remarks>
		private void CreateTable (int BillType)
		{
			// Any value other than 0 builds the payout layout. TempTable and PayoutTable get
			// identical columns, so rows can be summed from one and written to the other.
			if (BillType == 0)
			{
				IncomeTable.Columns.Add ("EMPCODE",Type.GetType("System.String"));
				IncomeTable.Columns.Add ("NAME1",Type.GetType("System.String"));
				IncomeTable.Columns.Add ("RECORDNO1",Type.GetType("System.String"));
				IncomeTable.Columns.Add ("RECORDMN1",Type.GetType("System.String"));
			}
			else
			{
				TempTable.Columns.Add ("DPTCODE",Type.GetType("System.String"));
				TempTable.Columns.Add ("NAME",Type.GetType("System.String"));
				TempTable.Columns.Add ("RECORDNO",Type.GetType("System.String"));
				TempTable.Columns.Add ("RECORDMN",Type.GetType("System.String"));
				TempTable.Columns.Add ("CORRECTNO",Type.GetType("System.String"));
				TempTable.Columns.Add ("CORRECTMN",Type.GetType("System.String"));
				TempTable.Columns.Add ("MNGMN",Type.GetType("System.String"));
				TempTable.Columns.Add ("TRANSFERMN",Type.GetType("System.String"));

				PayoutTable.Columns.Add ("DPTCODE",Type.GetType("System.String"));
				PayoutTable.Columns.Add ("NAME",Type.GetType("System.String"));
				PayoutTable.Columns.Add ("RECORDNO",Type.GetType("System.String"));
				PayoutTable.Columns.Add ("RECORDMN",Type.GetType("System.String"));
				PayoutTable.Columns.Add ("CORRECTNO",Type.GetType("System.String"));
				PayoutTable.Columns.Add ("CORRECTMN",Type.GetType("System.String"));
				PayoutTable.Columns.Add ("MNGMN",Type.GetType("System.String"));
				PayoutTable.Columns.Add ("TRANSFERMN",Type.GetType("System.String"));
			}
		}

		/// <summary>
		/// 把部门转帐数据到表
		/// </summary>
		/// <param name="ds">部门转帐数据集</param>
		private void FillPayoutDS (DataSet ds)
		{
			// Copies mode-1 result rows into TempTable. The first five columns are read by
			// position and MNGMN by name. NAME and TRANSFERMN are left unset because BillPayout
			// computes the transfer itself.
			DataRow	row;

			for (int i=0 ; i < ds.Tables[0].Rows.Count ; i++)
			{
				row = TempTable.NewRow ();
				row["DPTCODE"]	= ds.Tables[0].Rows[i][0].ToString ();
				row["RECORDNO"]	= ds.Tables[0].Rows[i][1].ToString ();
				row["RECORDMN"]	= ds.Tables[0].Rows[i][2].ToString ();
				row["CORRECTNO"] = ds.Tables[0].Rows[i][3].ToString ();
				row["CORRECTMN"] = ds.Tables[0].Rows[i][4].ToString ();
				row["MNGMN"]	= ds.Tables[0].Rows[i]["MNGMN"].ToString ();
				TempTable.Rows.Add (row);
			}
		}

		/// <summary>
		/// 把现金债权数据集导入现金债权表
		/// </summary>
		/// <param name="ds">现金债权数据集</param>
		/// <param name="SDate">起始日期</param>
		/// <param name="EDate">结束日期</param>
		/// <param name="decSavingAmount">充值金额合计</param>
		private void FillIncomeDS (DataSet ds,string SDate,string EDate,ref decimal decSavingAmount)
		{
			// The caption row leaves EMPCODE unset. Only employee detail rows carry an employee
			// code.
			DataRow row = IncomeTable.NewRow ();
			row["NAME1"] = "项目";
			row["RECORDNO1"] = "交易次数";
			row["RECORDMN1"] = "交易金额";
			IncomeTable.Rows.Add (row);

			// These grand totals are fields that are added to but never reset here. A second call
			// on the same instance would add onto the earlier sums.
			for (int i=0;i < ds.Tables[0].Rows.Count;i++)
			{
				ZSAVNO = ZSAVNO + decimal.Parse (ds.Tables[0].Rows[i][2].ToString ());
				ZSAVMN = ZSAVMN + decimal.Parse (ds.Tables[0].Rows[i][3].ToString ());
				// The count total adds positions 6, 9, 12, 15, 18, 21 and 25. The amount total
				// uses a different set of positions, 7, 11, 14, 17, 19, 24 and 26, and the two
				// sets are not parallel.
				ZPOUNDAGENO = ZPOUNDAGENO + decimal.Parse (ds.Tables[0].Rows[i][6].ToString ()) +
					decimal.Parse (ds.Tables[0].Rows[i][9].ToString ()) +
					decimal.Parse (ds.Tables[0].Rows[i][12].ToString ()) +
					decimal.Parse (ds.Tables[0].Rows[i][15].ToString ()) +
					decimal.Parse (ds.Tables[0].Rows[i][18].ToString ()) +
					decimal.Parse (ds.Tables[0].Rows[i][21].ToString ()) +
					decimal.Parse (ds.Tables[0].Rows[i][25].ToString ());
				ZPOUNDATEMN = ZPOUNDATEMN + decimal.Parse (ds.Tables[0].Rows[i][7].ToString ()) + 
					decimal.Parse (ds.Tables[0].Rows[i][11].ToString ()) + 
					decimal.Parse (ds.Tables[0].Rows[i][14].ToString ()) + 
					decimal.Parse (ds.Tables[0].Rows[i][17].ToString ()) + 
					decimal.Parse (ds.Tables[0].Rows[i][19].ToString ()) + 
					decimal.Parse (ds.Tables[0].Rows[i][24].ToString ()) + 
					decimal.Parse (ds.Tables[0].Rows[i][26].ToString ());
				// Positions 6 and 18 feed both the total above and these separate totals.
				ZNEWNO = ZNEWNO + decimal.Parse (ds.Tables[0].Rows[i][6].ToString ());
				ZNEWMN = ZNEWMN + decimal.Parse (ds.Tables[0].Rows[i][8].ToString ());
				ZRENEWNO = ZRENEWNO + decimal.Parse (ds.Tables[0].Rows[i][18].ToString ());
				ZRENEWMN = ZRENEWMN + decimal.Parse (ds.Tables[0].Rows[i][20].ToString ());
				ZBANKNO = ZBANKNO + decimal.Parse (ds.Tables[0].Rows[i][27].ToString ());
				ZBANKMN = ZBANKMN + decimal.Parse (ds.Tables[0].Rows[i][28].ToString ());
            }
			// decSavingAmount is rebuilt from zero as cash plus subsidy plus the bank amount when
			// that is positive. For example, 1200.00 + 300.00 gives 1500.00 when there is no bank
			// line.
			decSavingAmount = 0;
			int j = 0;
			row = IncomeTable.NewRow ();
			// j numbers the sections in Chinese through ConvertNumberToChinese. Cash is always 一
			// and subsidy 二, and the bank section becomes 三 only when it is written.
			j = j + 1;
			row["NAME1"]		= ConvertNumberToChinese (j) + "、现金充值";
			row["RECORDNO1"]	= ZSAVNO.ToString ();
			decSavingAmount = decSavingAmount + ZSAVMN;
			row["RECORDMN1"]	= String.Format ("{0:F2}",ZSAVMN);
			IncomeTable.Rows.Add (row);

			//现金充值详细打印入库代码段
			int k = 0;
			for (int i=0;i < ds.Tables[0].Rows.Count;i++)
			{
				// Employees with a zero recharge count get no detail row, and k numbers only the
				// rows that are written. The count is parsed as int here but as decimal above.
				if (int.Parse (ds.Tables[0].Rows[i][2].ToString ()) > 0)
				{
					k = k + 1;
					row = IncomeTable.NewRow ();
					row["EMPCODE"] = ds.Tables[0].Rows[i]["EMPCODE"].ToString (); 
					EMPInfo.EMPCODE = ds.Tables[0].Rows[i]["EMPCODE"].ToString ();
					EMP.Load(EMPInfo);
					row["NAME1"]		= "   " + k.ToString () + "." + EMPInfo.EMPNAME;
					row["RECORDNO1"]	= ds.Tables[0].Rows[i][2].ToString ();
					row["RECORDMN1"]	= String.Format ("{0:F2}",decimal.Parse (ds.Tables[0].Rows[i][3].ToString ()));
					IncomeTable.Rows.Add (row);
				}
			}

            //补助存款发放打印
            decimal a = 0;
            try
            {
                SDD.BILL_INCOME_PAYOUTDS("", SDate, EDate, 8, out a, out dsSubsidy);
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }

            row = IncomeTable.NewRow();
            j = j + 1;
            row["NAME1"] = ConvertNumberToChinese(j) + "、补助存款";
            // Only the first row of the mode-8 result is used, so that table must have at least
            // one row.
            row["RECORDNO1"] = dsSubsidy.Tables[0].Rows[0]["subsidyno"].ToString();
            decSavingAmount = decSavingAmount + decimal.Parse(dsSubsidy.Tables[0].Rows[0]["subsidymn"].ToString());
            // The stored value is formatted directly rather than parsed. The F2 format applies
            // only if the column holds a numeric type.
            row["RECORDMN1"] = String.Format("{0:F2}", dsSubsidy.Tables[0].Rows[0]["subsidymn"]);
            IncomeTable.Rows.Add(row);

            //银行圈存详细打印
            decimal decPaymentMN = 0;
            DataSet ds1 = new DataSet();
            try
            {
                SDD.BILL_INCOME_PAYOUTDS("", SDate, EDate, 9, out decPaymentMN, out ds1);
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }

            decimal bankNo = 0;
            decimal bankMn = 0;
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                bankNo = bankNo + decimal.Parse(ds1.Tables[0].Rows[i][1].ToString());
                bankMn = bankMn + decimal.Parse(ds1.Tables[0].Rows[i][2].ToString());
            }

            // The summed amount over all rows decides whether the bank section appears at all.
            // When it is zero or less, neither the line nor its details are written.
            if (bankMn > 0)
            {
                row = IncomeTable.NewRow();
                j = j + 1;
                row["NAME1"] = ConvertNumberToChinese(j) + "、银行圈存";
                row["RECORDNO1"] = bankNo.ToString();
                decSavingAmount = decSavingAmount + bankMn;
                // Unlike the other lines, this amount is not formatted to two decimals.
                row["RECORDMN1"] = bankMn.ToString();
                IncomeTable.Rows.Add(row);

                k = 0;
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    // Detail rows are filtered by each employee's count, while the whole section
                    // is gated by the amount sum above.
                    if (decimal.Parse(ds1.Tables[0].Rows[i][1].ToString()) > 0)
                    {
                        k = k + 1;
                        row = IncomeTable.NewRow();
                        row["EMPCODE"] = ds1.Tables[0].Rows[i][0].ToString();
                        EMPInfo.EMPCODE = ds1.Tables[0].Rows[i][0].ToString();
                        EMP.Load(EMPInfo);
                        row["NAME1"] = "   " + k.ToString() + "." + EMPInfo.EMPNAME;
                        row["RECORDNO1"] = ds1.Tables[0].Rows[i][1].ToString();
                        // The raw amount text is copied without the two-decimal formatting used
                        // for cash details.
                        row["RECORDMN1"] = ds1.Tables[0].Rows[i][2].ToString();
                        IncomeTable.Rows.Add(row);
                    }
                }
            }
		}

		/// <summary>
		/// 转换本次交易数为大写汉字
		/// </summary>
		/// <param name="intNumber">交易次数</param>
		/// <returns>交易次数字符串</returns>
		public string ConvertNumberToChinese (int intNumber)
		{
			// Maps each digit to a Chinese numeral in turn, without place values. For example, 12
			// becomes 一二 rather than 十二, and 10 becomes 一○.
			string strNumber = intNumber.ToString ();
			strNumber = strNumber.Replace ("1","一");
			strNumber = strNumber.Replace ("2","二");
			strNumber = strNumber.Replace ("3","三");
			strNumber = strNumber.Replace ("4","四");
			strNumber = strNumber.Replace ("5","五");
			strNumber = strNumber.Replace ("6","六");
			strNumber = strNumber.Replace ("7","七");
			strNumber = strNumber.Replace ("8","八");
			strNumber = strNumber.Replace ("9","九");
			strNumber = strNumber.Replace ("0","○");
			return strNumber;
		}
	}
}
