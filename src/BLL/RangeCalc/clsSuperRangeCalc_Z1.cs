/*
 * Computes a ten-column grid of summed amounts for a report, with one row for each pairing of
 * income category and region, and also one extra value per region. The constructor fixes the year
 * suffix used in table names and builds a SQL region filter. Calc then calls FillIndex to lay out
 * the rows. Next, FillData (main list) or FillData_2 (other lists) fills the leaf cells by running
 * grouped SQL and summing the results through MyXTable's DataTable.Compute filters. SumRowAndCol
 * derives the subtotal rows and columns, and FillExtro computes the per-region extra column before
 * everything is packed into a clsReportData. Every query reads the shared fields _year,
 * _dqdmFilter, _gljc and _listType, and the row layout must stay category-major so the block
 * arithmetic in SumRowAndCol and FillExtro lines up.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using DataAcc;
using BLL.RangeCalc.Explain;
using CommonLib;
using BLL.RangeCalc;

namespace BLL.RangeCalc
{
	/// <summary>
	/// clsSuperRangeCalc_Z1 计算主城区账表
	/// </summary>
	public class clsSuperRangeCalc_Z1: ISuperRangeCalc
	{
        /// <summary>
        /// Only passed on to the clsReportData built in Calc.
        /// </summary>
        string _bName = string.Empty;
        /// <summary>
        /// Appended to every table name (T_DQ_, T_JB1_2S_ and so on), so it selects which year's
        /// tables all queries read.
        /// </summary>
        string _year = string.Empty;
        /// <summary>
        /// Root region code, trimmed. With _gljc 0 it is the only region reported, and otherwise it
        /// is the prefix every selected code must start with.
        /// </summary>
        string _dqdm = string.Empty;
        /// <summary>
        /// Number of extra two-character code segments allowed below the root. 0 means no region
        /// query is made and only the root row set is produced.
        /// </summary>
        int _gljc = 0;
        /// <summary>
        /// Main selects 19-block main-list processing (FillData, three tables). Any other value
        /// goes through FillData_2, and SumRowAndCol only handles Main and Attach.
        /// </summary>
        enumListType _listType = enumListType.ShouRuLeiBie_Main;

        /// <summary>
        /// SQL WHERE fragment built once in the constructor and reused by FillIndex, FillData,
        /// FillData_2 and FillExtro whenever _gljc is not 0.
        /// </summary>
        string _dqdmFilter = string.Empty; 

		#region ISuperRangeCalc 成员

        public clsSuperRangeCalc_Z1(string aBName, string aYear, string aRootDQDM,enumListType aListType,
            int aGLJC, enumQSLX aQSLX, bool aIsLastYear)
        {
            _bName = aBName;

            // Because _year is appended to every table name, this flag switches all reads to the
            // "_sn" tables.
            if (aIsLastYear)
            {
                _year = aYear + "_sn";
            }
            else
            {
                _year = aYear;
            }

            _dqdm = aRootDQDM.Trim();
            _gljc = aGLJC;
            _listType = aListType;

            // Root "00" has no prefix, so only the length test applies. Example with _gljc 2: the
            // zero count is 8-(1*2)=6, giving "(LEN(RTRIM(PDQDM))<=4 OR PDQDM LIKE '%000000')".
            if (_dqdm == "00")
            {
                StringBuilder tempBuilder = new StringBuilder();
                // StringBuilder.Append with a negative repeat count throws
                // ArgumentOutOfRangeException. With _gljc 0 the count here is 8+2=10.
                tempBuilder.Append('0', 8 - (_gljc - 1) * 2);
                _dqdmFilter = " (LEN(RTRIM(PDQDM))<=" + (_gljc * 2).ToString() + " OR PDQDM LIKE '%" +
                    tempBuilder.ToString() + "') ";
            }
            else
            {
                StringBuilder tempBuilder = new StringBuilder();
                // Example root "11" with _gljc 1: zeros = 8-(2+0)=6, giving "PDQDM LIKE '11%' AND
                // (LEN(RTRIM(PDQDM))<=4 OR PDQDM LIKE '%000000')". For root length 6 with _gljc 2
                // the count is 0, so the pattern becomes '%' and matches every code under the
                // prefix.
                tempBuilder.Append('0', 8 - (_dqdm.Length + (_gljc - 1) * 2));
                // Single quotes in the root code are doubled before it is embedded in the SQL
                // literal.
                _dqdmFilter = " PDQDM LIKE '" + _dqdm.Replace("'", "''") + "%' AND (LEN(RTRIM(PDQDM))<=" +
                    (_dqdm.Length + _gljc * 2).ToString() + " OR PDQDM LIKE '%" + tempBuilder.ToString() + "') ";
            }
        }


        /// <summary>
        /// Runs strSql and appends one entry per row to each of the three lists in lockstep, so
        /// position k in every list describes the same region row.
        /// </summary>
        private void ReadIndexToArray(string strSql, ArrayList aKey, ArrayList aCaption, ArrayList aDQDM)
        {
            OleDataAcc da = null;
            IDataReader dr = null;

            string key = string.Empty;

            try
            {
                da = new OleDataAcc(ConstString.GetConnectString());
                dr = da.GetDataReader(strSql);

                while (dr.Read())
                {
                    // The key is trimmed, so later comparisons and the dqdm array carry no
                    // padding.
                    key = dr.GetString(0).Trim();
                    aKey.Add(key);
                    // The "00" code gets the fixed caption "全国" instead of the name stored in the
                    // second column.
                    if (key.Length == 2 && key == "00")
                    {
                        aCaption.Add("全国");
                    }
                    else
                    {
                        aCaption.Add(dr.GetString(1));
                    }
                    // The third column is added untrimmed, unlike the key.
                    aDQDM.Add(dr.GetString(2));
                }
            }
            catch (Exception ex)
            {
                // The exception is handed to ManageException and not rethrown, so the caller
                // continues with whatever rows were read, possibly none, which yields an empty
                // report.
                CommonLib.clsManageException.ManageException(ex);
            }
            finally
            {
                // The reader is closed before the data access object is disposed, and both are
                // released even when the query failed.
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                    dr = null;
                }

                if (da != null)
                {
                    da.Dispose();
                    da = null;
                }
            }
        }



        /// <summary>
        /// Produces four parallel arrays with one entry per report row. They are ordered
        /// category-major: every region for the first category, then every region for the next, and
        /// so on.
        /// </summary>
        private void FillIndex(out string[] key, out string[] caption, out int[] index, out string[] dqdm)
        {
            string iSql = string.Empty;
            key = null;
            caption = null;
            index = null;
            dqdm = null;

            // When _gljc is 0 or below, iSql stays empty, no region query runs, and the root
            // region alone is used further down.
            if (_gljc > 0)
            {
                // PDQDM is selected again as a third column so ReadIndexToArray can read three
                // columns. ORDER BY PDQDM fixes the region order inside every category block.
                iSql = "SELECT PDQDM,PMC,PDQDM as PDQDM1 FROM T_DQ_" + _year + " WHERE (" + _dqdmFilter + ") ORDER BY PDQDM";
            }

            ArrayList temp_Key = new ArrayList();
            ArrayList temp_Caption = new ArrayList();
            ArrayList temp_DQDM = new ArrayList();

            if (iSql.Length > 0)
            {
                ReadIndexToArray(iSql, temp_Key, temp_Caption, temp_DQDM);
            }

            ArrayList arKey = new ArrayList();
            ArrayList arCaption = new ArrayList();
            ArrayList arDQDM = new ArrayList();

            //反射收入类别
            bool isMain = (_listType == enumListType.ShouRuLeiBie_Main);
            // srInfo's key order defines the block order. SumRowAndCol assumes block b is the b-th
            // category returned here.
            clsSRLBListInfo srInfo = clsSRLBListInfo.GetSRLBListInfo(isMain);

            if (_gljc > 0)
            {
                // Example: 19 categories and 3 regions give 57 rows, and category 2, region 1 sits
                // at 2*3+1=7.
                index = new int[srInfo.GetKeyCount() * temp_Key.Count];

                for (int i = 0; i < srInfo.GetKeyCount(); i++)
                {
                    for (int j = 0; j < temp_Key.Count; j++)
                    {
                        // The key is the category's Index as a string. FillData and FillData_2
                        // switch on this text to decide which fields feed the row.
                        arKey.Add(srInfo.GetKeyAt(i).Index.ToString());
                        arCaption.Add(temp_Caption[j].ToString());
                        // The row's region code comes from the trimmed key list, not from the
                        // untrimmed third column.
                        arDQDM.Add(temp_Key[j].ToString());
                        index[i * temp_Key.Count + j] = srInfo.GetKeyAt(i).Index;
                    }
                }
            }
            else
            {
                // One row per category, all sharing the root code and its name, so SumRowAndCol
                // sees a block size of 1.
                index = new int[srInfo.GetKeyCount()];
                clsDQExplain dqExtro = new clsDQExplain(_year);
                // The caption is looked up through clsDQExplain for the root code in the same
                // year's tables.
                string dqName = dqExtro.GetExplainByCode(_dqdm);

                for (int i = 0; i < srInfo.GetKeyCount(); i++)
                {
                    arKey.Add(srInfo.GetKeyAt(i).Index.ToString());
                    arCaption.Add(dqName);
                    arDQDM.Add(_dqdm);
                    index[i] = srInfo.GetKeyAt(i).Index;
                }
            }
           
            // The ArrayLists are converted to typed arrays. All three have the same length as
            // index.
            key = (string[])arKey.ToArray(typeof(string));
            caption = (string[])arCaption.ToArray(typeof(string));
            dqdm = (string[])arDQDM.ToArray(typeof(string));
            

        }

        /// <summary>
        /// Builds the aggregate part of a SELECT list. Each field of the table, as listed by
        /// clsJBExplain, becomes ",SUM(field) AS alias". The leading comma lets the result follow
        /// the group-by columns directly.
        /// </summary>
        private string BuildSumField(string aTableName)
        {
            clsJBExplain jbExplain = new clsJBExplain(_year);
            StringBuilder sumBuilder = new StringBuilder();
            string[] fields = jbExplain.GetFieldsByTableName(aTableName);

            foreach (string field in fields)
            {
                sumBuilder.Append(",SUM(").Append(field).Append(") AS ");
                sumBuilder.Append(jbExplain.GetIntroNameByFieldName(aTableName, field));
            }

            // Tables 1 and 2 also expose a PJYSR_ZC sum, which FillData case "13" and FillData_2
            // case "12" read.
            if (aTableName == "T_JB1_2" || aTableName == "T_JB2_2")
            {
                sumBuilder.Append(",SUM(PJYSR_ZC) AS PJYSR_ZC");
            }

            return sumBuilder.ToString();
        }

        /// <summary>
        /// Wraps one grouped DataTable and answers SUM queries over it. The rows chosen depend on
        /// the table number passed to the constructor and the region set by SetDQDM.
        /// </summary>
        private class MyXTable
        {
            private DataTable _dt = null;
            //表id
            private int _jbh = 0;
            /// <summary>
            /// Region suffix appended to every filter. It stays empty until SetDQDM is called, so
            /// until then sums span all regions in the table.
            /// </summary>
            private string _dqdm = string.Empty;

            public MyXTable(DataTable dt,int JBH)
            {
                _dt = dt;
                _jbh = JBH;
            }

            public void SetDQDM(string dqdm)
            {
                // The suffix persists across calls. Each caller must set it before computing a
                // row, or the previous row's region is reused. Trim in the expression matches
                // codes stored with trailing spaces.
                _dqdm = " and trim(dqdm)='" + dqdm.Trim().Replace("'", "''") + "'";
            }

            /// <summary>
            /// DataTable.Compute returns DBNull when no row matches a SUM. That case becomes 0 with
            /// the flag cleared, so callers can tell "no data" from a real zero.
            /// </summary>
            decimal ToDecimal(object o,ref bool notIsNull)
            {
                if (o == null || o == DBNull.Value)
                {
                    notIsNull = false;
                    return 0;
                }
                // The flag is set on both paths, so a reused flag variable never keeps a value
                // from an earlier call.
                notIsNull = true;
            
                return Convert.ToDecimal(o);
            }


            /// <summary>
            /// The literals in these filters must match how the SQL grouped PLSGXDM. r2 and r3
            /// expect the full code, as FillData_2 and the attach branch of FillExtro produce.
            /// </summary>
            public decimal r2(string aFieldName,ref bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";

                // In DataTable expression syntax, "like '*1'" matches any lsgx ending in 1, for
                // example '11' or '21'.
                if (_jbh == 1)
                {
                    //在1表r2定义下，所有city开头的科目，合计到r2行
                    return ToDecimal(_dt.Compute(strCompute, "fl='2' and lsgx like '*1'" + _dqdm),ref notIsNull);
                }
                else 
                {
                    return ToDecimal(_dt.Compute(strCompute, "lsgx='11'" + _dqdm),ref notIsNull);//2表 只有g11待合并的收入
                }
            }

            public decimal r3(string aFieldName,ref bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    // Table 1 picks fl 3 rows whose code ends in 1. Table 2 uses the fixed code
                    // '21'.
                    return ToDecimal(_dt.Compute(strCompute, "fl='3' and lsgx like '*1'" + _dqdm),ref notIsNull);
                }
                else
                { 
                    return ToDecimal(_dt.Compute(strCompute , "lsgx='21'" + _dqdm),ref notIsNull); //2表 只有g21待合并的收入
                }
            }

            /// <summary>
            /// Used by FillExtro for the non-main list. Both tables sum codes '11' and '21', with
            /// table 1 further limited to fl 1.
            /// </summary>
            public decimal ex_2(string aFieldName, ref bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(strCompute, "(lsgx='11' or lsgx='21') and fl=1" + _dqdm), ref notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(strCompute, "(lsgx='11' or lsgx='21')" + _dqdm), ref notIsNull); 
                }
            }



            /// <summary>
            /// With FillData's LEFT(PLSGXDM,1) grouping, table 2's lsgx is a single character, so
            /// '1' here matches the whole first-digit group.
            /// </summary>
            public decimal r5(string aFieldName,ref bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";

                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(strCompute, "fl='2'" + _dqdm),ref notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(strCompute, "lsgx='1'" + _dqdm),ref notIsNull);
                }
            }

            /// <summary>
            /// Same as r5, but with fl 3 for table 1 and first digit '2' for table 2.
            /// </summary>
            public decimal r6(string aFieldName,ref bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(strCompute, "fl='3'" + _dqdm),ref notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(strCompute, "lsgx='2'" + _dqdm),ref notIsNull);
                }
            }
            
            /// <summary>
            /// No table-number branch. The filters r8, r9 and r10 use full codes '14', '24' and
            /// '25', which only table 3's full-code grouping provides.
            /// </summary>
            public decimal r8(string aFieldName,ref bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                return ToDecimal(_dt.Compute(strCompute, "lsgx='14'" + _dqdm),ref notIsNull);
            }

            public decimal r9(string aFieldName,ref bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                return ToDecimal(_dt.Compute(strCompute, "lsgx='24'" + _dqdm),ref notIsNull);
            }

            public decimal r10(string aFieldName,ref bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                return ToDecimal(_dt.Compute(strCompute, "lsgx='25'" + _dqdm),ref notIsNull);
            }
            
            /// <summary>
            /// Used by FillExtro for the main list. Table 1 and table 2 sum first-digit groups '1'
            /// and '2' (table 1 only where fl is 1). Any other table number falls through to codes
            /// 14, 24 and 25.
            /// </summary>
            public decimal ex_1(string aFieldName, ref bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    //增加1表扩展行
                    return ToDecimal(_dt.Compute(strCompute, "(lsgx='1' or lsgx='2') and fl=1" + _dqdm), ref notIsNull); //收入逐级递减，RTRIM(PDQDM)=_dqdm a01_1
                }
                else if (_jbh == 2)
                {
                    return ToDecimal(_dt.Compute(strCompute, "(lsgx='1' or lsgx='2')" + _dqdm), ref notIsNull); 
                }
                //增加3表扩展行
                return ToDecimal(_dt.Compute(strCompute, "(lsgx='14' or lsgx='24' or lsgx='25')" + _dqdm), ref notIsNull); 
            }

            /// <summary>
            /// Takes a caller-supplied filter. FillData uses it to select table 1 rows by fl alone,
            /// across every lsgx group.
            /// </summary>
            public decimal ex(string aFieldName, string filter, ref bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                return ToDecimal(_dt.Compute(strCompute, filter + _dqdm), ref notIsNull); 
            }
        }
        
        /// <summary>
        /// Main-list fill. For each row it computes only leaf columns 4, 5, 7, 8 and 9 from the
        /// category key. The derived columns and subtotal rows are left for SumRowAndCol.
        /// </summary>
        private void FillData(string[] key, string[] dqdm, decimal[,] data, bool[,] notIsNull)
        {
            string iSql = string.Empty;
            string[] arrSql = new string[3];
            string[] arrTable = new string[3];

            /*************取得数据****************/
            DataSet ds = null;

            //反射收入类别
            bool isMain = (_listType == enumListType.ShouRuLeiBie_Main);
            clsSRLBListInfo srInfo =null;
            srInfo = clsSRLBListInfo.GetSRLBListInfo(isMain);

            // With _gljc 0, only the root code is matched exactly, instead of using the range
            // filter.
            if (_gljc == 0)
            {
                iSql = " WHERE PDQDM = '" + _dqdm.Trim().Replace("'", "''") + "' ";
                int temp = key.Length / srInfo.GetKeyCount();
            }
            else
            {
                iSql = " WHERE (" + _dqdmFilter + ")";
            }

            // Tables a and b group by the first character of PLSGXDM, so lsgx is '1' or '2', which
            // matches r5 and r6. Table c keeps the full code for r8, r9 and r10.
            arrSql[0] = "SELECT PDQDM AS DQDM,PFL AS FL,LEFT(PLSGXDM,1) AS LSGX"
                + BuildSumField("T_JB1_2") + " FROM T_JB1_2S_" + _year + iSql + " GROUP BY PDQDM,PFL,LEFT(PLSGXDM,1)";
            arrTable[0] = "a";

            arrSql[1] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX"
                + BuildSumField("T_JB2_2") + " FROM T_JB2_2S_" + _year + iSql + " GROUP BY PDQDM,LEFT(PLSGXDM,1)";
            arrTable[1] = "b";

            arrSql[2] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX"
                + BuildSumField("T_JB3_2") + " FROM T_JB3_2S_" + _year + iSql + " GROUP BY PDQDM,PLSGXDM";
            arrTable[2] = "c";

            // These flags are shared by every case and call. Reuse works because each MyXTable
            // call overwrites the flag it is given.
            bool yn1 = false;
            bool yn2 = false;
            bool yn3 = false;

            bool yn4 = false;
            bool yn5 = false;
            bool yn6 = false;
            bool yn7 = false;
            bool yn8 = false;

            // Tables come back in array order, so Tables[0], [1] and [2] are a, b and c.
            ds = GetDataSet(arrSql, arrTable);

            MyXTable table1 = new MyXTable(ds.Tables[0], 1);
            MyXTable table2 = new MyXTable(ds.Tables[1], 2);
            MyXTable table3 = new MyXTable(ds.Tables[2], 3);

            // The region filter is reset on every table for each row, since MyXTable keeps the
            // last one set.
            for (int i = 0; i < key.Length; i++)
            {
                table1.SetDQDM(dqdm[i].Trim());
                table2.SetDQDM(dqdm[i].Trim());
                table3.SetDQDM(dqdm[i].Trim());

                // Keys with no case here (such as subtotal categories) keep 0 and false until
                // SumRowAndCol overwrites the subtotal blocks.
                switch (key[i])
                {
                    case "4": //01
                        // Column 4 adds table 1's fl 2 sum over every lsgx to table 2's
                        // first-digit-'1' sum. Column 5 below is the same with fl 3 and first
                        // digit '2'.
                        data[i, 4] = table1.ex("X3", "fl='2'", ref yn1) + table2.r5("X3", ref yn2);
                        notIsNull[i, 4] = yn1 || yn2;

                        data[i, 5] = table1.ex("X3", "fl='3'", ref yn1) + table2.r6("X3", ref yn2);
                        notIsNull[i, 5] = yn1 || yn2;

                        // Columns 7, 8 and 9 come only from table 3, using codes 14, 24 and 25.
                        data[i, 7] = table3.r8("x3", ref yn1);
                        notIsNull[i, 7] = yn1;

                        data[i, 8] = table3.r9("x3", ref yn1);
                        notIsNull[i, 8] = yn1;

                        data[i, 9] = table3.r10("x3", ref yn1);
                        notIsNull[i, 9] = yn1;
                        break;

                    case "5": //02
                        data[i, 4] = table1.ex("X17", "fl='2'", ref yn1) + table2.r5("x16", ref yn2);
                        notIsNull[i, 4] = yn1 || yn2;

                        data[i, 5] = table1.ex("X17", "fl='3'", ref yn1) + table2.r6("X16", ref yn2);
                        notIsNull[i, 5] = yn1 || yn2;

                        data[i, 7] = table3.r8("x14", ref yn1);
                        notIsNull[i, 7] = yn1;

                        data[i, 8] = table3.r9("x14", ref yn1);
                        notIsNull[i, 8] = yn1;

                        data[i, 9] = table3.r10("x14", ref yn1);
                        notIsNull[i, 9] = yn1;
                        break;

                    case "6": //03
                        data[i, 4] = table1.ex("X4", "fl='2'", ref yn1);
                        notIsNull[i, 4] = yn1;

                        data[i, 5] = table1.ex("X4", "fl='3'", ref yn1);
                        notIsNull[i, 5] = yn1;
                        break;

                    case "7": //04
                        data[i, 4] = table1.ex("X5", "fl='2'", ref yn1) + table2.r5("x4", ref yn2);
                        notIsNull[i, 4] = yn1 || yn2;

                        data[i, 5] = table1.ex("X5", "fl='3'", ref yn1) + table2.r6("X4", ref yn2);
                        notIsNull[i, 5] = yn1 || yn2;

                        data[i, 7] = table3.r8("x4", ref yn1);
                        notIsNull[i, 7] = yn1;

                        data[i, 8] = table3.r9("x4", ref yn1);
                        notIsNull[i, 8] = yn1;

                        data[i, 9] = table3.r10("x4", ref yn1);
                        notIsNull[i, 9] = yn1;
                        break;

                    case "9": //05
                        data[i, 4] = table1.ex("X6", "fl='2'", ref yn1) + table2.r5("x5", ref yn2);
                        notIsNull[i, 4] = yn1 || yn2;

                        data[i, 5] = table1.ex("X6", "fl='3'", ref yn1) + table2.r6("X5", ref yn2);
                        notIsNull[i, 5] = yn1 || yn2;

                        data[i, 7] = table3.r8("x5", ref yn1);
                        notIsNull[i, 7] = yn1;

                        data[i, 8] = table3.r9("x5", ref yn1);
                        notIsNull[i, 8] = yn1;

                        data[i, 9] = table3.r10("x5", ref yn1);
                        notIsNull[i, 9] = yn1;
                        break;

                    // This category fills only columns 5, 8 and 9. Columns 4 and 7 stay 0 and
                    // false.
                    case "10": //06

                        data[i, 5] = table1.ex("X7", "fl='3'", ref yn1) + table2.r6("X6", ref yn2);
                        notIsNull[i, 5] = yn1 || yn2;

                        data[i, 8] = table3.r9("x6", ref yn1);
                        notIsNull[i, 8] = yn1;

                        data[i, 9] = table3.r10("x6", ref yn1);
                        notIsNull[i, 9] = yn1;
                        break;

                    case "11": //7
                        data[i, 4] = table1.ex("X8", "fl='2'", ref yn1) + table2.r5("X7", ref yn2);
                        notIsNull[i, 4] = yn1 || yn2;

                        data[i, 5] = table1.ex("X8", "fl='3'", ref yn1) + table2.r6("X7", ref yn2);
                        notIsNull[i, 5] = yn1 || yn2;

                        data[i, 8] = table3.r9("x7", ref yn1);
                        notIsNull[i, 8] = yn1;

                        data[i, 9] = table3.r10("x7", ref yn1);
                        notIsNull[i, 9] = yn1;
                        break;

                    case "12": //09
                        data[i, 7] = table3.r8("x8", ref yn1);
                        notIsNull[i, 7] = yn1;

                        data[i, 8] = table3.r9("x8", ref yn1);
                        notIsNull[i, 8] = yn1;
                        break;

                    case "13": //10
                        //判断项目数据来源 
                        decimal d1 = table1.ex("PJYSR_ZC", "fl=2", ref yn1);
                        decimal d2 = table2.r5("PJYSR_ZC", ref yn2);

                        data[i, 4] = d1 + table1.ex("x16", "fl=2", ref yn3) + d2 + table2.r5("x15", ref yn4);
                        // Because of operator precedence, this evaluates as (yn1||yn3||yn2) ? true
                        // : yn4, which equals the OR of all four flags.
                        notIsNull[i, 4] = yn1 || yn3 || yn2 ? true : yn4;

                        d1 = table1.ex("PJYSR_ZC", "fl=3", ref yn1);
                        d2 = table2.r6("PJYSR_ZC", ref yn2);

                        data[i, 5] = d1 + table1.ex("x16", "fl=3", ref yn3) + d2 + table2.r6("x15", ref yn4);
                        notIsNull[i, 5] = yn1 || yn3 || yn2 ? true : yn4;

                        data[i, 7] = table3.r8("x11", ref yn1);
                        notIsNull[i, 7] = yn1;


                        data[i, 8] = table3.r9("x11", ref yn1);
                        notIsNull[i, 8] = yn1;
                        break;

                    case "14": //11
                        data[i, 9] = table3.r10("x8", ref yn1);
                        notIsNull[i, 9] = yn1;
                        break;

                    case "15": //13
                        data[i, 4] = table1.ex("x15", "fl=2", ref yn1) + table2.r5("x14", ref yn2);
                        notIsNull[i, 4] = yn1 || yn2;

                        data[i, 5] = table1.ex("x15", "fl=3", ref yn1) + table2.r6("x14", ref yn2);
                        notIsNull[i, 5] = yn1 || yn2;

                        data[i, 7] = table3.r8("x13", ref yn1);
                        notIsNull[i, 7] = yn1;

                        data[i, 8] = table3.r9("x13", ref yn1);
                        notIsNull[i, 8] = yn1;

                        data[i, 9] = table3.r10("x13", ref yn1);
                        notIsNull[i, 9] = yn1;
                        break;

                    case "16": //14
                        data[i, 4] = table2.r5("f2", ref yn1);
                        notIsNull[i, 4] = yn1;

                        data[i, 5] = table2.r6("f2", ref yn1);
                        notIsNull[i, 5] = yn1;
                        break;

                    case "17": //15
                        data[i, 4] = table1.ex("x9", "fl=2", ref yn1) + table2.r5("x8", ref yn2);
                        notIsNull[i, 4] = yn1 || yn2;

                        data[i, 5] = table1.ex("x9", "fl=3", ref yn1) + table2.r6("x8", ref yn2);
                        notIsNull[i, 5] = yn1 || yn2;

                        data[i, 7] = table3.r8("x9", ref yn1);
                        notIsNull[i, 7] = yn1;

                        data[i, 8] = table3.r9("x9", ref yn1);
                        notIsNull[i, 8] = yn1;

                        data[i, 9] = table3.r10("x9", ref yn1);
                        notIsNull[i, 9] = yn1;
                        break;

                    case "18": //16
                        data[i, 4] = table1.ex("x10", "fl=2", ref yn1) + table2.r5("x9", ref yn2);
                        notIsNull[i, 4] = yn1 || yn2;

                        data[i, 5] = table1.ex("x10", "fl=3", ref yn1) + table2.r6("x9", ref yn2);
                        notIsNull[i, 5] = yn1 || yn2;

                        data[i, 7] = table3.r8("x10", ref yn1);
                        notIsNull[i, 7] = yn1;

                        data[i, 8] = table3.r9("x10", ref yn1);
                        notIsNull[i, 8] = yn1;

                        data[i, 9] = table3.r10("x10", ref yn1);
                        notIsNull[i, 9] = yn1;
                        break;

                    case "19"://17
                        // A signed combination: x12 + x14 - x15 - x16 from table 1, plus x11 + x13
                        // - x14 - x15 from table 2. Example: 100+20-5-3+40+10-2-1 = 159.
                        data[i, 4] = table1.ex("x12", "fl=2", ref yn4) + table1.ex("x14", "fl=2", ref yn1) - table1.ex("x15", "fl=2", ref yn2) - table1.ex("x16", "fl=2", ref yn3)
                            + table2.r5("x11", ref yn5) + table2.r5("x13", ref yn6) - table2.r5("x14", ref yn7) - table2.r5("x15", ref yn8);
                        // The cell counts as present if any of the eight sums matched a row.
                        notIsNull[i, 4] = (yn1 || yn2 || yn3 || yn5 || yn6 || yn7 || yn8) ? true : yn4;

                        data[i, 5] = table1.ex("x12", "fl=3", ref yn4) + table1.ex("x14", "fl=3", ref yn1) - table1.ex("x15", "fl=3", ref yn2) - table1.ex("x16", "fl=3", ref yn3)
                            + table2.r6("x11", ref yn5) + table2.r6("x13", ref yn6) - table2.r6("x14", ref yn7) - table2.r6("x15", ref yn8);
                        notIsNull[i, 5] = (yn1 || yn2 || yn3 || yn5 || yn6 || yn7 || yn8) ? true : yn4;

                        data[i, 7] = table3.r8("x12", ref yn1) - table3.r8("x13", ref yn2);
                        notIsNull[i, 7] = yn1 || yn2;

                        data[i, 8] = table3.r9("x12", ref yn1) - table3.r9("x13", ref yn2);
                        notIsNull[i, 8] = yn1 || yn2;

                        // Column 9 also adds x11, unlike columns 7 and 8.
                        data[i, 9] = table3.r10("x12", ref yn1) - table3.r10("x13", ref yn2) + table3.r10("x11", ref yn3);
                        notIsNull[i, 9] = yn1 || yn2 || yn3;
                        break;
                }
            }

            //释放资源
            ds.Dispose();
            // The DataSet is released once every row has been computed.
            ds = null;
        }


        /// <summary>
        /// Fill for lists other than main. It uses only tables 1 and 2, grouped by the full
        /// PLSGXDM, and writes leaf columns 1 and 2, which SumRowAndCol then adds into column 0.
        /// </summary>
        private void FillData_2(string[] key, string[] dqdm, decimal[,] data, bool[,] notIsNull)
        {
            string iSql = string.Empty;
            string[] arrSql = new string[2];
            string[] arrTable = new string[2];

            /*************取得数据****************/
            DataSet ds = null;

            //反射收入类别
            bool isMain = (_listType == enumListType.ShouRuLeiBie_Main);
            clsSRLBListInfo srInfo = null;
            srInfo = clsSRLBListInfo.GetSRLBListInfo(isMain);

            if (_gljc == 0)
            {
                // As in FillData, _gljc 0 restricts every query to the exact root code.
                iSql = " WHERE PDQDM = '" + _dqdm.Trim().Replace("'", "''") + "' ";
                int temp = key.Length / srInfo.GetKeyCount();
            }
            else
            {
                iSql = " WHERE (" + _dqdmFilter + ")";
            }

            // Grouping by the full code makes lsgx values like '11' and '21', which r2 and r3 test
            // for.
            arrSql[0] = "SELECT PDQDM AS DQDM,PFL AS FL,PLSGXDM AS LSGX"
               + BuildSumField("T_JB1_2") + " FROM T_JB1_2S_" + _year + iSql + " GROUP BY PDQDM,PFL,PLSGXDM";
            arrTable[0] = "a";

            arrSql[1] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX"
                + BuildSumField("T_JB2_2") + " FROM T_JB2_2S_" + _year + iSql + " GROUP BY PDQDM,PLSGXDM";
            arrTable[1] = "b";

            // As in FillData, each flag is overwritten by the call it is passed to, so reuse
            // across cases is harmless.
            bool yn1 = false;//01

            bool yn3 = false;//02
            bool yn7 = false;

            bool yn2 = false;//11
            bool yn8 = false;

            bool yn9 = false;//17
            bool yn11 = false;//17
            bool yn13 = false;//17
            bool yn15 = false;//17

            bool yn17 = false;

            ds = GetDataSet(arrSql, arrTable);

            MyXTable table1 = new MyXTable(ds.Tables[0], 1);
            MyXTable table2 = new MyXTable(ds.Tables[1], 2);

            for (int i = 0; i < key.Length; i++)
            {
                table1.SetDQDM(dqdm[i].Trim());
                table2.SetDQDM(dqdm[i].Trim());

                // The key-to-field mapping differs from FillData's. For example, key "12" here
                // reads PJYSR_ZC, where FillData reads x8.
                switch (key[i])
                {

                    case "4":
                        // Column 1 takes table 1's fl 2 rows with codes ending in 1, plus table
                        // 2's code '11'. Column 2 uses fl 3 and code '21'.
                        data[i, 1] = table1.r2("X3", ref yn1) + table2.r2("X3", ref yn2);//03
                        notIsNull[i, 1] = yn1 || yn2;

                        data[i, 2] = table1.r3("X3", ref yn1) + table2.r3("X3", ref yn2);//04
                        notIsNull[i, 2] = yn1 || yn2;

                        break;
                    case "5"://02
                        data[i, 1] = table1.r2("X17", ref yn1) + table2.r2("X16", ref yn2);
                        notIsNull[i, 1] = yn1 || yn2;

                        data[i, 2] = table1.r3("X17", ref yn1) + table2.r3("X16", ref yn2);
                        notIsNull[i, 2] = yn1 || yn2;

                        break;

                    case "6"://03  
                        data[i, 1] = table1.r2("X4", ref yn1);
                        notIsNull[i, 1] = yn1;

                        data[i, 2] = table1.r3("X4", ref yn1);
                        notIsNull[i, 2] = yn1;

                        break;

                    case "7"://04
                        data[i, 1] = table1.r2("X5", ref yn1) + table2.r2("X4", ref yn2);
                        notIsNull[i, 1] = yn1 || yn2;

                        data[i, 2] = table1.r3("X5", ref yn1) + table2.r3("X4", ref yn2);
                        notIsNull[i, 2] = yn1 || yn2;

                        break;

                    case "9"://05
                        data[i, 1] = table1.r2("X6", ref yn1) + table2.r2("X5", ref yn2);
                        notIsNull[i, 1] = yn1 || yn2;

                        data[i, 2] = table1.r3("X6", ref yn1) + table2.r3("X5", ref yn2);
                        notIsNull[i, 2] = yn1 || yn2;

                        break;

                    case "10"://06
                        data[i, 2] = table1.r3("X7", ref yn1) + table2.r3("X6", ref yn2);
                        notIsNull[i, 2] = yn1 || yn2;

                        break;
                    case "11"://07
                        data[i, 1] = table1.r2("X8", ref yn1) + table2.r2("X7", ref yn2);
                        notIsNull[i, 1] = yn1 || yn2;

                        data[i, 2] = table1.r3("X8", ref yn1) + table2.r3("X7", ref yn2);
                        notIsNull[i, 2] = yn1 || yn2;
                        break;

                    case "12"://09
                        // Adds the PJYSR_ZC sums from both tables to table 1's x16 and table 2's
                        // x15.
                        data[i, 1] = table1.r2("PJYSR_ZC", ref yn1) + table1.r2("x16", ref yn7) + table2.r2("PJYSR_ZC", ref yn2) + table2.r2("x15", ref yn8);
                        notIsNull[i, 1] = yn1 || yn7 || yn2 ? true : yn8;

                        data[i, 2] = table1.r3("PJYSR_ZC", ref yn1) + table1.r3("x16", ref yn7) + table2.r3("PJYSR_ZC", ref yn2) + table2.r3("x15", ref yn8);
                        notIsNull[i, 2] = yn1 || yn2 || yn7 ? true : yn8;

                        break;

                    case "13"://10
                        data[i, 1] = table1.r2("X15", ref yn1) + table2.r2("X14", ref yn2);
                        notIsNull[i, 1] = yn1 || yn2;

                        data[i, 2] = table1.r3("X15", ref yn1) + table2.r3("X14", ref yn2);
                        notIsNull[i, 2] = yn1 || yn2;

                        break;

                    case "14"://12
                        data[i, 2] = table2.r3("f2", ref yn1);
                        notIsNull[i, 2] = yn1;

                        break;

                    case "15"://13
                        data[i, 1] = table1.r2("X9", ref yn1) + table2.r2("X8", ref yn2);
                        notIsNull[i, 1] = yn1 || yn2;

                        data[i, 2] = table1.r3("X9", ref yn1) + table2.r3("X8", ref yn2);
                        notIsNull[i, 2] = yn1 || yn2;

                        break;

                    case "16"://14
                        data[i, 1] = table1.r2("X10", ref yn1) + table2.r2("X9", ref yn2);
                        notIsNull[i, 1] = yn1 || yn2;

                        data[i, 2] = table1.r3("X10", ref yn1) + table2.r3("X9", ref yn2);
                        notIsNull[i, 2] = yn1 || yn2;

                        break;

                    case "17"://17
                        // The same signed pattern as FillData key "19", applied to r2 (column 1)
                        // and r3 (column 2).
                        data[i, 1] = table1.r2("X12", ref yn9) + table1.r2("X14", ref yn1) - table1.r2("X15", ref yn3) - table1.r2("X16", ref yn7)
                            + table2.r2("X11", ref yn11) + table2.r2("X13", ref yn13) - table2.r2("X14", ref yn15) - table2.r2("X15", ref yn17);
                        notIsNull[i, 1] = yn1 || yn3 || yn7 || yn11 || yn13 || yn15 || yn17 ? true : yn9;

                        data[i, 2] = table1.r3("X12", ref yn9) + table1.r3("X14", ref yn1) - table1.r3("X15", ref yn3) - table1.r3("X16", ref yn7)
                            + table2.r3("X11", ref yn13) + table2.r3("X13", ref yn13) - table2.r3("X14", ref yn15) - table2.r3("X15", ref yn17);

                        notIsNull[i, 2] = yn1 || yn3 || yn7 || yn11 || yn13 || yn15 || yn17 ? true : yn9;
                        break;
                }
            }

            //释放资源
            ds.Dispose();
            ds = null;
        }

        #region SumRowAndCol 1、2表按行按列然后计算总计相关列及其行（注：全市区均为未合并数据，最后一次合并是在FillExtro里面）
        /// <summary>
        /// Works only on the grid's row layout. It relies on category-major blocks of equal size
        /// and on the block order given by srInfo.
        /// </summary>
        public void SumRowAndCol(decimal[,] data, bool[,] notIsNull)
        {
            int sz = 1;
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                #region 1表
                // sz is the region count per category block. Example: 57 rows / 19 = 3. Integer
                // division drops any remainder rows from the block sums.
                sz = data.GetLength(0) / 19;
                for (int i = 0; i < sz; i++)
                {
                    for (int j = 0; j < data.GetLength(1); j++)
                    {
                        // Blocks 2 and 7 must be computed before block 1, and block 1 before block
                        // 0, because each later line reads the earlier results. Example with sz 3:
                        // row 7 = rows 10+13+16+19.
                        data[2 * sz + i, j] = data[3 * sz + i, j] + data[4 * sz + i, j] + data[5 * sz + i, j] + data[6 * sz + i, j];
                        notIsNull[2 * sz + i, j] = true;
                        data[7 * sz + i, j] = data[8 * sz + i, j] + data[9 * sz + i, j] + data[10 * sz + i, j];
                        notIsNull[7 * sz + i, j] = true;
                        // Block 1 = block 2 + block 7 + blocks 11 and 12.
                        data[sz + i, j] = data[2 * sz + i, j] + data[7 * sz + i, j] + data[11 * sz + i, j] + data[12 * sz + i, j];
                        notIsNull[sz + i, j] = true;
                        // Block 0 takes block 1 plus blocks 13, 14, 16 and 18. Blocks 15 and 17
                        // are not added.
                        data[i, j] = data[sz + i, j] + data[13 * sz + i, j] + data[14 * sz + i, j] + data[16 * sz + i, j] + data[18 * sz + i, j];
                        notIsNull[i, j] = true;
                    }
                }

                // Column totals run after the row blocks, for every row, so subtotal rows get
                // their derived columns too. Columns 1 and 2 are set before column 0, which reads
                // them.
                for (int m = 0; m < data.GetLength(0); m++)
                {
                    data[m, 1] = data[m, 4] + data[m, 7];
                    notIsNull[m, 1] = true;
                    data[m, 2] = data[m, 5] + data[m, 8] + data[m, 9];
                    notIsNull[m, 2] = true;
                    data[m, 0] = data[m, 1] + data[m, 2];
                    notIsNull[m, 0] = true;
                    // Columns 3 and 6 are totals that overlap columns 1 and 2: 3 = 4+5 and 6 =
                    // 7+8.
                    data[m, 3] = data[m, 4] + data[m, 5];
                    notIsNull[m, 3] = true;
                    data[m, 6] = data[m, 7] + data[m, 8];
                    notIsNull[m, 6] = true;
                }
                #endregion
                // Returning here keeps the attach branch from running on main-list data.
                return;
            }
            // A list type that is neither Main nor Attach leaves data unchanged.
            if (_listType == enumListType.ShouRuLeiBie_Attach)
            {
                #region 2表
                // Attach lists use 17 blocks. Example: 34 rows / 17 = 2 regions.
                sz = data.GetLength(0) / 17;
                for (int i = 0; i < sz; i++)
                {
                    for (int j = 0; j < data.GetLength(1); j++)
                    {
                        data[2 * sz + i, j] = data[3 * sz + i, j] + data[4 * sz + i, j] + data[5 * sz + i, j] + data[6 * sz + i, j];
                        notIsNull[2 * sz + i, j] = true;
                        data[7 * sz + i, j] = data[8 * sz + i, j] + data[9 * sz + i, j] + data[10 * sz + i, j];
                        notIsNull[7 * sz + i, j] = true;
                        // Block 1 here = blocks 2, 7 and 11, without a fourth term.
                        data[sz + i, j] = data[2 * sz + i, j] + data[7 * sz + i, j] + data[11 * sz + i, j];
                        notIsNull[sz + i, j] = true;
                        // Block 0 adds blocks 12, 14 and 16 to block 1.
                        data[i, j] = data[sz + i, j] + data[12 * sz + i, j] + data[14 * sz + i, j] + data[16 * sz + i, j];
                        notIsNull[i, j] = true;
                    }
                }

                for (int m = 0; m < data.GetLength(0); m++)
                {
                    // Only column 0 is derived here, from columns 1 and 2, which FillData_2
                    // filled.
                    data[m, 0] = data[m, 1] + data[m, 2];
                    notIsNull[m, 0] = true;
                }
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// Computes one extra value per region and returns it as single-element ArrayLists, so
        /// callers can pass them straight to clsReportData.SetInfo.
        /// </summary>
        private void FillExtro(string[] key, string[] dqdm, out ArrayList extra, out ArrayList notIsNull)
        {
            extra = new ArrayList();
            notIsNull = new ArrayList();

            int sz = 1;
            int n = 0;
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                n = 19;
            }
            else
            {
                n = 17;
            }

            // sz is the region count. Because rows are category-major, the first sz dqdm entries
            // list each region once, in query order.
            sz = key.Length / n;

            string iSql = string.Empty;
            string[] arrSql;
            string[] arrTable;

            /*************取得数据****************/
            DataSet ds = null;


            //反射收入类别
            bool isMain = (_listType == enumListType.ShouRuLeiBie_Main);
            clsSRLBListInfo srInfo = clsSRLBListInfo.GetSRLBListInfo(isMain);

            if (_gljc == 0)
            {
                iSql = " WHERE PDQDM = '" + _dqdm.Trim().Replace("'", "''") + "' ";
            }
            else
            {
                iSql = " WHERE (" + _dqdmFilter + ")";
            }

            // These are the same queries FillData or FillData_2 run for the list type, so the lsgx
            // forms match what ex_1 and ex_2 test.
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                arrSql = new string[3];
                arrTable = new string[3];

                arrSql[0] = "SELECT PDQDM AS DQDM,PFL AS FL,LEFT(PLSGXDM,1) AS LSGX"
                    + BuildSumField("T_JB1_2") + " FROM T_JB1_2S_" + _year + iSql + " GROUP BY PDQDM,PFL,LEFT(PLSGXDM,1)";
                arrTable[0] = "a";

                arrSql[1] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX"
                    + BuildSumField("T_JB2_2") + " FROM T_JB2_2S_" + _year + iSql + " GROUP BY PDQDM,LEFT(PLSGXDM,1)";
                arrTable[1] = "b";

                arrSql[2] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX"
                    + BuildSumField("T_JB3_2") + " FROM T_JB3_2S_" + _year + iSql + " GROUP BY PDQDM,PLSGXDM";
                arrTable[2] = "c";
            }
            else
            {
                arrSql = new string[2];
                arrTable = new string[2];

                arrSql[0] = "SELECT PDQDM AS DQDM,PFL AS FL,PLSGXDM AS LSGX"
                    + BuildSumField("T_JB1_2") + " FROM T_JB1_2S_" + _year + iSql + " GROUP BY PDQDM,PFL,PLSGXDM";
                arrTable[0] = "a";

                arrSql[1] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX"
                    + BuildSumField("T_JB2_2") + " FROM T_JB2_2S_" + _year + iSql + " GROUP BY PDQDM,PLSGXDM";
                arrTable[1] = "b";
            }


            bool yn1 = false;
            bool yn2 = false;
            bool yn3 = false;

            ds = GetDataSet(arrSql, arrTable);

            MyXTable table1 = new MyXTable(ds.Tables[0], 1);
            MyXTable table2 = new MyXTable(ds.Tables[1], 2);

            // An sz-by-1 grid: one cell per region.
            decimal[,] iResult = new decimal[sz, 1];
            bool[,] iNotIsNull = new bool[sz, 1];

            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                MyXTable table3 = new MyXTable(ds.Tables[2], 3);
                for (int i = 0; i < sz; i++)
                {
                    table1.SetDQDM(dqdm[i]);
                    table2.SetDQDM(dqdm[i]);
                    table3.SetDQDM(dqdm[i]);
                    // Sums f1 across all three tables: table 1 fl 1 with first digits 1 or 2,
                    // table 2 with first digits 1 or 2, and table 3 codes 14, 24 and 25.
                    iResult[i, 0] = table1.ex_1("f1", ref yn1) + table2.ex_1("f1", ref yn2) + table3.ex_1("f1", ref yn3);
                    // The result equals the OR of the three flags.
                    iNotIsNull[i, 0] = yn1 || yn2 ? true : yn3;
                }
            }
            else
            {
                for (int i = 0; i < sz; i++)
                {
                    table1.SetDQDM(dqdm[i]);
                    table2.SetDQDM(dqdm[i]);
                    // Uses only codes '11' and '21' from both tables. Table 1 is further limited
                    // to fl 1.
                    iResult[i, 0] = table1.ex_2("f1", ref yn1) + table2.ex_2("f1", ref yn2);
                    iNotIsNull[i, 0] = yn1 ? true : yn2;
                }
            }

            // Each list holds exactly one element: the grid and its flag grid.
            extra.Add(iResult);
            notIsNull.Add(iNotIsNull);

            //释放资源
            ds.Dispose();
            ds = null;
        }

        /// <summary>
        /// Entry point that runs the whole chain and returns the finished report data.
        /// </summary>
        public clsReportData Calc()
        {
            string[] key;
            string[] caption;
            int[] index;
            string[] dqdm;

            FillIndex(out key, out caption, out index, out dqdm);

            decimal[,] data = null;
            bool[,] notIsNull = null;
            ArrayList extra = null;
            ArrayList list = null;

            // The grid always has 10 columns. Rows equal the category count times the region count
            // from FillIndex.
            data = new decimal[key.Length, 10];
            notIsNull = new bool[key.Length, 10];
            // Only the main list uses the three-table fill. Every other list type goes through
            // FillData_2.
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                FillData(key, dqdm, data, notIsNull);
            }
            else
            {
                FillData_2(key, dqdm, data, notIsNull);
            }

            SumRowAndCol(data, notIsNull);

            //合并计算，且必须在SumRowAndCol()后面计算
            FillExtro(key, dqdm, out extra, out list);

            // The report is built with enumQSLX.NoCare and 10 columns, matching the grid width.
            clsReportData rd = new clsReportData(_bName, _year, _dqdm, _gljc, enumQSLX.NoCare, 10,"");
            rd.SetData(key, caption, index, dqdm, data, notIsNull);
            // Only the third and fourth slots carry data (the extra grid and its flags). The
            // others are null or empty.
            rd.SetInfo(null, null, extra, list, new ArrayList(), new ArrayList());

            return rd;
        }

		/// <summary>
		/// clsSuperRangeCalc_Z1 设置扩展数据到 rd
		/// </summary>
		/// <param name="rd">nothing</param>
		public void SetupRD(clsReportData rd)
		{
            string[] key;
            string[] caption;
            int[] index;
            string[] dqdm;
            // Rebuilds the row index only to get the region codes FillExtro needs. The data
            // already in rd is not recomputed.
            FillIndex(out key, out caption, out index, out dqdm);
            ArrayList extra, list;
            FillExtro(key, dqdm, out extra, out list);
            rd.SetInfo(null, null, extra, list , new ArrayList(), new ArrayList());
		}
		
		/// <summary>
		/// clsSuperRangeCalc_Z1 多个数据集的计算函数 目前该版本中不支持
		/// </summary>
		/// <param name="rds">nothing</param>
		/// <returns>nothing</returns>
		public clsReportData Calc(clsReportData[] rds)
		{
			// Always returns null, whatever is passed in.
			return null;
		}
		
		/// <summary>
		/// clsSuperRangeCalc_Z1 标识是否需要运算
		/// </summary>
		/// <returns>nothing</returns>
		public bool IsYunSuan()
		{
			return false;
		}
		
		/// <summary>
		/// clsSuperRangeCalc_Z1 取得表名列表
		/// </summary>
		/// <returns>nothing</returns>
		public string[] GetRepNames()
		{
			return null;
		}
		#endregion

		#region 私有方法
        /// <summary>
        /// Runs all queries through one data access object and returns a DataSet whose tables
        /// follow the order of strSQLs and strTableNames.
        /// </summary>
        private DataSet GetDataSet(string[] strSQLs, string[] strTableNames)
        {
            DataSet ds = null;

            OleDataAcc da = null;

            try
            {
                da = new OleDataAcc(ConstString.GetConnectString());

                //取得数据
                ds = da.GetDataSet(strSQLs, strTableNames);

                // The data access layer reports failures in ErroMessage rather than by throwing,
                // so a non-empty message is turned into an exception here.
                if (da.ErroMessage.Trim() != "")
                {
                    throw new Exception("获取数据信息失败。\n" + da.ErroMessage);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The data access object is disposed on both success and failure. The returned
                // DataSet is left for the caller to dispose.
                if (da != null)
                {
                    da.Dispose();
                    da = null;
                }
            }

            return ds;
        }
		#endregion


	}
}
