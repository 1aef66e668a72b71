/*
 * Builds the income and payout statistics for a service point over a date range, as DataTables of
 * titled section rows, area subtotal rows and numbered employee or department rows. BillIncome
 * runs one query, then FillIncomeDS turns it into sections one to four and runs three more queries
 * for sections five to seven. BillPayout adds cash-withdrawal rows, then has DeptDataService walk
 * each department's subtree into TempTable through FillPayoutDS, and regroups the result by area.
 * IncomePayout places both results side by side. Every table, total, DeptList and DptTree is an
 * instance field that is added to but never reset, so each instance serves one report.
 */
using System;
using System.Data;
using Microsoft.Web.UI.WebControls;
using AlviRia.BLL;
using AlviRia.Common ;
using System.Collections;
namespace AlviRia.BLL
{
	/// <summary>
	/// 账务统计
	/// </summary>
	public class BillManage 
	{
		#region 交易项
		/// <summary>
		/// 现金充值
		/// </summary>
		private decimal ZSAVNO	= new decimal(0);
		/// <summary>
		/// 现金充值
		/// </summary>
		private decimal ZSAVMN	= new decimal(0);
		/// <summary>
		/// 校园卡手续费
		/// </summary>
		private decimal ZPOUNDAGENO = new decimal(0);
		/// <summary>
		/// 校园卡手续费
		/// </summary>
		private decimal ZPOUNDATEMN = new decimal(0);
		/// <summary>
		/// 新卡成本
		/// </summary>
		private decimal ZNEWNO	= new decimal(0);
		/// <summary>
		/// 新卡成本
		/// </summary>
		private decimal ZNEWMN	= new decimal(0);
		/// <summary>
		/// 补卡成本
		/// </summary>
		private decimal ZRENEWNO	= new decimal(0);
		/// <summary>
		/// 补卡成本
		/// </summary>
		private decimal ZRENEWMN	= new decimal(0);
		/// <summary>
		/// 银行圈存
		/// </summary>
		private decimal ZBANKNO		= new decimal(0);
		/// <summary>
		/// 银行圈存
		/// </summary>
		private decimal ZBANKMN		= new decimal(0);
		/// <summary>
		/// 银行圈存
		/// </summary>
		private decimal BANKNO		= new decimal(0);
		/// <summary>
		/// 银行圈存
		/// </summary>
		private decimal BANKMN		= new decimal(0);
		/// <summary>
		/// 零散补助
		/// </summary>
		private decimal LSBZNO		= new decimal(0);
		/// <summary>
		/// 零散补助
		/// </summary>
		private decimal LSBZMN		= new decimal(0);
		/// <summary>
		/// 前期补助
		/// </summary>
		private decimal QIBZNO		= new decimal(0);
		/// <summary>
		/// 前期补助
		/// </summary>
		private decimal QIBZMN		= new decimal(0);		
	
		#endregion
		/// <summary>
		/// Department whose subtree BillPayout is summing right now; it names the rows built from
		/// TempTable.
		/// </summary>
		private string DeptCode;
		#region 小计
		/// <summary>
		/// 交易记录数
		/// </summary>
		private	decimal ZRECORDNO = new decimal(0);
		/// <summary>
		/// 交易金额
		/// </summary>
		private	decimal ZRECORDMN = new decimal(0);
		/// <summary>
		/// 纠错记录数
		/// </summary>
		private	decimal ZCORRECTNO = new decimal(0);
		/// <summary>
		/// 纠错金额
		/// </summary>
		private	decimal ZCORRECTMN = new decimal(0);
		/// <summary>
		/// 实际转账金额
		/// </summary>
		private	decimal ZTRANSFERMN = new decimal(0);

		#endregion

		#region 总计
		/// <summary>
		/// 交易记录数
		/// </summary>
		private decimal sRECORDNO	= new decimal(0);
		/// <summary>
		/// 交易金额
		/// </summary>
		private decimal sRECORDMN	= new decimal(0);
		/// <summary>
		/// 纠错记录数
		/// </summary>
		private decimal sCORRECTNO	= new decimal(0);
		/// <summary>
		/// 纠错金额
		/// </summary>
		private decimal sCORRECTMN	= new decimal(0);
		/// <summary>
		/// 实际转账金额
		/// </summary>
		private decimal sTRANSFERMN = new decimal(0);
		#endregion
		/// <summary>
		/// Income report; CreateTable(0) gives it columns and FillIncomeDS fills it. A second
		/// CreateTable(0) on the same instance would add the same column names again, which
		/// DataTable rejects with an exception.
		/// </summary>
		System.Data.DataTable IncomeTable = new System.Data.DataTable("IncomeTable");
		/// <summary>
		/// Payout rows in build order: header, cash total, cash rows per area, then one row per
		/// department and area. BillPayout regroups these into a fresh table before returning.
		/// </summary>
		System.Data.DataTable PayoutTable = new System.Data.DataTable("PayoutTable");
		/// <summary>
		/// Scratch table that FillPayoutDS appends to while DeptDataService walks one department
		/// subtree; BillPayout clears it after each department.
		/// </summary>
		System.Data.DataTable TempTable = new System.Data.DataTable("TempTable");
		/// <summary>
		/// Merged income and payout table that IncomePayout returns; its columns are added on each
		/// IncomePayout call.
		/// </summary>
		System.Data.DataTable IncomePayoutTable = new System.Data.DataTable("IncomePayoutTable");
		/// <summary>
		/// Hold the results of BillIncome and BillPayout inside IncomePayout.
		/// </summary>
		System.Data.DataTable Table = new DataTable();
		System.Data.DataTable Table1 = new DataTable();
		/// <summary>
		/// Query object; every BILL_INCOME_PAYOUTDSBYSERVERCE and BILL_INCOME_PAYOUTDS call in this
		/// class goes through this single instance.
		/// </summary>
		AlviRia.DataModel.ST_DEPTPAYMENT_DAY SDD = new AlviRia.DataModel.ST_DEPTPAYMENT_DAY();
		/// <summary>
		/// One info object reused for every employee lookup: EMPCODE is set, EMP.Load runs, then
		/// EMPNAME is read, so each name must be read before the next load.
		/// </summary>
		AlviRia.DataModel.BASE_EMPInfo EMPInfo = new AlviRia.DataModel.BASE_EMPInfo();
		AlviRia.DataModel.BASE_EMP EMP = new AlviRia.DataModel.BASE_EMP();
		/// <summary>
		/// Same load pattern for departments: DPTCODE is set, DEPT.Load runs, then DPTNAME is read;
		/// DEPT also supplies the full department list.
		/// </summary>
		AlviRia.DataModel.BASE_DEPTInfo DEPTInfo = new AlviRia.DataModel.BASE_DEPTInfo();
		AlviRia.DataModel.BASE_DEPT DEPT = new AlviRia.DataModel.BASE_DEPT();
		/// <summary>
		/// Codes of departments whose ACCPTY is "A", collected by BillPayout; never cleared, so a
		/// second BillPayout call would add them again.
		/// </summary>
		System.Collections.ArrayList DeptList = new System.Collections.ArrayList();
		/// <summary>
		/// tr fills DptTree and finds nodes in it; DeptDataService and DeptData both depend on the
		/// tree that BillPayout fills.
		/// </summary>
		GetTreeView tr = new GetTreeView();
		Microsoft.Web.UI.WebControls.TreeView DptTree = new Microsoft.Web.UI.WebControls.TreeView(); 
		/// <summary>
		/// Does nothing; field initializers create all state, so a new instance starts with empty
		/// column-less tables and zero totals.
		/// </summary>
		public BillManage()
		{
		}
		/// <summary>
		/// 取区域的名称
		/// </summary>
		/// <param name="strService">区域ID</param>
		/// <param name="decService">指定的区域ID</param>
		/// <returns></returns>
		private string GetAreaName(string strService,decimal decService)
		{
			// "-1" marks rows that belong to no area, so they get an empty name instead of an area
			// lookup.
			if (strService.Equals("-1")) return "";
			AlviRia.DataModel.BASE_AREAInfo iBASE_AREAInfo = new AlviRia.DataModel.BASE_AREAInfo(); 
			// The id comes in as text; Convert.ToDecimal throws on non-numeric text before any
			// load runs.
			iBASE_AREAInfo.AREAID = System.Convert.ToDecimal(strService); 
			AlviRia.DataModel.BASE_AREA ServiceBase = new AlviRia.DataModel.BASE_AREA(); 
			// Load gets the info object with only AREAID set, and AREANAME is read from that same
			// object afterward.
			ServiceBase.Load(iBASE_AREAInfo);  
            // Both branches give the same text, so decService has no effect; area 5 named North
            // yields "(North)".
            if (iBASE_AREAInfo.AREAID == decService)
                return "(" + iBASE_AREAInfo.AREANAME + ")";
            else
                return "(" + iBASE_AREAInfo.AREANAME + ")";
		}
		/// <summary>
		/// 收支交易
		/// </summary>
		/// <param name="decService">服务点ID</param>
		/// <param name="SDate">开始日期</param>
		/// <param name="EDate">结束日期</param>
		/// <returns></returns>
		public DataTable IncomePayout(decimal decService,string SDate,string EDate)
		{
			// The first three columns hold the income side (the "1" suffix matches IncomeTable);
			// the other six match PayoutTable's report columns.
			IncomePayoutTable.Columns.Add("NAME1",System.Type.GetType("System.String")); 
		    IncomePayoutTable.Columns.Add("RECORDNO1",System.Type.GetType("System.String")); 
		    IncomePayoutTable.Columns.Add("RECORDMN1",System.Type.GetType("System.String"));
			IncomePayoutTable.Columns.Add("NAME",System.Type.GetType("System.String")); 
		    IncomePayoutTable.Columns.Add("RECORDNO",System.Type.GetType("System.String")); 
		    IncomePayoutTable.Columns.Add("RECORDMN",System.Type.GetType("System.String")); 
		    IncomePayoutTable.Columns.Add("CORRECTNO",System.Type.GetType("System.String")); 
		    IncomePayoutTable.Columns.Add("CORRECTMN",System.Type.GetType("System.String")); 
		    IncomePayoutTable.Columns.Add("TRANSFERMN",System.Type.GetType("System.String"));
			// Each side starts with its own header row at index 0, so pairing by index puts the
			// two headers on the same output row.
			Table = BillIncome(decService,SDate,EDate);
			Table1 = BillPayout(decService,SDate,EDate);
			DataRow dRow;
			// Rows up to the shorter count are paired; the longer side's remainder is added below
			// with the other side blank.
			int i =  Minixe(Table.Rows.Count,Table1.Rows.Count);
			// Only the report columns are copied; EMPCODE, SERVERID, DPTCODE and SERVERID1 are
			// dropped.
			for(int j=0;j<i ;j++)
			{
				dRow = IncomePayoutTable.NewRow();
				dRow["NAME1"] = Table.Rows[j]["NAME1"].ToString();
				dRow["RECORDNO1"] = Table.Rows[j]["RECORDNO1"].ToString();
				dRow["RECORDMN1"] = Table.Rows[j]["RECORDMN1"].ToString();
				dRow["NAME"] = Table1.Rows[j]["NAME"].ToString();
				dRow["RECORDNO"] = Table1.Rows[j]["RECORDNO"].ToString();
				dRow["RECORDMN"] = Table1.Rows[j]["RECORDMN"].ToString();
				dRow["CORRECTNO"] = Table1.Rows[j]["CORRECTNO"].ToString();
				dRow["CORRECTMN"] = Table1.Rows[j]["CORRECTMN"].ToString();
				dRow["TRANSFERMN"] = Table1.Rows[j]["TRANSFERMN"].ToString();
				 
				IncomePayoutTable.Rows.Add(dRow);
			}
			//说明 收支其中一个条目数不一致
			if(Table.Rows.Count<Table1.Rows.Count)
			{
				// Payout is longer. Starting at i, the income cells are blank strings, not nulls,
				// so every cell stays text.
				for(int j = i;j<Table1.Rows.Count;j++)
				{
					dRow = IncomePayoutTable.NewRow();
					dRow["NAME1"] = "";
					dRow["RECORDNO1"] = "";
					dRow["RECORDMN1"] = "";
					dRow["NAME"] = Table1.Rows[j]["NAME"].ToString();
					dRow["RECORDNO"] = Table1.Rows[j]["RECORDNO"].ToString();
					dRow["RECORDMN"] = Table1.Rows[j]["RECORDMN"].ToString();
					dRow["CORRECTNO"] = Table1.Rows[j]["CORRECTNO"].ToString();
					dRow["CORRECTMN"] = Table1.Rows[j]["CORRECTMN"].ToString();
					dRow["TRANSFERMN"] = Table1.Rows[j]["TRANSFERMN"].ToString();
					 
					IncomePayoutTable.Rows.Add(dRow);
				}
			}
            // Income is longer, for example 10 income rows against 7 payout rows: rows 0–6 are
            // paired and rows 7–9 carry income only.
            if (Table.Rows.Count > Table1.Rows.Count)
            {
                for (int j = i; j < Table.Rows.Count; j++)
                {
                    dRow = IncomePayoutTable.NewRow();
                    dRow["NAME1"] = Table.Rows[j]["NAME1"].ToString();
                    dRow["RECORDNO1"] = Table.Rows[j]["RECORDNO1"].ToString();
                    dRow["RECORDMN1"] = Table.Rows[j]["RECORDMN1"].ToString();
                    dRow["NAME"] = "";
                    dRow["RECORDNO"] = "";
                    dRow["RECORDMN"] = "";
                    dRow["CORRECTNO"] = "";
                    dRow["CORRECTMN"] = "";
                    dRow["TRANSFERMN"] = "";

                    IncomePayoutTable.Rows.Add(dRow);
                }
            }
            // Row count is the larger of the two inputs; equal counts add no padding rows.
            return IncomePayoutTable;
        }
        /// <summary>
        /// 返回较小的数
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private int Minixe(int a, int b)
        {
            // With equal values either return is correct; only which variable gets returned
            // changes.
            if (a >= b) return b;
            else return a;
        }
        /// <summary>
        /// 取收入交易
        /// </summary>
        /// <param name="decService">服务点ID</param>
        /// <param name="SDate">开始日期</param>
        /// <param name="EDate">结束日期</param>
        /// <returns></returns>
        public System.Data.DataTable BillIncome(decimal decService, string SDate, string EDate)
        {
            // Adds IncomeTable's columns; this must run before FillIncomeDS creates rows.
            CreateTable(0);

            decimal da = new decimal(0);
            System.Data.DataSet ds = new System.Data.DataSet();
            try
            {
                // Empty department code with selector 0 asks for the service point's whole income
                // data; da is required by the signature but not used afterward.
                SDD.BILL_INCOME_PAYOUTDSBYSERVERCE(decService, "", SDate, EDate,
                    System.Convert.ToDecimal(0), ref da, ref ds);
            }
            catch (System.Exception E)
            {
                // Callers get a plain Exception carrying only the original message, whatever the
                // original exception type was.
                throw new System.Exception(E.Message);
            }
            // decService and the dates are passed on because FillIncomeDS runs its own queries for
            // sections five to seven.
            FillIncomeDS(decService, ds, SDate, EDate);
            return IncomeTable;
        }
        /// <summary>
        /// 取支出交易表
        /// </summary>
        /// <param name="decService">服务点ID</param>
        /// <param name="SDate">开始日期</param>
        /// <param name="EDate">结束日期</param>
        /// <returns></returns>
        public System.Data.DataTable BillPayout(decimal decService, string SDate, string EDate)
        {
            // Adds matching columns to TempTable and PayoutTable before any rows are built.
            CreateTable(1);
            // Fills the department tree that DeptDataService searches; without it the
            // FindInTreeView lookups would have no nodes to find.
            tr.TreeFill(DptTree);
            decimal da = new decimal(0);
            System.Data.DataSet ds = new System.Data.DataSet();

            // Z fields total the merchant transfer section; s fields total one department in one
            // area.
            ZRECORDNO = new decimal(0);
            ZRECORDMN = new decimal(0);
            ZCORRECTNO = new decimal(0);
            ZCORRECTMN = new decimal(0);
            ZTRANSFERMN = new decimal(0);
            sRECORDNO = new decimal(0);
            sRECORDMN = new decimal(0);
            sCORRECTNO = new decimal(0);
            sCORRECTMN = new decimal(0);
            sTRANSFERMN = new decimal(0);
            // Header row at index 0; the later index arithmetic (n+2, n+3) depends on it being
            // first.
            DataRow dRow = PayoutTable.NewRow();
            dRow["NAME"] = "项目";
            dRow["RECORDNO"] = "交易记录数";
            dRow["RECORDMN"] = "交易金额";
            dRow["CORRECTNO"] = "纠错记录数";
            dRow["CORRECTMN"] = "纠错金额";
            dRow["TRANSFERMN"] = "实际转帐金额";

            PayoutTable.Rows.Add(dRow);
            //现金取款
            try
            {
                //获得服务点取款金额数

                SDD.BILL_INCOME_PAYOUTDSBYSERVERCE(decService, "", SDate, EDate, System.Convert.ToDecimal(2), ref da, ref ds);
            }
            catch (System.Exception E)
            {
                throw new System.Exception(E.Message);
            }

            // Cash-withdrawal section total. The "0" and "0.00" placeholders are overwritten after
            // summing.
            dRow = PayoutTable.NewRow();
            dRow["NAME"] = "一、现金取款";
            dRow["RECORDNO"] = "0";
            dRow["RECORDMN"] = "0.00";
            decimal c = new decimal(0);
            decimal d = new decimal(0);
            int i;
            // Column 0 is the record count and column 1 the amount, per area; here they are summed
            // across all areas.
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                c += System.Convert.ToDecimal(ds.Tables[0].Rows[i][0]);
                d += System.Convert.ToDecimal(ds.Tables[0].Rows[i][1]);
            }

            dRow["RECORDNO"] = c.ToString();
            dRow["RECORDMN"] = string.Format("{0:F2}", d);
            // Section rows carry SERVERID1 "-1" so they are not taken for an area.
            dRow["SERVERID1"] = "-1";
            PayoutTable.Rows.Add(dRow);
            // One row per area, indices 2 to n+1 where n is the number of query rows.
            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                dRow = PayoutTable.NewRow();
                // Numbered from 1 and followed by the area name in parentheses, for example "
                // 1、(North)".
                dRow["NAME"] = " " + System.Convert.ToString(i + 1) + "、" + GetAreaName(ds.Tables[0].Rows[i]["SERVERID1"].ToString(), decService);
                dRow["RECORDNO"] = ds.Tables[0].Rows[i][0].ToString();
                dRow["RECORDMN"] = string.Format("{0:F2}", decimal.Parse(ds.Tables[0].Rows[i][1].ToString()));
                dRow["SERVERID1"] = ds.Tables[0].Rows[i]["SERVERID1"].ToString();
                PayoutTable.Rows.Add(dRow);
            }
            //商户转账
            ArrayList arlt = new ArrayList();
            // Holds the full department list; the query itself does not filter by service point.
            System.Data.DataSet dsServiceDepit = new DataSet();
            //取该服务点所有单位
            dsServiceDepit = DEPT.GetAllDS();
            DataView dv = dsServiceDepit.Tables[0].DefaultView;
            // -1 means every service point: no filter is set and all departments are considered.
            if (decService != System.Convert.ToDecimal(-1))
                dv.RowFilter = "SERVERID=" + decService;
            for (int a = 0; a < dv.Count; a++)
            {
                // Only departments whose ACCPTY equals "A" become top-level entries for the
                // transfer section.
                if (dv[a]["ACCPTY"].ToString() == "A")
                    DeptList.Add(dv[a]["DPTCODE"].ToString());
            }

            // Each listed department is summed with all of its sub-departments, then split by
            // area.
            for (int k = 0; k < DeptList.Count; k++)
            {
                DeptCode = DeptList[k].ToString();
                // Appends to TempTable one row per query row of this department and of every
                // descendant in DptTree.
                DeptDataService(decService, DeptCode, SDate, EDate);
                dv = TempTable.DefaultView;
                arlt = new ArrayList();
                // Builds the distinct SERVERID1 values in first-seen order, read straight from
                // Rows so that any leftover RowFilter has no effect.
                for (int n = 0; n < TempTable.Rows.Count; n++)
                {
                    string str = TempTable.Rows[n]["SERVERID1"].ToString();
                    if (!(arlt.Contains(str)))
                    {
                        arlt.Add(TempTable.Rows[n]["SERVERID1"].ToString());
                    }
                }
                for (int j = 0; j < arlt.Count; j++)
                {
                    dv = TempTable.DefaultView;
                    decimal b = System.Convert.ToDecimal(arlt[j]);
                    // Narrows the view to one area; each area the department's subtree touched
                    // gets its own output row.
                    dv.RowFilter = "SERVERID1=" + b;
                    if (dv.Count > 0)
                    {
                        // Per-area sums restart here; the grand Z totals keep running across all
                        // departments and areas.
                        this.sRECORDNO = new decimal(0);
                        this.sRECORDMN = new decimal(0);
                        this.sCORRECTNO = new decimal(0);
                        this.sCORRECTMN = new decimal(0);
                        this.sTRANSFERMN = new decimal(0);
                        dRow = PayoutTable.NewRow();
                        // Sums count, amount, correction count and correction amount over the
                        // subtree's rows in this area.
                        for (int m = 0; m < dv.Count; m++)
                        {
                            //单位转账
                            this.sRECORDNO += decimal.Parse(dv[m]["RECORDNO"].ToString());
                            this.sRECORDMN += decimal.Parse(dv[m]["RECORDMN"].ToString());
                            this.sCORRECTNO += decimal.Parse(dv[m]["CORRECTNO"].ToString());
                            this.sCORRECTMN += decimal.Parse(dv[m]["CORRECTMN"].ToString());
                        }
                        // Transfer amount is trade amount minus correction amount, for example
                        // 1200.00 − 50.00 = 1150.00.
                        this.sTRANSFERMN = this.sRECORDMN - this.sCORRECTMN;
                        // Grand totals feed the "二、商户转帐" row inserted after this loop.
                        this.ZRECORDNO += this.sRECORDNO;
                        this.ZRECORDMN += this.sRECORDMN;
                        this.ZCORRECTNO += this.sCORRECTNO;
                        this.ZCORRECTMN += this.sCORRECTMN;
                        this.ZTRANSFERMN += this.sTRANSFERMN;
                        dRow["DPTCODE"] = DeptCode;
                        // Names the row after the top-level department, even though its figures
                        // include sub-departments.
                        DEPTInfo.DPTCODE = DeptCode;
                        DEPT.Load(DEPTInfo);
                        dRow["NAME"] = DEPTInfo.DPTNAME;
                        dRow["RECORDNO"] = this.sRECORDNO;
                        dRow["RECORDMN"] = string.Format("{0:F2}", this.sRECORDMN);
                        dRow["CORRECTNO"] = this.sCORRECTNO;
                        dRow["CORRECTMN"] = string.Format("{0:F2}", this.sCORRECTMN);
                        dRow["TRANSFERMN"] = string.Format("{0:F2}", this.sTRANSFERMN);
                        // Records the area so the regrouping below can gather department rows by
                        // area.
                        dRow["SERVERID1"] = dv[0]["SERVERID1"].ToString();
                        PayoutTable.Rows.Add(dRow);
                    }
                }
                // Clears the rows but keeps the columns, so the next department starts with an
                // empty scratch table.
                TempTable.Rows.Clear();
            }
            //总转帐统计
            dRow = PayoutTable.NewRow();
            // Grand total of the transfer section, built from the Z fields that every area row has
            // added to.
            dRow["NAME"] = "二、商户转帐";
            dRow["RECORDNO"] = this.ZRECORDNO;
            dRow["RECORDMN"] = string.Format("{0:F2}", this.ZRECORDMN);
            dRow["CORRECTNO"] = this.ZCORRECTNO;
            dRow["CORRECTMN"] = string.Format("{0:F2}", this.ZCORRECTMN);
            dRow["TRANSFERMN"] = string.Format("{0:F2}", this.ZTRANSFERMN);
            // Inserted at n+2, right after the cash rows and before the department rows; with n=2
            // it lands at index 4.
            PayoutTable.Rows.InsertAt(dRow, ds.Tables[0].Rows.Count + 2);
            //填充商户数据集
            //商户前的数据打包1
            DataTable dt1 = PayoutTable.Clone();
            DataRow drt1;
            // Copies the first n+3 rows: header, cash total, n area cash rows and the transfer
            // total. With n=2 that is rows 0–4.
            for (int j = 0; j < ds.Tables[0].Rows.Count + 3; j++)
            {
                drt1 = dt1.NewRow();
                drt1.ItemArray = PayoutTable.Rows[j].ItemArray;
                dt1.Rows.Add(drt1);

            }

            //打包商户数据2
            DataTable dt2 = PayoutTable.Clone();
            DataRow drt2;
            // The rest are the department-by-area rows, which are regrouped below under area
            // subtotals.
            for (int j = ds.Tables[0].Rows.Count + 3; j < PayoutTable.Rows.Count; j++)
            {
                drt2 = dt2.NewRow();
                drt2.ItemArray = PayoutTable.Rows[j].ItemArray;
                dt2.Rows.Add(drt2);
            }

            dv = dt2.DefaultView;
            arlt = new ArrayList();
            //取商户的areaid
            for (int j = 0; j < dv.Count; j++)
            {
                // Distinct areas in first-seen order; this order sets the order of area blocks in
                // the result.
                if (!(arlt.Contains(dv[j]["SERVERID1"].ToString())))
                {
                    arlt.Add(dv[j]["SERVERID1"].ToString());
                }

            }
            for (int j = 0; j < arlt.Count; j++)
            {
                //取得服务点ID
                decimal h = System.Convert.ToDecimal(arlt[j]);

                dv = dt2.DefaultView;
                // Filters dt2's view only; rows added to dt1 do not change dv.Count.
                dv.RowFilter = "SERVERID1=" + h;
                c = new decimal(0);
                d = new decimal(0);
                // These locals hide the same-named fields, so they hold one area's subtotal and
                // leave the grand totals alone.
                decimal ZCORRECTNO = new decimal(0);
                decimal ZCORRECTMN = new decimal(0);
                decimal ZTRANSFERMN = new decimal(0);
                // Department rows are renumbered from 1 inside each area and indented under the
                // area subtotal.
                for (int k = 0; k < dv.Count; k++)
                {
                    dRow = dt1.NewRow();
                    dRow["NAME"] = "    " + (k + 1).ToString() + "、" + dv[k]["NAME"].ToString();
                    dRow["RECORDNO"] = System.Convert.ToDecimal(dv[k]["RECORDNO"].ToString());
                    dRow["RECORDMN"] = dv[k]["RECORDMN"].ToString();
                    dRow["CORRECTNO"] = System.Convert.ToDecimal(dv[k]["CORRECTNO"]);
                    dRow["CORRECTMN"] = dv[k]["CORRECTMN"].ToString();
                    dRow["TRANSFERMN"] = dv[k]["TRANSFERMN"].ToString();
                    // Sums are read back from the new row's text, so the amounts are the already
                    // formatted two-decimal values.
                    c += System.Convert.ToDecimal(dRow["RECORDNO"]);
                    d += System.Convert.ToDecimal(dRow["RECORDMN"]);
                    ZCORRECTNO += System.Convert.ToDecimal(dRow["CORRECTNO"]);
                    ZCORRECTMN += System.Convert.ToDecimal(dRow["CORRECTMN"]);
                    ZTRANSFERMN += System.Convert.ToDecimal(dRow["TRANSFERMN"]);
                    dt1.Rows.Add(dRow);



                }
                // Area subtotal, named " " plus the area name in parentheses.
                dRow = dt1.NewRow();
                dRow["NAME"] = " " + GetAreaName(h.ToString(), decService);
                dRow["RECORDNO"] = c.ToString();
                dRow["RECORDMN"] = string.Format("{0:F2}", d.ToString());
                dRow["CORRECTNO"] = ZCORRECTNO.ToString();
                dRow["CORRECTMN"] = string.Format("{0:F2}", ZCORRECTMN.ToString());
                dRow["TRANSFERMN"] = string.Format("{0:F2}", ZTRANSFERMN.ToString());
                // Goes above its own department rows: with 5 rows in dt1 and 3 departments added
                // (indices 5–7), Count 8 − 3 puts it at 5.
                dt1.Rows.InsertAt(dRow, dt1.Rows.Count - dv.Count);
            }
            // The regrouped table is returned; PayoutTable keeps the flat build order.
            return dt1;


        }
        /// <summary>
        /// 通过服务点取各单位的转帐统计数据
        /// </summary>
        /// <param name="decService"></param>
        /// <param name="DeptCode"></param>
        /// <param name="SDate"></param>
        /// <param name="EDate"></param>
        public void DeptDataService(decimal decService, string DeptCode, string SDate, string EDate)
        {
            decimal da = new decimal(0);
            System.Data.DataSet ds = new System.Data.DataSet();
            Microsoft.Web.UI.WebControls.TreeNode tn = new Microsoft.Web.UI.WebControls.TreeNode();
            // Looks up the department's node in DptTree; its child nodes decide whether the walk
            // goes deeper.
            tn = tr.FindInTreeView(DeptCode, DptTree);
            //判断该单位下是否还有子单位
            if (tn.Nodes.Count == 0)
            {
                // Leaf department: its rows are fetched with selector 1 for this service point and
                // appended, and the walk stops here.
                try
                {
                    SDD.BILL_INCOME_PAYOUTDSBYSERVERCE(decService, DeptCode, SDate, EDate,
                        System.Convert.ToDecimal(1), ref da, ref ds);
                }
                catch (System.Exception E)
                {
                    throw new System.Exception(E.Message);
                }
                FillPayoutDS(ds);
                return;
            }
            // Parent department: its own rows are appended first, then each child's subtree, so
            // TempTable ends up in depth-first order.
            try
            {
                //获得所有父单位的转帐金额
                SDD.BILL_INCOME_PAYOUTDSBYSERVERCE(decService, DeptCode, SDate, EDate,
                    System.Convert.ToDecimal(1), ref da, ref ds);
            }
            catch (System.Exception E)
            {
                throw new System.Exception(E.Message);
            }
            FillPayoutDS(ds);
            foreach (TreeNode t in tn.Nodes)
            {
                // Child nodes' IDs are used as department codes for the next level.
                DeptDataService(decService, t.ID.ToString(), SDate, EDate);
            }
        }
        /// <summary>
        /// 通过单位取其下的单位的转帐统计的数据
        /// </summary>
        /// <param name="DeptCode"></param>
        /// <param name="SDate"></param>
        /// <param name="EDate"></param>
        public void DeptData(string DeptCode, string SDate, string EDate)
        {
            // Same depth-first walk as DeptDataService but without a service point. It needs
            // DptTree filled and TempTable's columns created, which within this class only
            // BillPayout does.
            decimal da = new decimal(0);
            System.Data.DataSet ds = new System.Data.DataSet();
            Microsoft.Web.UI.WebControls.TreeNode tn = new Microsoft.Web.UI.WebControls.TreeNode();
            tn = tr.FindInTreeView(DeptCode, DptTree);
            //判断该单位下是否还有子单位
            if (tn.Nodes.Count == 0)
            {
                try
                {
                    // This query variant returns its results through out parameters and takes no
                    // service point.
                    SDD.BILL_INCOME_PAYOUTDS(DeptCode, SDate, EDate, System.Convert.ToDecimal(1),
                        out da, out ds);
                }
                catch (System.Exception E)
                {
                    throw new System.Exception(E.Message);
                }
                FillPayoutDS(ds);
                return;
            }
            try
            {
                //获得所有父单位的转帐金额
                SDD.BILL_INCOME_PAYOUTDS(DeptCode, SDate, EDate, System.Convert.ToDecimal(1),
                    out da, out ds);
            }
            catch (System.Exception E)
            {
                throw new System.Exception(E.Message);
            }
            FillPayoutDS(ds);
            foreach (TreeNode t in tn.Nodes)
            {
                // Recurses into each child, appending every descendant's rows to TempTable.
                DeptData(t.ID.ToString(), SDate, EDate);
            }


        }
		private void CreateTable(int BillType)
		{
			// Only 0 selects the income layout; any other value builds the payout and scratch
			// tables.
			if(BillType == 0)
			{
				IncomeTable.Columns.Add("EMPCODE",System.Type.GetType("System.String"));
				IncomeTable.Columns.Add("NAME1",System.Type.GetType("System.String"));
				IncomeTable.Columns.Add("RECORDNO1",System.Type.GetType("System.String"));
				IncomeTable.Columns.Add("RECORDMN1",System.Type.GetType("System.String"));
                IncomeTable.Columns.Add("SERVERID", System.Type.GetType("System.String"));
				
			}
			else
			{
				// TempTable gets the same eight columns as PayoutTable, so their rows line up
				// column for column.
				TempTable.Columns.Add("DPTCODE",System.Type.GetType("System.String"));
				TempTable.Columns.Add("NAME",System.Type.GetType("System.String"));
				TempTable.Columns.Add("RECORDNO",System.Type.GetType("System.String"));
				TempTable.Columns.Add("RECORDMN",System.Type.GetType("System.String"));
				TempTable.Columns.Add("CORRECTNO",System.Type.GetType("System.String"));
				TempTable.Columns.Add("CORRECTMN",System.Type.GetType("System.String"));
				TempTable.Columns.Add("TRANSFERMN",System.Type.GetType("System.String"));
				TempTable.Columns.Add("SERVERID1",System.Type.GetType("System.String"));

				PayoutTable.Columns.Add("DPTCODE",System.Type.GetType("System.String"));
				PayoutTable.Columns.Add("NAME",System.Type.GetType("System.String"));
				PayoutTable.Columns.Add("RECORDNO",System.Type.GetType("System.String"));
				PayoutTable.Columns.Add("RECORDMN",System.Type.GetType("System.String"));
				PayoutTable.Columns.Add("CORRECTNO",System.Type.GetType("System.String"));
				PayoutTable.Columns.Add("CORRECTMN",System.Type.GetType("System.String"));
				PayoutTable.Columns.Add("TRANSFERMN",System.Type.GetType("System.String"));
				PayoutTable.Columns.Add("SERVERID1",System.Type.GetType("System.String"));
			}
		}
		/// <summary>
		/// 取支出交易
		/// </summary>
		/// <param name="ds"></param>
		private void FillPayoutDS(System.Data.DataSet ds)
		{
			DataRow dRow;
			// Query columns are read by position 0–4 (department, count, amount, correction count,
			// correction amount) and SERVERID1 by name; NAME and TRANSFERMN stay empty until
			// BillPayout computes them.
			for ( int i=0;i<ds.Tables[0].Rows.Count;i++) 
			{

				dRow = TempTable.NewRow();
				dRow["DPTCODE"] = ds.Tables[0].Rows[i][0].ToString();
				dRow["RECORDNO"] = ds.Tables[0].Rows[i][1].ToString(); 
				dRow["RECORDMN"] = ds.Tables[0].Rows[i][2].ToString(); 
				dRow["CORRECTNO"] = ds.Tables[0].Rows[i][3].ToString(); 
				dRow["CORRECTMN"] = ds.Tables[0].Rows[i][4].ToString();
				dRow["SERVERID1"] = ds.Tables[0].Rows[i]["SERVERID1"].ToString();
				TempTable.Rows.Add(dRow);
			}
		}
		/// <summary>
		/// 取收入交易
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="SDate"></param>
		/// <param name="EDate"></param>
		private void FillIncomeDS(decimal decService,System.Data.DataSet ds,string SDate,string EDate)
		{
			DataRow dRow;
			// Header row first; every section row and area subtotal row carries SERVERID "-1" or
			// an area id.
			dRow = IncomeTable.NewRow();
			dRow["NAME1"] = "项目";
			dRow["RECORDNO1"] = "交易记录数";
			dRow["RECORDMN1"] = "交易金额";
			dRow["SERVERID"] = "-1";
			IncomeTable.Rows.Add(dRow);
			// One pass sums each section's totals over all query rows, before any per-area rows
			// are built.
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				//现金充值
				ZSAVNO = ZSAVNO + decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
				ZSAVMN = ZSAVMN + decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
				//校园卡手续费
				ZPOUNDAGENO = ZPOUNDAGENO + 
					+ decimal.Parse(ds.Tables[0].Rows[i][6].ToString()) 
					+ decimal.Parse(ds.Tables[0].Rows[i][9].ToString()) 
					+ decimal.Parse(ds.Tables[0].Rows[i][12].ToString())
					+ decimal.Parse(ds.Tables[0].Rows[i][15].ToString())
					+ decimal.Parse(ds.Tables[0].Rows[i][18].ToString())
					+ decimal.Parse(ds.Tables[0].Rows[i][21].ToString())
                    + decimal.Parse(ds.Tables[0].Rows[i][25].ToString());


				// Fee amounts come from a different column set than the fee counts (7, 11, 14, 17,
				// 19, 24, 26).
				ZPOUNDATEMN = ZPOUNDATEMN 
					+ decimal.Parse(ds.Tables[0].Rows[i][7].ToString()) 
					+ decimal.Parse(ds.Tables[0].Rows[i][11].ToString()) 
					+ decimal.Parse(ds.Tables[0].Rows[i][14].ToString())
					+ decimal.Parse(ds.Tables[0].Rows[i][17].ToString())
					+ decimal.Parse(ds.Tables[0].Rows[i][19].ToString())
					+ decimal.Parse(ds.Tables[0].Rows[i][24].ToString())
                    + decimal.Parse(ds.Tables[0].Rows[i][26].ToString());
				//新卡成本
				ZNEWNO = ZNEWNO + decimal.Parse(ds.Tables[0].Rows[i][6].ToString());
				// Count columns 6 and 18 are counted here and also inside the fee count above.
				ZNEWMN = ZNEWMN + decimal.Parse(ds.Tables[0].Rows[i][8].ToString());
				//补卡成本
				ZRENEWNO = ZRENEWNO + decimal.Parse(ds.Tables[0].Rows[i][18].ToString());
				ZRENEWMN = ZRENEWMN + decimal.Parse(ds.Tables[0].Rows[i][20].ToString());
				//银行圈存
				ZBANKNO = ZBANKNO + decimal.Parse(ds.Tables[0].Rows[i][27].ToString());
				// These bank totals are not written to any row; section five takes its figures
				// from its own query instead.
				ZBANKMN = ZBANKMN + decimal.Parse(ds.Tables[0].Rows[i][28].ToString());
			}
			//一；现金充值
			dRow = IncomeTable.NewRow();
			// Section one total; its area blocks follow below, in the order the areas first
			// appear.
			dRow["NAME1"] = "一、现金充值";
			dRow["RECORDNO1"] = ZSAVNO.ToString();
			dRow["RECORDMN1"] = string.Format("{0:F2}",ZSAVMN);
			dRow["SERVERID"] = "-1"; 
			IncomeTable.Rows.Add(dRow);
			DataView dv = ds.Tables[0].DefaultView;
			System.Collections.ArrayList arlt = new System.Collections.ArrayList();
			// The distinct areas found here are reused by sections one to four, since all four
			// read the same query result.
			for (int i=0;i<dv.Count;i++) 
			{
				if(!(arlt.Contains(dv[i]["SERVERID"].ToString())))
				{
					arlt.Add(dv[i]["SERVERID"].ToString());
				}
			}
			// m counts the employee rows added for the current area, which the subtotal's insert
			// position relies on.
			int m = 0;
			for(int j=0;j<arlt.Count;j++)
			{
				decimal aj = System.Convert.ToDecimal(arlt[j]);
				dv = ds.Tables[0].DefaultView;
				// Filters the table's shared default view; each section sets it again before
				// reading.
				dv.RowFilter="SERVERID = " + aj ;
				m=0;
                decimal j1 = new decimal(0);
                decimal j2 = new decimal(0);
				for ( int i=0;i<dv.Count;i++) 
				{
                    // Only employees with a count above zero get a row; a zero-count employee adds
                    // nothing to the subtotal.
                    if (int.Parse(dv[i][2].ToString()) > 0)
                    {
                        m++;
                        dRow = IncomeTable.NewRow();
                        dRow["EMPCODE"] = dv[i]["EMPCODE"].ToString();
                        EMPInfo.EMPCODE = dv[i]["EMPCODE"].ToString();
                        // Each EMP.Load replaces the name in the shared EMPInfo, so the name is
                        // read immediately after.
                        EMP.Load(EMPInfo);
                        dRow["NAME1"] = "    " + m.ToString() + "、" + EMPInfo.EMPNAME;
                        dRow["RECORDNO1"] = dv[i][2].ToString();
                        dRow["RECORDMN1"] = string.Format("{0:F2}", decimal.Parse(dv[i][3].ToString()));
                        dRow["SERVERID"] = dv[i]["SERVERID"].ToString();
                        j1 += System.Convert.ToDecimal(dv[i][2]);
                        j2 += System.Convert.ToDecimal(dv[i][3]);
                        IncomeTable.Rows.Add(dRow);
                    }
				}
				dRow = IncomeTable.NewRow();

                dRow["NAME1"] = " " + GetAreaName(aj.ToString(), aj);
                dRow["RECORDNO1"] = j1.ToString();
                dRow["RECORDMN1"] = String.Format("{0:F2}", j2);
                dRow["SERVERID"] = aj.ToString();
				// Subtotal goes above the m employee rows just added; with m=0 it is appended at
				// the end with nothing below it.
				IncomeTable.Rows.InsertAt(dRow,IncomeTable.Rows.Count - m);
			}

			//二、新卡成本
			dRow = IncomeTable.NewRow();
			// Section two repeats section one with count column 6 and amount column 8.
			dRow["NAME1"] = "二、新卡成本";
			dRow["RECORDNO1"] = ZNEWNO.ToString();
			dRow["RECORDMN1"] = string.Format("{0:F2}",ZNEWMN);
			dRow["SERVERID"] = "-1"; 
			IncomeTable.Rows.Add(dRow);

			for(int j=0;j<arlt.Count;j++)
			{
				decimal aj = System.Convert.ToDecimal(arlt[j]);
				dv = ds.Tables[0].DefaultView;
				dv.RowFilter="SERVERID = " + aj ;
				m=0;
				decimal j1 = new decimal(0);
				decimal j2 = new decimal(0);
				m=0;
				for ( int i=0;i<dv.Count;i++) 
				{
                    // An employee is listed only when count column 6 is positive.
                    if (int.Parse(dv[i][6].ToString()) > 0)
                    {
                        m++;
                        dRow = IncomeTable.NewRow();
                        dRow["EMPCODE"] = dv[i]["EMPCODE"].ToString();
                        EMPInfo.EMPCODE = dv[i]["EMPCODE"].ToString();
                        EMP.Load(EMPInfo);
                        dRow["NAME1"] = "    " + m.ToString() + "、" + EMPInfo.EMPNAME;
                        dRow["RECORDNO1"] = dv[i][6].ToString();
                        dRow["RECORDMN1"] = string.Format("{0:F2}", decimal.Parse(dv[i][8].ToString()));
                        dRow["SERVERID"] = dv[i]["SERVERID"].ToString();
                        j1 += System.Convert.ToDecimal(dv[i][6]);
                        j2 += System.Convert.ToDecimal(dv[i][8]);
                        IncomeTable.Rows.Add(dRow);
                    }
				}
				dRow = IncomeTable.NewRow();

                dRow["NAME1"] = " " + GetAreaName(aj.ToString(), aj);
                dRow["RECORDNO1"] = j1.ToString();
                dRow["RECORDMN1"] = String.Format("{0:F2}", j2);
                dRow["SERVERID"] = aj.ToString();
				IncomeTable.Rows.InsertAt(dRow,IncomeTable.Rows.Count - m);
			}

			//三、补卡成本
			dRow = IncomeTable.NewRow();
			// Section three repeats the pattern with count column 18 and amount column 20.
			dRow["NAME1"] = "三、补卡成本";
			dRow["RECORDNO1"] = ZRENEWNO.ToString();
			dRow["RECORDMN1"] = string.Format("{0:F2}",ZRENEWMN);
			dRow["SERVERID"] = "-1"; 
			IncomeTable.Rows.Add(dRow);

			for(int j=0;j<arlt.Count;j++)
			{
				decimal aj = System.Convert.ToDecimal(arlt[j]);
				dv = ds.Tables[0].DefaultView;
				dv.RowFilter="SERVERID = " + aj ;
				m = 0;
				decimal j1 = new decimal(0);
				decimal j2 = new decimal(0);
				m=0;
				for ( int i=0;i<dv.Count;i++) 
				{
                    // An employee is listed only when count column 18 is positive.
                    if (int.Parse(dv[i][18].ToString()) > 0)
                    {
                        m++;
                        dRow = IncomeTable.NewRow();
                        dRow["EMPCODE"] = dv[i]["EMPCODE"].ToString();
                        EMPInfo.EMPCODE = dv[i]["EMPCODE"].ToString();
                        EMP.Load(EMPInfo);
                        dRow["NAME1"] = "    " + m.ToString() + "、" + EMPInfo.EMPNAME;
                        dRow["RECORDNO1"] = dv[i][18].ToString();
                        dRow["RECORDMN1"] = string.Format("{0:F2}", decimal.Parse(dv[i][20].ToString()));
                        dRow["SERVERID"] = dv[i]["SERVERID"].ToString();
                        j1 += System.Convert.ToDecimal(dv[i][18]);
                        j2 += System.Convert.ToDecimal(dv[i][20]);
                        IncomeTable.Rows.Add(dRow);
                    }
				}
				dRow = IncomeTable.NewRow();
                dRow["NAME1"] = " " + GetAreaName(aj.ToString(), aj);
                dRow["RECORDNO1"] = j1.ToString();
                dRow["RECORDMN1"] = String.Format("{0:F2}", j2);
                dRow["SERVERID"] = aj.ToString();
				IncomeTable.Rows.InsertAt(dRow,IncomeTable.Rows.Count  - m);
			}

			//四、校园卡手续费
			dRow = IncomeTable.NewRow();
			// Section four total uses the seven-column sums built in the first pass.
			dRow["NAME1"] = "四、校园卡手续费";
			dRow["RECORDNO1"] = ZPOUNDAGENO.ToString();
			dRow["RECORDMN1"] = string.Format("{0:F2}",ZPOUNDATEMN);
			dRow["SERVERID"] = "-1"; 
			IncomeTable.Rows.Add(dRow);

			for(int j=0;j<arlt.Count;j++)
			{
				decimal aj = System.Convert.ToDecimal(arlt[j]);
				dv = ds.Tables[0].DefaultView;
				dv.RowFilter="SERVERID = " + aj ;
				m =0;
				decimal j1 = new decimal(0);
				decimal j2 = new decimal(0);
				m=0;
				for ( int i=0;i<dv.Count;i++) 
				{
					// An employee is listed when the seven fee counts add up to more than zero;
					// for example 1+0+2+0+0+0+0 = 3 qualifies.
					if ( decimal.Parse(dv[i][6].ToString()) 
						+ decimal.Parse(dv[i][9].ToString())  
						+ decimal.Parse(dv[i][12].ToString())
						+ decimal.Parse(dv[i][15].ToString())
						+ decimal.Parse(dv[i][18].ToString())
                        + decimal.Parse(dv[i][21].ToString())
                        + decimal.Parse(dv[i][25].ToString()) > new decimal(0))
					{
						m++;
						dRow = IncomeTable.NewRow();
						dRow["EMPCODE"] = dv[i]["EMPCODE"].ToString();
						EMPInfo.EMPCODE = dv[i]["EMPCODE"].ToString();
						EMP.Load(EMPInfo);
						dRow["NAME1"] = "    " + m.ToString() + "、" + EMPInfo.EMPNAME;
						// Count cell holds the seven-column sum as text.
						dRow["RECORDNO1"] = System.Convert.ToString(decimal.Parse(dv[i][6].ToString()) 
							+ decimal.Parse(dv[i][9].ToString()) 
							+ decimal.Parse(dv[i][12].ToString())
							+ decimal.Parse(dv[i][15].ToString())
							+ decimal.Parse(dv[i][18].ToString())
                            + decimal.Parse(dv[i][21].ToString())
                            + decimal.Parse(dv[i][25].ToString()));
						// Amount cell holds the seven amount columns summed, then formatted to two
						// decimals.
						dRow["RECORDMN1"] = String.Format("{0:F2}",(decimal.Parse(dv[i][7].ToString()) 
							+ decimal.Parse(dv[i][11].ToString())  
							+ decimal.Parse(dv[i][14].ToString())
							+ decimal.Parse(dv[i][17].ToString())
							+ decimal.Parse(dv[i][19].ToString())
                            + decimal.Parse(dv[i][24].ToString())
                            + decimal.Parse(dv[i][26].ToString())));
                        dRow["SERVERID"] = dv[i]["SERVERID"].ToString();
                        // Subtotals re-parse the row's text, so j2 adds the already rounded
                        // two-decimal amounts.
                        j1 += System.Convert.ToDecimal(dRow["RECORDNO1"]);
                        j2 += System.Convert.ToDecimal(dRow["RECORDMN1"]);
                        IncomeTable.Rows.Add(dRow);

					}
				}
                dRow = IncomeTable.NewRow();
                dRow["NAME1"] = " " + GetAreaName(aj.ToString(), aj);
                dRow["RECORDNO1"] = j1.ToString();
                dRow["RECORDMN1"] = String.Format("{0:F2}", j2);
                dRow["SERVERID"] = aj.ToString();
				IncomeTable.Rows.InsertAt(dRow,IncomeTable.Rows.Count - m);
			}

			// da is passed to all three queries and never read.
			decimal da = new decimal(0);
			DataSet DS1 = new DataSet();
			DataSet DS2 = new DataSet();
			DataSet DS3 = new DataSet();
			// Three more queries with selectors 9, 10 and 11 supply sections five to seven; any
			// failure stops the whole report.
			try
			{
				// 银行圈存
				SDD.BILL_INCOME_PAYOUTDSBYSERVERCE(decService,"",SDate,EDate,System.Convert.ToDecimal(9),ref da,ref DS1);
				// 零散补助
				SDD.BILL_INCOME_PAYOUTDSBYSERVERCE(decService,"",SDate,EDate,System.Convert.ToDecimal(10),ref da,ref DS2);
				// 前期补助
				SDD.BILL_INCOME_PAYOUTDSBYSERVERCE(decService,"",SDate,EDate,System.Convert.ToDecimal(11),ref da,ref DS3);

			}
			catch(System.Exception E)
			{
				// Rethrown as a plain Exception with the original message only.
				throw new System.Exception(E.Message);
			}
            //获得 银行圈存 数据集
			if (DS1.Tables[0].Rows.Count >0)
			{
				// Section five appears only when its query returned rows. Its result has the
				// employee code in column 0, the count in 1, the amount in 2 and SERVERID by name.
				dRow = IncomeTable.NewRow();
				dRow["NAME1"] = "五、银行圈存";
				// Reset before summing, so only this query's rows count.
				BANKNO = new decimal(0);
				BANKMN = new decimal(0);
				for (int i=0;i<DS1.Tables[0].Rows.Count;i++) 
				{
                    BANKNO += decimal.Parse(DS1.Tables[0].Rows[i][1].ToString());
                    BANKMN += decimal.Parse(DS1.Tables[0].Rows[i][2].ToString());
				}
                dRow["RECORDNO1"] = BANKNO.ToString();
                // The amount is written with decimal's own ToString, not the F2 format used
                // elsewhere.
                dRow["RECORDMN1"] = BANKMN.ToString();
				dRow["SERVERID"] = "-1";
                IncomeTable.Rows.Add(dRow);
                DataView dv1 = DS1.Tables[0].DefaultView;
				arlt = new ArrayList();
				// Areas are collected again from this query's own rows, not from the first query's
				// area list.
				for (int i=0;i<dv1.Count;i++) 
				{
					if(!(arlt.Contains(dv1[i]["SERVERID"].ToString())))
					{
						arlt.Add(dv1[i]["SERVERID"].ToString());
					}
				}
                for (int j = 0; j < arlt.Count; j++)
                {
                    decimal aj = System.Convert.ToDecimal(arlt[j]);
                    dv1 = DS1.Tables[0].DefaultView;
                    dv1.RowFilter = "SERVERID = " + aj;
                    decimal j1 = new decimal(0);
                    decimal j2 = new decimal(0);
                    m = 0;
                    for (int i = 0; i < dv1.Count; i++)
                    {
                        // Only employees with a positive count in column 1 get a row.
                        if (decimal.Parse(dv1[i][1].ToString()) > new decimal(0))
                        {
                            m++;
                            dRow = IncomeTable.NewRow();
                            dRow["EMPCODE"] = dv1[i][0].ToString();
                            EMPInfo.EMPCODE = dv1[i][0].ToString();
                            EMP.Load(EMPInfo);
                            dRow["NAME1"] = "    " + m.ToString() + "、" + EMPInfo.EMPNAME;
                            dRow["RECORDNO1"] = dv1[i][1].ToString();
                            dRow["RECORDMN1"] = string.Format("{0:F2}", decimal.Parse(dv1[i][2].ToString()));
                            dRow["SERVERID"] = dv1[i]["SERVERID"].ToString();
                            j1 += System.Convert.ToDecimal(dRow["RECORDNO1"]);
                            j2 += System.Convert.ToDecimal(dRow["RECORDMN1"]);
                            IncomeTable.Rows.Add(dRow);
                        }
                    }
                    dRow = IncomeTable.NewRow();

                    dRow["NAME1"] = " " + GetAreaName(aj.ToString(), aj);
                    dRow["RECORDNO1"] = j1.ToString();
                    dRow["RECORDMN1"] = String.Format("{0:F2}", j2);
                    dRow["SERVERID"] = aj.ToString();
                    // Same insert-above rule as earlier sections: Count − m puts the subtotal
                    // right before its employee rows.
                    IncomeTable.Rows.InsertAt(dRow, IncomeTable.Rows.Count - m);
                }
            }

            //获得 零散补贴数据集
			if (DS2.Tables[0].Rows.Count >0)
			{
				// Section six follows the same layout as section five, using the second extra
				// query.
				dRow = IncomeTable.NewRow();
				dRow["NAME1"] = "六、零散补助";
				LSBZNO = new decimal(0);
				LSBZMN = new decimal(0);
				for (int i=0;i<DS2.Tables[0].Rows.Count;i++) 
				{
                    LSBZNO += decimal.Parse(DS2.Tables[0].Rows[i][1].ToString());
                    LSBZMN += decimal.Parse(DS2.Tables[0].Rows[i][2].ToString());
				}
                dRow["RECORDNO1"] = LSBZNO.ToString();
                dRow["RECORDMN1"] = LSBZMN.ToString();
				dRow["SERVERID"] = "-1";
                IncomeTable.Rows.Add(dRow);
                DataView dv2 = DS2.Tables[0].DefaultView;
				arlt = new ArrayList();
				for (int i=0;i<dv2.Count;i++) 
				{
					if(!(arlt.Contains(dv2[i]["SERVERID"].ToString())))
					{
						arlt.Add(dv2[i]["SERVERID"].ToString());
					}
				}
                for (int j = 0; j < arlt.Count; j++)
                {
                    decimal aj = System.Convert.ToDecimal(arlt[j]);
                    dv2 = DS2.Tables[0].DefaultView;
                    dv2.RowFilter = "SERVERID = " + aj;
                    decimal j1 = new decimal(0);
                    decimal j2 = new decimal(0);
                    m = 0;
                    for (int i = 0; i < dv2.Count; i++)
                    {
                        // Only employees with a positive count in column 1 get a row.
                        if (decimal.Parse(dv2[i][1].ToString()) > new decimal(0))
                        {
                            m++;
                            dRow = IncomeTable.NewRow();
                            dRow["EMPCODE"] = dv2[i][0].ToString();
                            EMPInfo.EMPCODE = dv2[i][0].ToString();
                            EMP.Load(EMPInfo);
                            dRow["NAME1"] = "    " + m.ToString() + "、" + EMPInfo.EMPNAME;
                            dRow["RECORDNO1"] = dv2[i][1].ToString();
                            dRow["RECORDMN1"] = string.Format("{0:F2}", decimal.Parse(dv2[i][2].ToString()));
                            dRow["SERVERID"] = dv2[i]["SERVERID"].ToString();
                            j1 += System.Convert.ToDecimal(dRow["RECORDNO1"]);
                            j2 += System.Convert.ToDecimal(dRow["RECORDMN1"]);
                            IncomeTable.Rows.Add(dRow);
                        }
                    }
                    dRow = IncomeTable.NewRow();

                    dRow["NAME1"] = " " + GetAreaName(aj.ToString(), aj);
                    dRow["RECORDNO1"] = j1.ToString();
                    dRow["RECORDMN1"] = String.Format("{0:F2}", j2);
                    dRow["SERVERID"] = aj.ToString();
                    IncomeTable.Rows.InsertAt(dRow, IncomeTable.Rows.Count - m);
                }
            }

            //获得 前期补贴数据集 
			if (DS3.Tables[0].Rows.Count >0)
			{
				// Section seven follows the same layout, using the third extra query.
				dRow = IncomeTable.NewRow();
				dRow["NAME1"] = "七、前期补助";
				QIBZNO = new decimal(0);
				QIBZMN = new decimal(0);
				for (int i=0;i<DS3.Tables[0].Rows.Count;i++) 
				{
                    QIBZNO += decimal.Parse(DS3.Tables[0].Rows[i][1].ToString());
                    QIBZMN += decimal.Parse(DS3.Tables[0].Rows[i][2].ToString());
				}
                dRow["RECORDNO1"] = QIBZNO.ToString();
                dRow["RECORDMN1"] = QIBZMN.ToString();
				dRow["SERVERID"] = "-1";
                IncomeTable.Rows.Add(dRow);
                DataView dv3 = DS3.Tables[0].DefaultView;
				arlt = new ArrayList();
				for (int i=0;i<dv3.Count;i++) 
				{
					if(!(arlt.Contains(dv3[i]["SERVERID"].ToString())))
					{
						arlt.Add(dv3[i]["SERVERID"].ToString());
					}
				}
                for (int j = 0; j < arlt.Count; j++)
                {
                    decimal aj = System.Convert.ToDecimal(arlt[j]);
                    dv3 = DS3.Tables[0].DefaultView;
                    dv3.RowFilter = "SERVERID = " + aj;
                    decimal j1 = new decimal(0);
                    decimal j2 = new decimal(0);
                    m = 0;
                    for (int i = 0; i < dv3.Count; i++)
                    {
                        if (decimal.Parse(dv3[i][1].ToString()) > new decimal(0))
                        {
                            m++;
                            dRow = IncomeTable.NewRow();
                            dRow["EMPCODE"] = dv3[i][0].ToString();
                            EMPInfo.EMPCODE = dv3[i][0].ToString();
                            EMP.Load(EMPInfo);
                            dRow["NAME1"] = "    " + m.ToString() + "、" + EMPInfo.EMPNAME;
                            dRow["RECORDNO1"] = dv3[i][1].ToString();
                            dRow["RECORDMN1"] = string.Format("{0:F2}", decimal.Parse(dv3[i][2].ToString()));
                            dRow["SERVERID"] = dv3[i]["SERVERID"].ToString();
                            j1 += System.Convert.ToDecimal(dRow["RECORDNO1"]);
                            j2 += System.Convert.ToDecimal(dRow["RECORDMN1"]);
                            IncomeTable.Rows.Add(dRow);
                        }
                    }
                    dRow = IncomeTable.NewRow();
                    dRow["NAME1"] = " " + GetAreaName(aj.ToString(), aj);
                    dRow["RECORDNO1"] = j1.ToString();
                    dRow["RECORDMN1"] = String.Format("{0:F2}", j2);
                    dRow["SERVERID"] = aj.ToString();
                    // Subtotal inserted above this area's employee rows; the method ends with
                    // sections five to seven present only when their queries returned data.
                    IncomeTable.Rows.InsertAt(dRow, IncomeTable.Rows.Count - m);
                }
            }
        }
	}
}
