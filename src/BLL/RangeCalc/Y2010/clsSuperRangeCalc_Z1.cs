/*
 * Builds a summary report for one reporting unit, or for its subordinate units. It queries yearly
 * database tables, aggregates the results in memory and hands them to clsReportData. Calc drives
 * the path: FillIndex reads the unit list and lays out one row per list key for each unit,
 * FillData or FillData_2 (chosen by list type) runs grouped SUM queries and maps them onto leaf
 * cells through the nested MyXTable helper, SumRowAndCol derives total rows and columns, and
 * FillExtro computes a separate per-unit figure. The fields set in the constructor (year suffix,
 * level and unit filter) shape every SQL statement built here. The row layout made by FillIndex is
 * what SumRowAndCol and FillExtro assume, so they must run on arrays from the same FillIndex call.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;

using CommonLib;

namespace BLL.RangeCalc.Y2010
{
    /// <summary>
    /// 2010年单位成批提交专用。
    /// 2012-4-10
    /// </summary>
    public class clsSuperRangeCalc_Z1 : ISuperRangeCalc
    {
        /// <summary>
        /// Passed on to clsReportData in Calc; the SQL built here uses literal table prefixes and
        /// does not read this field.
        /// </summary>
        private string _bName = string.Empty;		//表名前缀，如：T_JB1_
        /// <summary>
        /// Suffix for every table name queried here, so T_DQ_, T_JB1_2S_ and the others are read
        /// for the chosen year. The constructor appends "_sn" for the prior-year set, and Calc
        /// passes the suffixed value on to clsReportData.
        /// </summary>
        private string _year = string.Empty;			//年份			
        private string _dqdm = string.Empty;	//单位代码
        /// <summary>
        /// Levels below the root. 0 makes every query use the root code alone, so FillIndex
        /// produces a single unit. A positive value lists subordinate units through _dqdmFilter and
        /// widens the allowed code length by two characters per level.
        /// </summary>
        private int _gljc = 0;
        /// <summary>
        /// Decides between FillData and FillData_2, the block size of 20 or 18 in SumRowAndCol and
        /// FillExtro, and which key list clsSRLBListInfo returns.
        /// </summary>
        private enumListType _listType = enumListType.ShouRuLeiBie_Main;
        /// <summary>
        /// SQL predicate on PDQDM, built once by the constructor. FillIndex, FillData, FillData_2
        /// and FillExtro reuse it whenever _gljc is not 0.
        /// </summary>
        private string _dqdmFilter = string.Empty;

        //aGLJC传主单位的管理级次+1，即传应汇总的子单位的管理级次，
        //例如生成省级的才数据，传3。生成地市级的，传2。
        public clsSuperRangeCalc_Z1(string aBName, string aYear, string aRootDQDM, enumListType aListType, int aGLJC, enumQSLX aQSLX, bool aIsLastYear)
        {
            _bName = aBName;
            // aIsLastYear selects the "_sn" table set, so for year Y every query reads tables such
            // as T_DQ_Y_sn.
            if (aIsLastYear)
            {
                _year = aYear + "_sn";
            }
            else
            {
                _year = aYear;
            }
            // Trimmed before the filter math so trailing blanks do not inflate _dqdm.Length, which
            // sets both the LIKE prefix and the allowed code length.
            _dqdm = aRootDQDM.Trim();
            _gljc = aGLJC;
            _listType = aListType;

            //单位代码过滤
            if (_dqdm == "00")
            {
                // Root code "00" gets no prefix condition. The filter keeps codes up to _gljc*2
                // characters long, or codes ending in a run of 8-(_gljc-1)*2 zeros. A negative run
                // length, reached once _gljc exceeds 5, makes Append throw.
                System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
                sb2.Append('0', 8 - (_gljc - 1) * 2);

                // With _gljc = 3 the run is four zeros, giving (LEN(RTRIM(PDQDM))<=6 OR PDQDM LIKE
                // '%0000'). No quoting is needed because the code is the fixed "00".
                _dqdmFilter = " (LEN(RTRIM(PDQDM))<=" + (_gljc * 2).ToString() + " OR PDQDM LIKE '%" + sb2.ToString() + "') ";

                // Returns early so the general prefix filter below does not overwrite the root
                // filter.
                return;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The zero run is 8 minus the root length minus two per extra level. For root "12"
            // with _gljc = 2 that is 8-(2+2) = 4, and the filter becomes PDQDM LIKE '12%' AND
            // (LEN(RTRIM(PDQDM))<=6 OR PDQDM LIKE '%0000'). The run must not be negative, which
            // bounds the root length and level taken together.
            sb.Append('0', 8 - (_dqdm.Length + (_gljc - 1) * 2));
            // Single quotes in the root code are doubled before it goes into the LIKE literal. The
            // length limit is the root length plus two characters per level.
            _dqdmFilter = " PDQDM LIKE '" + _dqdm.Replace("'", "''") + "%' AND (LEN(RTRIM(PDQDM))<=" + (_dqdm.Length + _gljc * 2).ToString() + " OR PDQDM LIKE '%" + sb.ToString() + "') ";
        }
        /// <summary>
        /// Runs one query and, per row, appends the trimmed first column to aKey, a caption to
        /// aCaption and the raw third column to aDQDM, so the three lists stay index-aligned. The
        /// caller owns the lists and nothing is cleared first.
        /// </summary>
        private void ReadIndexToArray(string strSql, ArrayList aKey, ArrayList aCaption, ArrayList aDQDM)
        {
            DataAcc.OleDataAcc MyData = null;
            IDataReader sdr = null;

            string rKey = string.Empty;
            try
            {
                //查询数据库之,得到主键和标题
                MyData = new DataAcc.OleDataAcc(ConstString.GetConnectString());
                // A new connection is opened for this one query and released in the finally block.
                sdr = MyData.GetDataReader(strSql);
                while (sdr.Read())
                {
                    // Trimmed because the key is compared with "00" below and later serves as the
                    // unit code of each report row.
                    rKey = sdr.GetString(0).Trim();
                    aKey.Add(rKey);
                    // The root code "00" gets a fixed caption instead of the name column; every
                    // other key keeps the name from the second column.
                    if (rKey.Length == 2 && rKey == "00")
                    {
                        aCaption.Add("全国");
                    }
                    else
                    {
                        aCaption.Add(sdr.GetString(1));
                    }
                    // Read without trimming; FillIndex takes unit codes from aKey rather than from
                    // this list.
                    aDQDM.Add(sdr.GetString(2));
                }
            }
            catch (Exception ex)
            {
                // Errors go to clsManageException and are not rethrown here. The caller therefore
                // continues with whatever rows were added before the failure, possibly none.
                clsManageException.ManageException(ex);
            }
            finally
            {
                // The reader is closed before its connection is disposed. The null checks let
                // cleanup run after a failure at either step.
                if (sdr != null)
                {
                    sdr.Close();
                    sdr.Dispose();
                    sdr = null;
                }

                if (MyData != null)
                {
                    MyData.Dispose();
                    MyData = null;
                }
            }
        }

        /// <summary>
        /// Builds the report's row index as parallel arrays of key text, caption, key number and
        /// unit code, one entry per row. Rows are grouped by list-key position, with units in query
        /// order inside each group; SumRowAndCol and FillExtro rely on this order. All four outputs
        /// start as null.
        /// </summary>
        private void FillIndex(out string[] key, out string[] caption, out int[] index, out string[] dqdm)
        {
            //下级本身要生成的服务器端SQL语句
            string sqlDQDM = string.Empty;
            key = null;
            caption = null;
            index = null;
            dqdm = null;
            //关联T_DQ_YEAR表查出单位代码与名称
            //本级汇总就不需要查询子单位了
            if (_gljc > 0)
            {
                // Only a positive _gljc lists units. PDQDM is selected twice so ReadIndexToArray
                // gets its three columns, and ORDER BY PDQDM fixes the unit order inside every key
                // block.
                sqlDQDM = "SELECT PDQDM,PMC,PDQDM as PDQDM1 FROM T_DQ_" + _year + " WHERE (" + _dqdmFilter + ") ORDER BY PDQDM";
            }
            ArrayList arrKey = new ArrayList();			//存储大类主键
            ArrayList arrCaption = new ArrayList();		//存储大类汇总表名
            ArrayList arrDqdm = new ArrayList();		//存储大类汇总表名
            if (sqlDQDM.Length > 0)
            {
                // With _gljc of 0 or less no query runs and the lists stay empty.
                ReadIndexToArray(sqlDQDM, arrKey, arrCaption, arrDqdm);
            }

            ArrayList rKeys = new ArrayList();
            ArrayList rCaptions = new ArrayList();
            ArrayList rDqdms = new ArrayList();

            // The list type picks which key set clsSRLBListInfo returns; its key count is the
            // number of row blocks.
            bool isMainList = (_listType == enumListType.ShouRuLeiBie_Main);
            clsSRLBListInfo listInfo = clsSRLBListInfo.GetSRLBListInfo(isMainList);

            //本级汇总就不需要查询子单位了
            if (_gljc > 0)
            {
                // Key-major layout: row i*units+j holds key position i for unit j. With 3 units
                // and 20 keys there are 60 rows, and row 7 is key position 2 for unit 1. If the
                // unit query returned nothing, every array comes out empty.
                index = new int[listInfo.GetKeyCount() * arrKey.Count];
                for (int i = 0; i < listInfo.GetKeyCount(); i++)
                {
                    for (int j = 0; j < arrKey.Count; j++)
                    {
                        // The key text is the key's Index number as a string, which is the value
                        // FillData and FillData_2 switch on.
                        rKeys.Add(listInfo.GetKeyAt(i).Index.ToString());
                        rCaptions.Add(arrCaption[j].ToString());
                        // The unit code comes from the trimmed first column, not from the
                        // third-column list.
                        rDqdms.Add(arrKey[j].ToString());
                        index[i * arrKey.Count + j] = listInfo.GetKeyAt(i).Index;
                    }
                }
            }
            else//本年度
            {
                // Covers a _gljc of 0 or less: one row per key, all for the root unit, so index
                // has exactly the key count.
                index = new int[listInfo.GetKeyCount()];
                //找到地区名称
                BLL.RangeCalc.Explain.clsDQExplain dqExplain = new BLL.RangeCalc.Explain.clsDQExplain(_year);
                // The caption is looked up by root code from the unit explanation for the same
                // year suffix.
                string strDQName = dqExplain.GetExplainByCode(_dqdm);
                for (int i = 0; i < listInfo.GetKeyCount(); i++)
                {
                    rKeys.Add(listInfo.GetKeyAt(i).Index.ToString());
                    rCaptions.Add(strDQName);
                    rDqdms.Add(_dqdm);
                    index[i] = listInfo.GetKeyAt(i).Index;
                }
            }

            // Converted to typed arrays; Calc sizes db and nn from key.Length.
            key = (string[])rKeys.ToArray(typeof(string));
            caption = (string[])rCaptions.ToArray(typeof(string));
            dqdm = (string[])rDqdms.ToArray(typeof(string));
        }

        /// <summary>
        /// 建立字段SUM求和字符串
        /// </summary>
        private string BuildSumField(string aTableName)
        {
            // Reads the field list of aTableName for the current year and returns one ",SUM(field)
            // AS alias" per field. The leading comma lets the result follow the grouped columns.
            // For fields P1 and P2 with aliases x1 and x2 the result is ",SUM(P1) AS x1,SUM(P2) AS
            // x2". The aliases become the DataTable column names that MyXTable sums, so names such
            // as X3 or f2 in FillData must come from here.
            BLL.RangeCalc.Explain.clsJBExplain explain = new BLL.RangeCalc.Explain.clsJBExplain(_year);
            StringBuilder sb = new StringBuilder();
            string[] aFields = explain.GetFieldsByTableName(aTableName);
            foreach (string aField in aFields)
            {
                sb.Append(",SUM(").Append(aField).Append(") AS ");
                sb.Append(explain.GetIntroNameByFieldName(aTableName, aField));
            }

            // These two tables get one more column, PJYSR_ZC, outside the field list; FillData and
            // FillData_2 sum it under that exact name.
            if (aTableName == "T_JB1_2" ||
                aTableName == "T_JB2_2")
            {
                sb.Append(",SUM(PJYSR_ZC) AS PJYSR_ZC");
            }

            return sb.ToString();
        }



        /// <summary>
        /// Fills the leaf cells of db and nn for the main list. Six grouped queries load all units
        /// at once. Then, for each row, the MyXTable wrappers are narrowed to that row's unit, and
        /// the row's key text picks which sums go into columns 4, 5, 7, 8 and 9. Keys without a
        /// case, and columns a case does not write, keep 0 and false.
        /// </summary>
        private void FillData(string[] key, string[] dqdm, decimal[,] db, bool[,] nn)
        {
            string sqlFilter = string.Empty; //代码过滤
            string[] strSQLs = new string[6];
            string[] strTableNames = new string[6];
            DataSet ds = null;
            //为数据区获取相关数据

            #region 准备各数据源
            if (_gljc == 0)
            {
                // With _gljc of 0 only the root unit's rows are read, its code quoted with single
                // quotes doubled.
                sqlFilter = " WHERE PDQDM = '" + _dqdm.Trim().Replace("'", "''") + "' ";
                int rowCount = key.Length / (clsSRLBListInfo.GetSRLBListInfo(_listType == enumListType.ShouRuLeiBie_Main)).GetKeyCount();
            }
            else
            {
                // Otherwise the constructor's subordinate-unit filter is wrapped in parentheses so
                // its OR stays grouped.
                sqlFilter = " WHERE (" + _dqdmFilter + ")";
            }

            // Table a groups by unit, PFL and the first character of PLSGXDM, so LSGX in the
            // result holds one character. The filters lsgx like '1%' and '2%' used in FillData
            // depend on that.
            strSQLs[0] = "SELECT PDQDM AS DQDM,PFL AS FL,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JB1_2") +
                " FROM T_JB1_2S_" + _year + sqlFilter + " GROUP BY PDQDM,PFL,LEFT(PLSGXDM,1)";
            strTableNames[0] = "a";

            // Tables b, d, e and f use the same one-character LSGX, which r5 and r6 match as '1'
            // and '2'.
            strSQLs[1] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JB2_2") +
                " FROM T_JB2_2S_" + _year + sqlFilter + " GROUP BY PDQDM,LEFT(PLSGXDM,1)";
            strTableNames[1] = "b";

            // Table c keeps the full PLSGXDM, because r8, r9 and r10 match the two-character codes
            // '14', '24' and '25'.
            strSQLs[2] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX" + BuildSumField("T_JB3_2") +
                " FROM T_JB3_2S_" + _year + sqlFilter + " GROUP BY PDQDM,PLSGXDM";
            strTableNames[2] = "c";

            strSQLs[3] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JBBC1") +
                " FROM T_JBBC1S_" + _year + sqlFilter + " GROUP BY PDQDM,LEFT(PLSGXDM,1)";
            strTableNames[3] = "d";

            strSQLs[4] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JBBC2") +
                " FROM T_JBBC2S_" + _year + sqlFilter + " GROUP BY PDQDM,LEFT(PLSGXDM,1)";
            strTableNames[4] = "e";

            strSQLs[5] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JBBC3") +
                " FROM T_JBBC3S_" + _year + sqlFilter + " GROUP BY PDQDM,LEFT(PLSGXDM,1)";
            strTableNames[5] = "f";
            #endregion

            #region 定义汇总区域，表名为地区
            // Flags filled by the out parameter of each sum; one statement may use up to ten of
            // them. Each is overwritten before it is read, since C# evaluates the terms left to
            // right before the nn assignment that follows.
            bool db_ComputeNotNull = false;
            bool dc_ComputeNotNull = false;
            bool dd_ComputeNotNull = false;
            bool de_ComputeNotNull = false;
            bool df_ComputeNotNull = false;
            bool dg_ComputeNotNull = false;
            bool dh_ComputeNotNull = false;
            bool di_ComputeNotNull = false;
            bool dj_ComputeNotNull = false;
            bool dk_ComputeNotNull = false;
            #endregion
            //数据表a,表名为地区，基1
            //数据表b,表名为地区，基2
            //数据表c,表名为基3
            ds = GetDataSet(strSQLs, strTableNames);
            // The second argument selects the filter variant inside MyXTable: 1 for the table with
            // PFL, 2 for tables matched by r5 and r6, 3 for table c. Tables are read by position,
            // so this relies on GetDataSet keeping the order of strSQLs.
            MyXTable x1_2 = new MyXTable(ds.Tables[0], 1);
            MyXTable x2_2 = new MyXTable(ds.Tables[1], 2);
            MyXTable x3 = new MyXTable(ds.Tables[2], 3);
            MyXTable x_bc1 = new MyXTable(ds.Tables[3], 2);
            MyXTable x_bc2 = new MyXTable(ds.Tables[4], 2);
            MyXTable x_bc3 = new MyXTable(ds.Tables[5], 2);

            // Each row first sets the unit filter on all six wrappers, so every sum below covers
            // only that row's unit.
            for (int i = 0; i < key.Length; i++)
            {
                //汇总基1和补充资料表:
                x1_2.SetDQDM(dqdm[i].Trim());
                x2_2.SetDQDM(dqdm[i].Trim());
                x3.SetDQDM(dqdm[i].Trim());
                x_bc1.SetDQDM(dqdm[i].Trim());
                x_bc2.SetDQDM(dqdm[i].Trim());
                x_bc3.SetDQDM(dqdm[i].Trim());
                // The key text is the clsSRLBListInfo Index of the row's key. Columns 4 and 5
                // combine table a (fl '2' or '3') with table b (code '1' or '2'); columns 7 to 9
                // read table c's codes '14', '24' and '25'.
                switch (key[i])
                {
                    case "4":
                        // Example: table a sums X3 to 100 for fl='2' and table b has no rows with
                        // code '1'. Then db[i,4] is 100+0 = 100 and nn[i,4] is true. With neither
                        // table holding rows, the cell stays 0 and false.
                        db[i, 4] = x1_2.ex("X3", "fl='2'", out db_ComputeNotNull) + x2_2.r5("X3", out dc_ComputeNotNull); nn[i, 4] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 5] = x1_2.ex("X3", "fl='3'", out db_ComputeNotNull) + x2_2.r6("X3", out dc_ComputeNotNull); nn[i, 5] = db_ComputeNotNull || dc_ComputeNotNull;

                        db[i, 7] = x3.r8("x3", out db_ComputeNotNull); nn[i, 7] = db_ComputeNotNull;
                        db[i, 8] = x3.r9("x3", out db_ComputeNotNull); nn[i, 8] = db_ComputeNotNull;
                        db[i, 9] = x3.r10("x3", out db_ComputeNotNull); nn[i, 9] = db_ComputeNotNull;
                        break;
                    case "5":
                        db[i, 4] = x1_2.ex("X17", "fl='2'", out db_ComputeNotNull) + x2_2.r5("x16", out dc_ComputeNotNull); nn[i, 4] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 5] = x1_2.ex("X17", "fl='3'", out db_ComputeNotNull) + x2_2.r6("X16", out dc_ComputeNotNull); nn[i, 5] = db_ComputeNotNull || dc_ComputeNotNull;

                        db[i, 7] = x3.r8("x14", out db_ComputeNotNull); nn[i, 7] = db_ComputeNotNull;
                        db[i, 8] = x3.r9("x14", out db_ComputeNotNull); nn[i, 8] = db_ComputeNotNull;
                        db[i, 9] = x3.r10("x14", out db_ComputeNotNull); nn[i, 9] = db_ComputeNotNull;
                        break;
                    case "6":
                        // Table e is added and subtracted here with different fields. Any non-null
                        // term, added or subtracted, marks the cell as having data.
                        db[i, 4] = x1_2.ex("X4", "fl='2'", out db_ComputeNotNull) + x_bc2.r5("x1", out dc_ComputeNotNull) - x_bc2.r5("x2", out dd_ComputeNotNull); nn[i, 4] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull;
                        db[i, 5] = x1_2.ex("X4", "fl='3'", out db_ComputeNotNull) + x_bc2.r6("x1", out dc_ComputeNotNull) - x_bc2.r6("x2", out dd_ComputeNotNull); nn[i, 5] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull;
                        break;
                    case "7":
                        db[i, 4] = x1_2.ex("X5", "fl='2'", out db_ComputeNotNull) + x2_2.r5("x4", out dc_ComputeNotNull) + x_bc2.r5("x1", out dd_ComputeNotNull);
                        nn[i, 4] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull;

                        db[i, 5] = x1_2.ex("X5", "fl='3'", out db_ComputeNotNull) + x2_2.r6("X4", out dc_ComputeNotNull) + x_bc2.r6("x1", out dd_ComputeNotNull);
                        nn[i, 5] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull;

                        db[i, 7] = x3.r8("x4", out db_ComputeNotNull); nn[i, 7] = db_ComputeNotNull;
                        db[i, 8] = x3.r9("x4", out db_ComputeNotNull); nn[i, 8] = db_ComputeNotNull;
                        db[i, 9] = x3.r10("x4", out db_ComputeNotNull); nn[i, 9] = db_ComputeNotNull;
                        break;
                    case "9":
                        db[i, 4] = x1_2.ex("X6", "fl='2'", out db_ComputeNotNull) + x2_2.r5("x5", out dc_ComputeNotNull); nn[i, 4] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 5] = x1_2.ex("X6", "fl='3'", out db_ComputeNotNull) + x2_2.r6("X5", out dc_ComputeNotNull); nn[i, 5] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 7] = x3.r8("x5", out db_ComputeNotNull); nn[i, 7] = db_ComputeNotNull;
                        db[i, 8] = x3.r9("x5", out db_ComputeNotNull); nn[i, 8] = db_ComputeNotNull;
                        db[i, 9] = x3.r10("x5", out db_ComputeNotNull); nn[i, 9] = db_ComputeNotNull;
                        break;
                    case "10":
                        // This key has no formula for columns 4 and 7, so those cells keep 0 and
                        // false until SumRowAndCol.
                        db[i, 5] = x1_2.ex("X7", "fl='3'", out db_ComputeNotNull) + x2_2.r6("X6", out dc_ComputeNotNull); nn[i, 5] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 8] = x3.r9("x6", out db_ComputeNotNull); nn[i, 8] = db_ComputeNotNull;
                        db[i, 9] = x3.r10("x6", out db_ComputeNotNull); nn[i, 9] = db_ComputeNotNull;
                        break;
                    case "11":
                        db[i, 4] = x1_2.ex("X8", "fl='2'", out db_ComputeNotNull) + x2_2.r5("X7", out dc_ComputeNotNull); nn[i, 4] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 5] = x1_2.ex("X8", "fl='3'", out db_ComputeNotNull) + x2_2.r6("X7", out dc_ComputeNotNull); nn[i, 5] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 8] = x3.r9("x7", out db_ComputeNotNull); nn[i, 8] = db_ComputeNotNull;
                        db[i, 9] = x3.r10("x7", out db_ComputeNotNull); nn[i, 9] = db_ComputeNotNull;
                        break;
                    case "12":
                        db[i, 7] = x3.r8("x8", out db_ComputeNotNull); nn[i, 7] = db_ComputeNotNull;
                        db[i, 8] = x3.r9("x8", out db_ComputeNotNull); nn[i, 8] = db_ComputeNotNull;
                        break;
                    case "13":
                        // PJYSR_ZC exists only because BuildSumField adds it for T_JB1_2 and
                        // T_JB2_2. Each sum is kept in a local before the totals, and all four
                        // terms feed the same nn cell.
                        decimal dbbc5_013_1 = x1_2.ex("PJYSR_ZC", "fl=2", out db_ComputeNotNull);
                        decimal dcbc5_013_1 = x2_2.r5("PJYSR_ZC", out dc_ComputeNotNull);
                        db[i, 4] = dbbc5_013_1 + x1_2.ex("x16", "fl=2", out dd_ComputeNotNull) + dcbc5_013_1 + x2_2.r5("x15", out de_ComputeNotNull); nn[i, 4] = db_ComputeNotNull || dd_ComputeNotNull || dc_ComputeNotNull || de_ComputeNotNull;

                        decimal dbbc6_013_1 = x1_2.ex("PJYSR_ZC", "fl=3", out db_ComputeNotNull);
                        decimal dcbc6_013_1 = x2_2.r6("PJYSR_ZC", out dc_ComputeNotNull);
                        db[i, 5] = dbbc6_013_1 + x1_2.ex("x16", "fl=3", out dd_ComputeNotNull) + dcbc6_013_1 + x2_2.r6("x15", out de_ComputeNotNull); nn[i, 5] = db_ComputeNotNull || dd_ComputeNotNull || dc_ComputeNotNull || de_ComputeNotNull;

                        db[i, 7] = x3.r8("x11", out db_ComputeNotNull); nn[i, 7] = db_ComputeNotNull;
                        db[i, 8] = x3.r9("x11", out db_ComputeNotNull); nn[i, 8] = db_ComputeNotNull;
                        break;
                    case "14":
                        // Column 4 adds fl=1 sums of f3 and f7 from table a, table b code '1' and
                        // table e. Column 5 takes f2 minus f3 plus f6 minus f7 over fl=1 rows,
                        // then adds the code '2' sums of tables b and e.
                        db[i, 4] = x1_2.ex("f3", "fl=1", out db_ComputeNotNull) + x1_2.ex("f7", "fl=1", out dc_ComputeNotNull) + x2_2.r5("f5", out dd_ComputeNotNull) + x_bc2.r5("x1", out de_ComputeNotNull); nn[i, 4] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull || de_ComputeNotNull;
                        db[i, 5] = x1_2.ex("f2", "fl=1", out db_ComputeNotNull) - x1_2.ex("f3", "fl=1", out dc_ComputeNotNull) + x1_2.ex("f6", "fl=1", out dd_ComputeNotNull) - x1_2.ex("f7", "fl=1", out de_ComputeNotNull) + x2_2.r6("f5", out df_ComputeNotNull) + x_bc2.r6("x1", out dg_ComputeNotNull); nn[i, 5] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull || de_ComputeNotNull || df_ComputeNotNull || dg_ComputeNotNull;

                        db[i, 7] = x3.r8("f2", out db_ComputeNotNull) + x3.r8("f5", out dc_ComputeNotNull); nn[i, 7] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 8] = x3.r9("f2", out db_ComputeNotNull) + x3.r9("f5", out dc_ComputeNotNull); nn[i, 8] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 9] = x3.r10("f2", out db_ComputeNotNull) + x3.r10("f5", out dc_ComputeNotNull); nn[i, 9] = db_ComputeNotNull || dc_ComputeNotNull;

                        break;
                    case "15":
                        db[i, 9] = x3.r10("x8", out db_ComputeNotNull);
                        nn[i, 9] = db_ComputeNotNull;
                        break;
                    case "16":
                        db[i, 4] = x1_2.ex("x15", "fl=2", out db_ComputeNotNull) + x2_2.r5("x14", out dc_ComputeNotNull); nn[i, 4] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 5] = x1_2.ex("x15", "fl=3", out db_ComputeNotNull) + x2_2.r6("x14", out dc_ComputeNotNull); nn[i, 5] = db_ComputeNotNull || dc_ComputeNotNull;

                        db[i, 7] = x3.r8("x13", out db_ComputeNotNull); nn[i, 7] = db_ComputeNotNull;
                        db[i, 8] = x3.r9("x13", out db_ComputeNotNull); nn[i, 8] = db_ComputeNotNull;
                        db[i, 9] = x3.r10("x13", out db_ComputeNotNull); nn[i, 9] = db_ComputeNotNull;
                        break;
                    case "17":
                        db[i, 4] = x2_2.r5("f2", out db_ComputeNotNull); nn[i, 4] = db_ComputeNotNull;
                        db[i, 5] = x2_2.r6("f2", out db_ComputeNotNull); nn[i, 5] = db_ComputeNotNull;
                        break;
                    case "18":
                        // The subtracted f2 sum is limited to fl=1 rows whose one-character code
                        // starts with 1 for column 4 and with 2 for column 5.
                        db[i, 4] = x1_2.ex("x9", "fl=2", out db_ComputeNotNull) + x2_2.r5("x8", out dc_ComputeNotNull) - x1_2.ex("f2", "fl=1 and lsgx like '1%' ", out dd_ComputeNotNull); nn[i, 4] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull;
                        db[i, 5] = x1_2.ex("x9", "fl=3", out db_ComputeNotNull) + x2_2.r6("x8", out dc_ComputeNotNull) - x1_2.ex("f2", "fl=1 and lsgx like '2%' ", out dd_ComputeNotNull); nn[i, 5] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull;

                        db[i, 7] = x3.r8("x9", out db_ComputeNotNull) - x3.r8("f2", out dc_ComputeNotNull); nn[i, 7] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 8] = x3.r9("x9", out db_ComputeNotNull) - x3.r9("f2", out dc_ComputeNotNull); nn[i, 8] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 9] = x3.r10("x9", out db_ComputeNotNull) - x3.r10("f2", out dc_ComputeNotNull); nn[i, 9] = db_ComputeNotNull || dc_ComputeNotNull;
                        break;
                    case "19":
                        db[i, 4] = x1_2.ex("x10", "fl=2", out db_ComputeNotNull) + x2_2.r5("x9", out dc_ComputeNotNull); nn[i, 4] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 5] = x1_2.ex("x10", "fl=3", out db_ComputeNotNull) + x2_2.r6("x9", out dc_ComputeNotNull); nn[i, 5] = db_ComputeNotNull || dc_ComputeNotNull;

                        db[i, 7] = x3.r8("x10", out db_ComputeNotNull); nn[i, 7] = db_ComputeNotNull;
                        db[i, 8] = x3.r9("x10", out db_ComputeNotNull); nn[i, 8] = db_ComputeNotNull;
                        db[i, 9] = x3.r10("x10", out db_ComputeNotNull); nn[i, 9] = db_ComputeNotNull;
                        break;
                    case "20":
                        // Ten terms, each with its own flag; nn is true if any one of them found
                        // data.
                        db[i, 4] = x1_2.ex("x12", "fl=2", out db_ComputeNotNull) + x1_2.ex("x14", "fl=2", out dc_ComputeNotNull) - x1_2.ex("x15", "fl=2", out dd_ComputeNotNull) - x1_2.ex("x16", "fl=2", out de_ComputeNotNull) - x1_2.ex("f6", "fl=1 and lsgx like '1%' ", out df_ComputeNotNull) + x2_2.r5("x11", out dg_ComputeNotNull) + x2_2.r5("x13", out dh_ComputeNotNull) - x2_2.r5("x14", out di_ComputeNotNull) - x2_2.r5("x15", out dj_ComputeNotNull) - x2_2.r5("f5", out dk_ComputeNotNull);
                        nn[i, 4] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull || de_ComputeNotNull || df_ComputeNotNull || dg_ComputeNotNull || dh_ComputeNotNull || di_ComputeNotNull || dj_ComputeNotNull || dk_ComputeNotNull;

                        db[i, 5] = x1_2.ex("x12", "fl=3", out db_ComputeNotNull) + x1_2.ex("x14", "fl=3", out dc_ComputeNotNull) - x1_2.ex("x15", "fl=3", out dd_ComputeNotNull) - x1_2.ex("x16", "fl=3", out de_ComputeNotNull) - x1_2.ex("f6", "fl=1 and lsgx like '2%' ", out df_ComputeNotNull) + x2_2.r6("x11", out dg_ComputeNotNull) + x2_2.r6("x13", out dh_ComputeNotNull) - x2_2.r6("x14", out di_ComputeNotNull) - x2_2.r6("x15", out dj_ComputeNotNull) - x2_2.r6("f5", out dk_ComputeNotNull);
                        nn[i, 5] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull || de_ComputeNotNull || df_ComputeNotNull || dg_ComputeNotNull || dh_ComputeNotNull || di_ComputeNotNull || dj_ComputeNotNull || dk_ComputeNotNull;

                        db[i, 7] = x3.r8("x12", out db_ComputeNotNull) - x3.r8("x13", out dc_ComputeNotNull) - x3.r8("f5", out dd_ComputeNotNull); nn[i, 7] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull;
                        db[i, 8] = x3.r9("x12", out db_ComputeNotNull) - x3.r9("x13", out dc_ComputeNotNull) - x3.r9("f5", out dd_ComputeNotNull); nn[i, 8] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull;
                        // Column 9 also adds x11 from table c code '25', a term columns 7 and 8 do
                        // not have.
                        db[i, 9] = x3.r10("x12", out db_ComputeNotNull) - x3.r10("x13", out dc_ComputeNotNull) + x3.r10("x11", out dd_ComputeNotNull) - x3.r10("f5", out de_ComputeNotNull); nn[i, 9] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull || de_ComputeNotNull;

                        break;
                }
            }

            // Disposed once every row is filled; the wrappers are local to this method.
            ds.Dispose();
            ds = null;
        }

        /// <summary>
        /// Leaf fill for the attach list. Only columns 1 and 2 are written, from tables a and b
        /// restricted to codes '11' and '21'. As in FillData, each row narrows both wrappers to its
        /// unit and switches on the key text.
        /// </summary>
        private void FillData_2(string[] key, string[] dqdm, decimal[,] db, bool[,] nn)
        {
            string sqlFilter = string.Empty; //代码过滤
            string[] strSQLs = new string[2];
            string[] strTableNames = new string[2];
            DataSet ds = null;
            //为数据区获取相关数据

            #region 准备各数据源
            if (_gljc == 0)
            {
                sqlFilter = " WHERE PDQDM = '" + _dqdm.Trim().Replace("'", "''") + "' ";
                int rowCount = key.Length / (clsSRLBListInfo.GetSRLBListInfo(_listType == enumListType.ShouRuLeiBie_Main)).GetKeyCount();
            }
            else
            {
                sqlFilter = " WHERE (" + _dqdmFilter + ")";
            }
            // The code restriction follows the WHERE clause in both branches, so every query in
            // this method sees only codes '11' and '21'.
            sqlFilter += " AND PLSGXDM IN( '11','21') ";

            // Grouping keeps the full two-character code, which r2, r3, rzy1_2, rdf1_2, r2_1 and
            // r2_2 match.
            strSQLs[0] = "SELECT PDQDM AS DQDM,PFL AS FL,PLSGXDM AS LSGX" + BuildSumField("T_JB1_2") +
                " FROM T_JB1_2S_" + _year + sqlFilter + " GROUP BY PDQDM,PFL,PLSGXDM";
            strTableNames[0] = "a";

            strSQLs[1] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX" + BuildSumField("T_JB2_2") +
                " FROM T_JB2_2S_" + _year + sqlFilter + " GROUP BY PDQDM,PLSGXDM";
            strTableNames[1] = "b";
            #endregion

            #region 定义汇总区域，表名为地区
            bool db_ComputeNotNull = false;
            bool dc_ComputeNotNull = false;
            bool dd_ComputeNotNull = false;
            bool de_ComputeNotNull = false;
            bool df_ComputeNotNull = false;
            bool dg_ComputeNotNull = false;
            bool dh_ComputeNotNull = false;
            bool di_ComputeNotNull = false;
            bool dj_ComputeNotNull = false;
            bool dk_ComputeNotNull = false;
            #endregion
            //数据表a,表名为地区，基1
            //数据表b,表名为地区，基2
            ds = GetDataSet(strSQLs, strTableNames);

            // Same numbering as FillData: 1 for the PFL table, 2 for the other.
            MyXTable x1_2 = new MyXTable(ds.Tables[0], 1);
            MyXTable x2_2 = new MyXTable(ds.Tables[1], 2);



            for (int i = 0; i < key.Length; i++)
            {
                //汇总基1和补充资料表:
                x1_2.SetDQDM(dqdm[i].Trim());
                x2_2.SetDQDM(dqdm[i].Trim());


                // r2 reads fl='2' rows of table a whose code ends in 1 (both '11' and '21'
                // qualify), plus code '11' of table b. r3 uses fl='3' and code '21' in the same
                // way.
                switch (key[i])
                {
                    case "4":
                        // Example: X3 sums of 40 in table a and 60 in table b give db[i,1] = 100.
                        // If only table b has rows, nn[i,1] is still true.
                        db[i, 1] = x1_2.r2("X3", out db_ComputeNotNull) + x2_2.r2("X3", out dc_ComputeNotNull); nn[i, 1] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 2] = x1_2.r3("X3", out db_ComputeNotNull) + x2_2.r3("X3", out dc_ComputeNotNull); nn[i, 2] = db_ComputeNotNull || dc_ComputeNotNull;

                        break;
                    case "5":
                        db[i, 1] = x1_2.r2("X17", out db_ComputeNotNull) + x2_2.r2("X16", out dc_ComputeNotNull); nn[i, 1] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 2] = x1_2.r3("X17", out db_ComputeNotNull) + x2_2.r3("X16", out dc_ComputeNotNull); nn[i, 2] = db_ComputeNotNull || dc_ComputeNotNull;

                        break;
                    case "6":
                        db[i, 1] = x1_2.r2("X4", out db_ComputeNotNull); nn[i, 1] = db_ComputeNotNull;
                        db[i, 2] = x1_2.r3("X4", out db_ComputeNotNull); nn[i, 2] = db_ComputeNotNull;
                        break;
                    case "7":
                        db[i, 1] = x1_2.r2("X5", out db_ComputeNotNull) + x2_2.r2("X4", out dc_ComputeNotNull); nn[i, 1] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 2] = x1_2.r3("X5", out db_ComputeNotNull) + x2_2.r3("X4", out dc_ComputeNotNull); nn[i, 2] = db_ComputeNotNull || dc_ComputeNotNull;

                        break;
                    case "9":
                        db[i, 1] = x1_2.r2("X6", out db_ComputeNotNull) + x2_2.r2("X5", out dc_ComputeNotNull); nn[i, 1] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 2] = x1_2.r3("X6", out db_ComputeNotNull) + x2_2.r3("X5", out dc_ComputeNotNull); nn[i, 2] = db_ComputeNotNull || dc_ComputeNotNull;

                        break;
                    case "10":
                        db[i, 2] = x1_2.r3("X7", out db_ComputeNotNull) + x2_2.r3("X6", out dc_ComputeNotNull); nn[i, 2] = db_ComputeNotNull || dc_ComputeNotNull;
                        break;
                    case "11":
                        db[i, 1] = x1_2.r2("X8", out db_ComputeNotNull) + x2_2.r2("X7", out dc_ComputeNotNull); nn[i, 1] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 2] = x1_2.r3("X8", out db_ComputeNotNull) + x2_2.r3("X7", out dc_ComputeNotNull); nn[i, 2] = db_ComputeNotNull || dc_ComputeNotNull;

                        break;
                    case "12":
                        db[i, 1] = x1_2.r2("PJYSR_ZC", out db_ComputeNotNull) + x1_2.r2("x16", out dc_ComputeNotNull) +
                            x2_2.r2("PJYSR_ZC", out dd_ComputeNotNull) + x2_2.r2("x15", out de_ComputeNotNull);
                        nn[i, 1] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull || de_ComputeNotNull;

                        db[i, 2] = x1_2.r3("PJYSR_ZC", out db_ComputeNotNull) + x1_2.r3("x16", out dc_ComputeNotNull) +
                            x2_2.r3("PJYSR_ZC", out dd_ComputeNotNull) + x2_2.r3("x15", out de_ComputeNotNull);
                        nn[i, 2] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull || de_ComputeNotNull;

                        break;
                    case "13":
                        // rzy1_2 and rdf1_2 read fl='1' rows with codes '11' and '21'; r2_1 and
                        // r2_2 read table b's codes '11' and '21'. Each throws if called on the
                        // wrong table number.
                        db[i, 1] = x1_2.rzy1_2("f3", out db_ComputeNotNull) + x1_2.rzy1_2("f7", out dc_ComputeNotNull) + x2_2.r2_1("f5", out dd_ComputeNotNull); nn[i, 1] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull;
                        db[i, 2] = x1_2.rdf1_2("f2", out db_ComputeNotNull) - x1_2.rdf1_2("f3", out dc_ComputeNotNull) + x1_2.rdf1_2("f6", out dd_ComputeNotNull) - x1_2.rdf1_2("f7", out de_ComputeNotNull) + x2_2.r2_2("f5", out df_ComputeNotNull); nn[i, 2] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull || de_ComputeNotNull || df_ComputeNotNull;

                        break;
                    case "14":
                        db[i, 1] = x1_2.r2("X15", out db_ComputeNotNull) + x2_2.r2("X14", out dc_ComputeNotNull); nn[i, 1] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 2] = x1_2.r3("X15", out db_ComputeNotNull) + x2_2.r3("X14", out dc_ComputeNotNull); nn[i, 2] = db_ComputeNotNull || dc_ComputeNotNull;

                        break;
                    case "15":
                        // Only column 2 is set for this key, from table b alone.
                        db[i, 2] = x2_2.r3("f2", out db_ComputeNotNull);
                        nn[i, 2] = db_ComputeNotNull;
                        break;
                    case "16":
                        db[i, 1] = x1_2.r2("X9", out db_ComputeNotNull) + x2_2.r2("X8", out dc_ComputeNotNull) - x1_2.rzy1_2("f2", out dd_ComputeNotNull); nn[i, 1] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull;
                        db[i, 2] = x1_2.r3("X9", out db_ComputeNotNull) + x2_2.r3("X8", out dc_ComputeNotNull) - x1_2.rdf1_2("f2", out dd_ComputeNotNull); nn[i, 2] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull;
                        break;
                    case "17":
                        db[i, 1] = x1_2.r2("X10", out db_ComputeNotNull) + x2_2.r2("X9", out dc_ComputeNotNull); nn[i, 1] = db_ComputeNotNull || dc_ComputeNotNull;
                        db[i, 2] = x1_2.r3("X10", out db_ComputeNotNull) + x2_2.r3("X9", out dc_ComputeNotNull); nn[i, 2] = db_ComputeNotNull || dc_ComputeNotNull;
                        break;
                    case "18":
                        // Ten terms per column across both tables; nn is true if any term found
                        // data.
                        db[i, 1] = x1_2.r2("X12", out db_ComputeNotNull) + x1_2.r2("X14", out dc_ComputeNotNull) -
                            x1_2.r2("X15", out dd_ComputeNotNull) - x1_2.r2("X16", out de_ComputeNotNull) - x1_2.rzy1_2("f6", out df_ComputeNotNull) +
                            x2_2.r2("X11", out dg_ComputeNotNull) + x2_2.r2("X13", out dh_ComputeNotNull) -
                            x2_2.r2("X14", out di_ComputeNotNull) - x2_2.r2("X15", out dj_ComputeNotNull) - x2_2.r2_1("f5", out dk_ComputeNotNull);
                        nn[i, 1] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull || de_ComputeNotNull || df_ComputeNotNull ||
                            dg_ComputeNotNull || dh_ComputeNotNull || di_ComputeNotNull || dj_ComputeNotNull || dk_ComputeNotNull;
                        db[i, 2] = x1_2.r3("X12", out db_ComputeNotNull) + x1_2.r3("X14", out dc_ComputeNotNull) -
                            x1_2.r3("X15", out dd_ComputeNotNull) - x1_2.r3("X16", out de_ComputeNotNull) - x1_2.rdf1_2("f6", out df_ComputeNotNull) +
                            x2_2.r3("X11", out dg_ComputeNotNull) + x2_2.r3("X13", out dh_ComputeNotNull) -
                            x2_2.r3("X14", out di_ComputeNotNull) - x2_2.r3("X15", out dj_ComputeNotNull) - x2_2.r2_2("f5", out dk_ComputeNotNull);
                        nn[i, 2] = db_ComputeNotNull || dc_ComputeNotNull || dd_ComputeNotNull || de_ComputeNotNull || df_ComputeNotNull ||
                            dg_ComputeNotNull || dh_ComputeNotNull || di_ComputeNotNull || dj_ComputeNotNull || dk_ComputeNotNull;


                        break;
                }
            }
            // Disposes the data set once every row is filled.
            ds.Dispose();
            ds = null;
        }

        /// <summary>
        /// 汇总行和列
        /// </summary>
        public void SumRowAndCol(decimal[,] db, bool[,] nn)
        {
            // Computes the aggregate rows and columns in place. Rows come in blocks of dlCount,
            // one row per unit, so row k*dlCount+i is key position k for unit i, as FillIndex lays
            // them out. List types other than the two handled below leave the arrays unchanged.
            int dlCount = 1;
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                // Twenty keys per unit for the main list. With 60 rows dlCount is 3, and unit 1's
                // block-2 row (row 7) becomes the sum of rows 10, 13, 16 and 19. A row count not
                // divisible by 20 is truncated by integer division, and empty arrays skip the
                // loops.
                dlCount = db.GetLength(0) / 20;

                for (int i = 0; i < dlCount; i++)
                {
                    for (int j = 0; j < db.GetLength(1); j++)
                    {
                        #region 有化行相加
                        //按类补充和自行补充
                        db[2 * dlCount + i, j] = db[3 * dlCount + i, j] + db[4 * dlCount + i, j] + db[5 * dlCount + i, j] + db[6 * dlCount + i, j];
                        // Order matters within each cell: blocks 2 and 7 are summed before block
                        // 1, and block 1 before block 0, since each total reads those before it.
                        // Total cells are flagged true even when every part is 0 and false.
                        nn[2 * dlCount + i, j] = true;
                        //支出类汇总
                        db[7 * dlCount + i, j] = db[8 * dlCount + i, j] + db[9 * dlCount + i, j] + db[10 * dlCount + i, j];
                        nn[7 * dlCount + i, j] = true;

                        //本级合计
                        db[1 * dlCount + i, j] = db[2 * dlCount + i, j] + db[7 * dlCount + i, j] + db[11 * dlCount + i, j] + db[12 * dlCount + i, j] + db[13 * dlCount + i, j];
                        // Block 1 adds blocks 2 and 7 plus 11, 12 and 13. Block 0 then adds block
                        // 1 to blocks 14, 15, 17 and 19, leaving blocks 16 and 18 out of the top
                        // total.
                        nn[1 * dlCount + i, j] = true;

                        //地区合计公式
                        db[i, j] = db[1 * dlCount + i, j] + db[14 * dlCount + i, j] + db[15 * dlCount + i, j] + db[17 * dlCount + i, j] + db[19 * dlCount + i, j];
                        nn[i, j] = true;
                        #endregion
                    }
                }


                // The column pass runs after the row pass over every row, totals included, and
                // overwrites columns 0, 1, 2, 3 and 6. Column 1 adds 4 and 7, column 2 adds 5, 8
                // and 9, column 0 adds 1 and 2, column 3 adds 4 and 5, and column 6 adds 7 and 8.
                for (int i = 0; i < db.GetLength(0); i++)
                {
                    #region 有列向计算，竖着加
                    //地方
                    db[i, 1] = db[i, 4] + db[i, 7];
                    nn[i, 1] = true;
                    //中央
                    db[i, 2] = db[i, 5] + db[i, 8] + db[i, 9];
                    nn[i, 2] = true;
                    //全国
                    db[i, 0] = db[i, 1] + db[i, 2];
                    // Column 0 must follow columns 1 and 2, which it reads.
                    nn[i, 0] = true;
                    //类
                    db[i, 3] = db[i, 4] + db[i, 5];
                    nn[i, 3] = true;
                    //项
                    db[i, 6] = db[i, 7] + db[i, 8];
                    nn[i, 6] = true;
                    #endregion
                }
                // Returns so the attach branch below does not run for the main list.
                return;
            }
            if (_listType == enumListType.ShouRuLeiBie_Attach)
            {
                //因为表这里固定18行，所以除以18
                dlCount = db.GetLength(0) / 18;

                // Eighteen keys per unit for the attach list. Block 2 sums blocks 3 to 6, block 7
                // sums 8 to 10, block 1 sums 2, 7, 11 and 12, and block 0 sums 1, 13, 15 and 17.
                // Blocks 14 and 16 feed no total here.
                for (int i = 0; i < dlCount; i++)
                {
                    //不处理这三级科目，没什么意义
                    for (int j = 0; j < db.GetLength(1); j++)
                    {

                        #region 有化行相加
                        //按类补充和自行补充
                        db[2 * dlCount + i, j] = db[3 * dlCount + i, j] + db[4 * dlCount + i, j] + db[5 * dlCount + i, j] + db[6 * dlCount + i, j];
                        nn[2 * dlCount + i, j] = true;
                        //上解总支出项补充
                        db[7 * dlCount + i, j] = db[8 * dlCount + i, j] + db[9 * dlCount + i, j] + db[10 * dlCount + i, j];
                        nn[7 * dlCount + i, j] = true;

                        //本级合计
                        db[1 * dlCount + i, j] = db[2 * dlCount + i, j] + db[7 * dlCount + i, j] + db[11 * dlCount + i, j] + db[12 * dlCount + i, j];
                        nn[1 * dlCount + i, j] = true;

                        //不存在地区合计公式填过程SRCal.DETAIL_SIZE - 1
                        db[i, j] = db[1 * dlCount + i, j] + db[13 * dlCount + i, j] + db[15 * dlCount + i, j] + db[17 * dlCount + i, j];
                        // As in the main branch, block 0 comes last because it reads block 1.
                        nn[i, j] = true;
                        #endregion
                    }
                }

                // Only column 0 is derived here, as column 1 plus column 2 (the two columns
                // FillData_2 fills).
                for (int i = 0; i < db.GetLength(0); i++)
                {
                    #region 有列向计算，竖着加
                    //年度收入科目合计
                    db[i, 0] = db[i, 1] + db[i, 2];
                    nn[i, 0] = true;
                    #endregion
                }
            }
        }

        /// <summary>
        /// Computes one extra figure per unit, returned as a single dlCount-by-1 array inside
        /// extra, with its flags inside notIsNull. The main list sums f1 over fl=1 rows of table a
        /// with codes '1' or '2', table b codes '1' or '2', and table c codes '14', '24' and '25'.
        /// The attach list sums f1 over codes '11' and '21'.
        /// </summary>
        private void FillExtro(string[] key, string[] dqdm, out ArrayList extra, out ArrayList notIsNull)
        {
            extra = new ArrayList();
            notIsNull = new ArrayList();

            int dlCount = 1;
            int resCount = 0;
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                resCount = 20;
            }
            else
            {
                resCount = 18;
            }
            // Units per key block: key.Length divided by 20 or 18, so 60 main rows give 3 units.
            // This relies on the list's key count matching those numbers.
            dlCount = key.Length / resCount;

            string sqlFilter = string.Empty; //代码过滤
            string[] strSQLs;
            string[] strTableNames;
            DataSet ds = null;
            clsSRLBListInfo.GetSRLBListInfo(_listType == enumListType.ShouRuLeiBie_Main);
            //为数据区获取相关数据

            if (_gljc == 0)
            {
                // Same unit selection as FillData: the root code alone when _gljc is 0, otherwise
                // the constructor's filter.
                sqlFilter = " WHERE PDQDM = '" + _dqdm.Trim().Replace("'", "''") + "' ";
            }
            else
            {
                sqlFilter = " WHERE (" + _dqdmFilter + ")";
            }

            // The main-list queries repeat the first three of FillData, with one-character codes
            // in tables a and b and full codes in table c.
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                strSQLs = new string[3];
                strTableNames = new string[3];
                strSQLs[0] = "SELECT PDQDM AS DQDM,PFL AS FL,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JB1_2") +
                    " FROM T_JB1_2S_" + _year + sqlFilter + " GROUP BY PDQDM,PFL,LEFT(PLSGXDM,1)";
                strTableNames[0] = "a";

                strSQLs[1] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JB2_2") +
                    " FROM T_JB2_2S_" + _year + sqlFilter + " GROUP BY PDQDM,LEFT(PLSGXDM,1)";
                strTableNames[1] = "b";

                strSQLs[2] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX" + BuildSumField("T_JB3_2") +
                    " FROM T_JB3_2S_" + _year + sqlFilter + " GROUP BY PDQDM,PLSGXDM";
                strTableNames[2] = "c";
            }
            else
            {
                strSQLs = new string[2];
                strTableNames = new string[2];
                // The code restriction follows the WHERE clause and comes before GROUP BY.
                strSQLs[0] = "SELECT PDQDM AS DQDM,PFL AS FL,PLSGXDM AS LSGX" + BuildSumField("T_JB1_2") +
                    " FROM T_JB1_2S_" + _year + sqlFilter + " AND PLSGXDM IN('11','21') GROUP BY PDQDM,PFL,PLSGXDM";
                strTableNames[0] = "a";

                strSQLs[1] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX" + BuildSumField("T_JB2_2") +
                    " FROM T_JB2_2S_" + _year + sqlFilter + " AND PLSGXDM IN('11','21') GROUP BY PDQDM,PLSGXDM";
                strTableNames[1] = "b";
            }
            bool db_ComputeNotNull = false;
            bool dd_ComputeNotNull = false;
            bool dc_ComputeNotNull = false;

            ds = GetDataSet(strSQLs, strTableNames);

            // Table numbers 1 and 2 pick the filters that ex_1 and ex_2 apply.
            MyXTable x1_2 = new MyXTable(ds.Tables[0], 1);
            MyXTable x2_2 = new MyXTable(ds.Tables[1], 2);

            // One cell per unit, all starting at 0 and false.
            decimal[,] dbTmp = new decimal[dlCount, 1];
            bool[,] nnTmp = new bool[dlCount, 1];
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                MyXTable x3 = new MyXTable(ds.Tables[2], 3);
                for (int i = 0; i < dlCount; i++)
                {
                    // Rows are grouped by key position first, so dqdm[0] to dqdm[dlCount-1] are
                    // the unit codes in query order.
                    x1_2.SetDQDM(dqdm[i]);
                    x2_2.SetDQDM(dqdm[i]);
                    x3.SetDQDM(dqdm[i]);
                    // ex_1 picks its filter by table number, so the same call sums different codes
                    // in each table.
                    dbTmp[i, 0] = x1_2.ex_1("f1", out db_ComputeNotNull) +
                            x2_2.ex_1("f1", out dd_ComputeNotNull) +
                            x3.ex_1("f1", out dc_ComputeNotNull);
                    nnTmp[i, 0] = db_ComputeNotNull || dd_ComputeNotNull || dc_ComputeNotNull;
                }
            }
            else
            {
                for (int i = 0; i < dlCount; i++)
                {
                    x1_2.SetDQDM(dqdm[i]);
                    x2_2.SetDQDM(dqdm[i]);
                    dbTmp[i, 0] = x1_2.ex_2("f1", out db_ComputeNotNull) +
                            x2_2.ex_2("f1", out dd_ComputeNotNull);
                    nnTmp[i, 0] = db_ComputeNotNull || dd_ComputeNotNull;
                }
            }

            // Each list holds exactly one element, this array, with its flags at the same position
            // in notIsNull.
            extra.Add(dbTmp);
            notIsNull.Add(nnTmp);
            ds.Dispose();
            ds = null;
        }

        /// <summary>
        /// 计算数据，这里直接给出原始数据
        /// </summary>
        public clsReportData Calc()
        {
            // Builds a full report. It makes the index arrays, then a db and nn grid with one row
            // per index entry and ten columns, then fills leaf values, totals and the extra
            // per-unit figure. SumRowAndCol must follow the leaf fill because it reads those
            // leaves.
            string[] key, caption, dqdm;
            int[] index;
            decimal[,] db = null;
            bool[,] nn = null;

            ArrayList AExtra = null;
            ArrayList ANotIsNull = null;

            //生成主关键字、列名、编号三个
            FillIndex(out key, out caption, out index, out dqdm);
            //4、创建数组,和上边大小相同
            db = new decimal[key.Length, 10];
            // nn marks cells where at least one underlying sum was non-null; new cells start
            // false.
            nn = new bool[key.Length, 10];//flag表示所属临
            //这里都是原始数据直接汇总
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                FillData(key, dqdm, db, nn);
            }
            else
            {
                // Any list type other than the main one goes to FillData_2.
                FillData_2(key, dqdm, db, nn);
            }
            //这里有将数据区分行列汇总
            SumRowAndCol(db, nn);

            //特殊处理项级-一般性转移支付安排的地方专项
            FillExtro(key, dqdm, out AExtra, out ANotIsNull);


            // The report gets the suffixed year, the root code, the level and ten columns.
            // enumQSLX.NoCare is passed regardless of the aQSLX argument.
            clsReportData rltReportData = new clsReportData(_bName, _year,
                            _dqdm, _gljc, enumQSLX.NoCare, 10, "");
            //设置影响区项
            rltReportData.SetData(key, caption, index, dqdm, db, nn);
            //设置额外统计区项
            rltReportData.SetInfo(null, null, AExtra, ANotIsNull,
                new System.Collections.ArrayList(),
                new System.Collections.ArrayList());
            return rltReportData;
        }

        /// <summary>
        /// Attaches only the extra per-unit figure to an existing report. It rebuilds the index
        /// just to get the key count and unit codes FillExtro needs, and leaves the report's grid
        /// as it is.
        /// </summary>
        public void SetupRD(clsReportData rd)
        {
            string[] key, caption, dqdm;
            int[] index;
            ArrayList AExtra = null;
            ArrayList ANotIsNull = null;

            //生成主关键字、列名、编号三个
            FillIndex(out key, out caption, out index, out dqdm);
            //特殊处理项级-一般性转移支付安排的地方专项
            FillExtro(key, dqdm, out AExtra, out ANotIsNull);
            //设置额外统计区项
            rd.SetInfo(null, null, AExtra, ANotIsNull,
                new System.Collections.ArrayList(),
                new System.Collections.ArrayList());
        }

        /// <summary>
        /// Returns null for any input; reports here are built from the database by the
        /// parameterless Calc.
        /// </summary>
        public clsReportData Calc(clsReportData[] rds)
        {
            return null;
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool IsYunSuan()
        {
            return false;
        }

        /// <summary>
        /// Returns null rather than a list of report names.
        /// </summary>
        public string[] GetRepNames()
        {
            return null;
        }

        /// <summary>
        /// 得到数据集
        /// </summary>
        /// <returns></returns>
        private DataSet GetDataSet(string[] strSQLs, string[] strTableNames)
        {

            // Runs all statements through one connection and returns the resulting data set. A
            // non-empty ErroMessage becomes an exception carrying that text, any exception is
            // rethrown, and the connection is disposed either way.
            DataSet rlt = null;
            DataAcc.OleDataAcc MyDataAcc = null;
            try
            {
                MyDataAcc = new DataAcc.OleDataAcc(ConstString.GetConnectString());
                rlt = MyDataAcc.GetDataSet(strSQLs, strTableNames);
                // ErroMessage is checked even when GetDataSet returned, so a reported error is not
                // passed on as a partial data set.
                if (MyDataAcc.ErroMessage.Trim() != "")
                {
                    throw new Exception("获取数据信息失败。\n" + MyDataAcc.ErroMessage);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (MyDataAcc != null)
                {
                    MyDataAcc.Dispose();
                    MyDataAcc = null;
                }
            }
            return rlt;
        }
        /// <summary>
        /// Wraps one grouped DataTable and answers SUM queries for a single unit through
        /// DataTable.Compute. The table number given at construction picks the filter each method
        /// uses. SetDQDM must be called before each unit's sums; until then the unit suffix is
        /// empty and sums cover every unit.
        /// </summary>
        class MyXTable
        {
            private DataTable _dt = null;
            /// <summary>
            /// 1 for a table with an fl column, 2 for tables matched by code alone, 3 for table c;
            /// several methods throw for other numbers.
            /// </summary>
            private int _jbh = 0;
            /// <summary>
            /// A filter suffix beginning with " and ", so every filter it is appended to needs a
            /// leading condition.
            /// </summary>
            private string _dqdm = string.Empty;
            public MyXTable(DataTable dt, int JBH)
            {
                _dt = dt;
                _jbh = JBH;
            }

            /// <summary>
            /// 设置数据筛选的代码条件
            /// </summary>
            public void SetDQDM(string dqdm)
            {
                // Replaces the previous unit's suffix; trim() inside the expression matches codes
                // stored with trailing blanks.
                _dqdm = " and trim(dqdm)='" + dqdm.Trim() + "'";
            }
            /// <summary>
            /// 将取得数据域Decimal相关值
            /// </summary>
            private decimal ToDecimal(object o, out bool notIsNull)
            {
                // DataTable.Compute yields DBNull when no row matches, so an empty selection reads
                // as 0 with notIsNull false. That flag is what fills nn.
                if (o == null || o == System.DBNull.Value)
                {
                    notIsNull = false;
                    return 0;
                }
                else
                {
                    notIsNull = true;
                    return Convert.ToDecimal(o);
                }
            }

            /// <summary>
            /// Table 1: fl='2' rows whose code ends in 1, so both '11' and '21' count. Other
            /// tables: code '11' only.
            /// </summary>
            public decimal r2(string aFieldName, out bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(strCompute, "fl='2' and lsgx like '*1'" + _dqdm), out notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(strCompute, "lsgx='11'" + _dqdm), out notIsNull);
                }
            }

            /// <summary>
            /// Same as r2, with fl='3' for table 1 and code '21' for the others.
            /// </summary>
            public decimal r3(string aFieldName, out bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(strCompute, "fl='3' and lsgx like '*1'" + _dqdm), out notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(strCompute, "lsgx='21'" + _dqdm), out notIsNull);
                }
            }

            /// <summary>
            /// 顾名思义
            /// </summary>
            public decimal r2_1(string aFieldName, out bool notIsNull)
            {
                // Table 2 only, summing code '11'; any other table number throws
                // ApplicationException.
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 2)
                {
                    return ToDecimal(_dt.Compute(strCompute, "lsgx = '11'" + _dqdm), out notIsNull);
                }
                else
                {
                    throw new ApplicationException("r2_1(string aFieldName, ref bool notIsNull)方法是取基2_2表补充资料中央数据的专用方法，不能被其他表调用。");
                }
            }

            /// <summary>
            /// 顾名思义
            /// </summary>
            public decimal r2_2(string aFieldName, out bool notIsNull)
            {
                // Table 2 only, summing code '21'; other table numbers throw.
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 2)
                {
                    return ToDecimal(_dt.Compute(strCompute, "lsgx = '21'" + _dqdm), out notIsNull);
                }
                else
                {
                    throw new ApplicationException("r2_2(string aFieldName, ref bool notIsNull)方法是取基2_2表补充资料地方数据的专用方法，不能被其他表调用。");
                }
            }

            /// <summary>
            /// 顾名思义
            /// </summary>
            public decimal r1_2(string aFieldName, out bool notIsNull)
            {
                // Table 1 only: fl='1' rows whose code ends in 1; other table numbers throw.
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(strCompute, "fl='1' and lsgx like '*1'" + _dqdm), out notIsNull);
                }
                else
                {
                    throw new ApplicationException("r1_2(string aFieldName, ref bool notIsNull)方法是取基1_2表补充资料地方数据的专用方法，不能被其他表调用。");
                }
            }

            /// <summary>
            /// Table 1 only: fl='1' rows with code '11'; other table numbers throw.
            /// </summary>
            public decimal rzy1_2(string aFieldName, out bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(strCompute, "fl='1' and lsgx = '11'" + _dqdm), out notIsNull);
                }
                else
                {
                    throw new ApplicationException("r1_2(string aFieldName, ref bool notIsNull)方法是取基1_2表补充资料地方数据的专用方法，不能被其他表调用。");
                }
            }

            /// <summary>
            /// Table 1 only: fl='1' rows with code '21'; other table numbers throw.
            /// </summary>
            public decimal rdf1_2(string aFieldName, out bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(strCompute, "fl='1' and lsgx = '21'" + _dqdm), out notIsNull);
                }
                else
                {
                    throw new ApplicationException("r1_2(string aFieldName, ref bool notIsNull)方法是取基1_2表补充资料地方数据的专用方法，不能被其他表调用。");
                }
            }

            /// <summary>
            /// 顾名思义
            /// </summary>
            public decimal ex_2(string aFieldName, out bool notIsNull)
            {
                // Sums codes '11' and '21' together, restricted to fl=1 for table 1; FillExtro
                // uses it for the attach list.
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(strCompute, "(lsgx='11' or lsgx='21') and fl=1" + _dqdm), out notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(strCompute, "(lsgx='11' or lsgx='21')" + _dqdm), out notIsNull);
                }
            }

            /// <summary>
            /// fl=2，所属临：上下级往来：1上级，2下级
            /// </summary>
            public decimal r5(string aFieldName, out bool notIsNull)
            {
                // Table 1 filters on fl='2' alone. Other tables filter on the one-character code
                // '1', which fits tables grouped by the first character of PLSGXDM.
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(strCompute, "fl='2'" + _dqdm), out notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(strCompute, "lsgx='1'" + _dqdm), out notIsNull);
                }
            }

            /// <summary>
            /// fl=3，所属临：上下级往来：1上级，2下级
            /// </summary>
            public decimal r6(string aFieldName, out bool notIsNull)
            {
                // Counterpart of r5, using fl='3' or code '2'.
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(strCompute, "fl='3'" + _dqdm), out notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(strCompute, "lsgx='2'" + _dqdm), out notIsNull);
                }
            }
            /// <summary>
            /// 收入科目：上下级收支调剂收入
            /// </summary>
            public decimal r8(string aFieldName, out bool notIsNull)
            {
                // Ignores the table number and matches the full code '14', so it finds rows only
                // in tables that keep two-character codes.
                string strCompute = "SUM(" + aFieldName + ")";
                return ToDecimal(_dt.Compute(strCompute, "lsgx='14'" + _dqdm), out notIsNull);
            }

            /// <summary>
            /// 支出科目：上下级补助援助性支出
            /// </summary>
            public decimal r9(string aFieldName, out bool notIsNull)
            {
                // Full code '24', whatever the table number.
                string strCompute = "SUM(" + aFieldName + ")";
                return ToDecimal(_dt.Compute(strCompute, "lsgx='24'" + _dqdm), out notIsNull);
            }

            /// <summary>
            /// 支出科目：上下级上解
            /// </summary>
            public decimal r10(string aFieldName, out bool notIsNull)
            {
                // Full code '25', whatever the table number.
                string strCompute = "SUM(" + aFieldName + ")";
                return ToDecimal(_dt.Compute(strCompute, "lsgx='25'" + _dqdm), out notIsNull);
            }

            /// <summary>
            /// Table 1: fl=1 rows with codes '1' or '2'. Table 2: those codes alone. Any other
            /// number: codes '14', '24' and '25'.
            /// </summary>
            public decimal ex_1(string aFieldName, out bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(strCompute, "(lsgx='1' or lsgx='2') and fl=1" + _dqdm), out notIsNull);
                }
                else if (_jbh == 2)
                {
                    return ToDecimal(_dt.Compute(strCompute, "(lsgx='1' or lsgx='2')" + _dqdm), out notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(strCompute, "(lsgx='14' or lsgx='24' or lsgx='25')" + _dqdm), out notIsNull);
                }
            }
            
            /// <summary>
            /// Sums with a caller-given filter plus the unit suffix. Once SetDQDM has run, the
            /// filter must be non-empty, because the suffix starts with "and".
            /// </summary>
            public decimal ex(string aFieldName,string filter, out bool notIsNull)
            {
                string strCompute = "SUM(" + aFieldName + ")";
                return ToDecimal(_dt.Compute(strCompute, filter + _dqdm), out notIsNull);
            }
        }
    }
}
