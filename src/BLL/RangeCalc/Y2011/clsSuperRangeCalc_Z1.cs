/*
 * Builds one report block from aggregated database tables, keyed by list entry and DQDM code. Calc
 * runs the steps in a fixed order. FillIndex lays out the rows as list keys crossed with DQDM
 * codes. FillData (main list) or FillData_2 (attach list) fills the base columns from grouped SQL
 * results through MyXTable sums. SumRowAndCol then derives subtotal rows and total columns, and
 * FillExtro builds two extra per-DQDM arrays. Every query reads the year-suffixed tables, and all
 * of them share the DQDM filter that the constructor builds once from the root code and _gljc.
 */
using System;
using System.Data;
using System.Collections;   
using System.Text;
using System.Collections.Generic;
namespace BLL.RangeCalc.Y2011
{
    public class clsSuperRangeCalc_Z1 : ISuperRangeCalc
    {
        #region 全局变量
        private string _bName = String.Empty;
        /// <summary>
        /// Table-name suffix appended to every T_DQ_, T_JB… query; it already carries "_sn" when
        /// the previous-year tables were requested.
        /// </summary>
        private String _year = String.Empty;
        private string _dqdm = String.Empty;
        /// <summary>
        /// Number of levels below the root to include; 0 means only the root code itself, and then
        /// no DQDM listing query is run at all.
        /// </summary>
        private int _gljc = 0;
        private enumListType _listType = enumListType.ShouRuLeiBie_Main;
        /// <summary>
        /// SQL predicate shared by FillIndex, FillData, FillData_2 and FillExtro, used only when
        /// _gljc &gt; 0.
        /// </summary>
        private string _dqdmFilter = String.Empty;
        #endregion

        #region 构造函数

        /// <summary>
        /// Stores the inputs and precomputes _dqdmFilter. The filter keeps PDQDM codes whose
        /// trimmed length is within the requested depth, or whose tail is a run of zeros of the
        /// matching length. The root "00" is handled on its own because it has no prefix to match.
        /// </summary>
        public clsSuperRangeCalc_Z1(String aBName, String aYear, String aRootDQDM, enumListType aListType, int aGLJC, enumQSLX aQSLX, bool aIsLastYear)
        {
            _bName = aBName;
            // When aIsLastYear is set, the suffix becomes e.g. "2011_sn", so every table name
            // built later points at the "_sn" tables.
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

            // Root case example: _gljc = 1 gives 8 zeros and " (LEN(RTRIM(PDQDM))<=2 OR PDQDM LIKE
            // '%00000000') ". _gljc = 2 gives 6 zeros and a length limit of 4.
            if (_dqdm == "00")
            {
                StringBuilder zeroBuilder = new StringBuilder();
                // The zero count is 8 - (_gljc - 1) * 2. When it goes negative (here _gljc of 6 or
                // more), StringBuilder.Append throws ArgumentOutOfRangeException, so the
                // constructor itself fails.
                zeroBuilder.Append('0', 8 - (_gljc - 1) * 2);
                _dqdmFilter = " (LEN(RTRIM(PDQDM))<=" + (_gljc * 2).ToString() + " OR PDQDM LIKE '%" + zeroBuilder.ToString() + "') ";
            }
            else
            {
                StringBuilder zeroBuilder = new StringBuilder();
                // Non-root example: _dqdm "12", _gljc 1 gives 8 - 2 = 6 zeros. The predicate
                // becomes "PDQDM LIKE '12%' AND (LEN(RTRIM(PDQDM))<=4 OR PDQDM LIKE '%000000')".
                // Single quotes in the code are doubled before they go into the LIKE literal.
                zeroBuilder.Append('0', 8 - (_dqdm.Length + (_gljc - 1) * 2));
                _dqdmFilter = " PDQDM LIKE '" + _dqdm.Replace("'", "''") + "%' AND (LEN(RTRIM(PDQDM))<=" + (_dqdm.Length + _gljc * 2).ToString() + " OR PDQDM LIKE '%" + zeroBuilder.ToString() + "') ";
            }
        }
        #endregion

        #region 内部方法 -- 从数据库中读取关键字
        /// <summary>
        /// 从数据库中读取关键字
        /// </summary>
        /// <param name="strSql"></param>
        /// <param name="aKey"></param>
        /// <param name="aCaption"></param>
        /// <param name="aDQDM"></param>
        private void ReadIndexToArray(String strSql, ArrayList aKey, ArrayList aCaption, ArrayList aDQDM)
        {
            // Appends one entry per result row to the three parallel lists: the trimmed column 0,
            // a caption, and column 2. The same position therefore refers to the same row in all
            // three lists.
            DataAcc.OleDataAcc oleAcc = null;
            System.Data.IDataReader dr = null;
            String tempKey = String.Empty;
            try
            {
                // Opens its own connection for this one reader; both are released in the finally
                // block whether or not reading succeeds.
                oleAcc = new DataAcc.OleDataAcc(ConstString.GetConnectString());
                dr = oleAcc.GetDataReader(strSql);
                while (dr.Read())
                {
                    tempKey = dr.GetString(0).Trim();
                    aKey.Add(tempKey);
                    // The root code "00" always gets the fixed caption "全国" rather than column 1
                    // from the table.
                    if (tempKey.Length == 2 && tempKey == "00")
                    {
                        aCaption.Add("全国");
                    }
                    else
                    {
                        aCaption.Add(dr.GetString(1));
                    }
                    // Column 2 is read untrimmed, unlike the key in column 0.
                    aDQDM.Add(dr.GetString(2));
                }
            }
            catch (Exception ex)
            {
                // Errors are handed to ManageException and not rethrown. The caller then carries
                // on with whatever rows were read before the failure, possibly none.
                CommonLib.clsManageException.ManageException(ex);
            }
            finally
            {
                // The reader is closed before the connection is disposed.
                if (dr != null)
                {
                    dr.Close();
                    dr.Dispose();
                    dr = null;
                }
                if (oleAcc != null)
                {
                    oleAcc.Dispose();
                    oleAcc = null;
                }
            }
        }
        #endregion

        #region 内部方法 -- 从数据库中读取关键字索引
        /// <summary>
        /// 从数据库中读取关键字索引
        /// </summary>
        /// <param name="key"></param>
        /// <param name="caption"></param>
        /// <param name="index"></param>
        /// <param name="dqdm"></param>
        private void FillIndex(out string[] key, out string[] caption, out int[] index, out string[] dqdm)
        {
            // The listing query is built only for _gljc > 0. With _gljc 0 the builder stays empty
            // and the single-code branch below supplies the rows.
            StringBuilder strSql = new StringBuilder();
            if (_gljc > 0)
            {
                // PDQDM is selected twice, so that column 2 of the reader exists for
                // ReadIndexToArray. ORDER BY PDQDM fixes the order of DQDM codes inside every key
                // block.
                strSql.Append("SELECT PDQDM,PMC,PDQDM as PDQDM1 FROM T_DQ_");
                strSql.Append(_year);
                strSql.Append(" WHERE (");
                strSql.Append(_dqdmFilter);
                strSql.Append(") ORDER BY PDQDM");
            }

            ArrayList tempKey = new ArrayList();
            ArrayList tempCaption = new ArrayList();
            ArrayList tempDQDM = new ArrayList();
            // Skips the database entirely when no query was built, leaving the temporary lists
            // empty.
            if (strSql.Length > 0)
            {
                ReadIndexToArray(strSql.ToString(), tempKey, tempCaption, tempDQDM);
            }

            ArrayList retKey = new ArrayList();
            ArrayList retCaption = new ArrayList();
            ArrayList retDQDM = new ArrayList();
            bool IsMain = _listType == enumListType.ShouRuLeiBie_Main;
            // The key list chosen here must match the one used by FillData, FillData_2 and
            // FillExtro, because all of them select it from _listType in the same way.
            BLL.RangeCalc.Y2010.clsSRLBListInfo listInfo = BLL.RangeCalc.Y2010.clsSRLBListInfo.GetSRLBListInfo(IsMain);
            if (_gljc > 0)
            {
                // Rows are laid out key-major: row = srlb * codeCount + dq. With 20 keys and 3
                // codes there are 60 rows, and row 4 is key 1 with the second code. SumRowAndCol
                // and FillExtro both rely on this block layout.
                index = new int[listInfo.GetKeyCount() * tempKey.Count];
                for (int srlb = 0; srlb < listInfo.GetKeyCount(); srlb++)
                {
                    for (int dq = 0; dq < tempKey.Count; dq++)
                    {
                        retKey.Add(listInfo.GetKeyAt(srlb).Index.ToString());
                        retCaption.Add(tempCaption[dq].ToString());
                        // The DQDM returned per row is the trimmed column 0 (tempKey), not the
                        // column 2 list, which is not used further here.
                        retDQDM.Add(tempKey[dq].ToString());
                        index[srlb * tempKey.Count + dq] = listInfo.GetKeyAt(srlb).Index;
                    }
                }
            }
            else
            {
                // Single-code case: one row per key, every row carries _dqdm, and the caption is
                // looked up once through clsDQExplain for that code.
                index = new int[listInfo.GetKeyCount()];
                BLL.RangeCalc.Explain.clsDQExplain dqExplain = new BLL.RangeCalc.Explain.clsDQExplain(_year);
                string explain = dqExplain.GetExplainByCode(_dqdm);
                for (int srlb = 0; srlb < listInfo.GetKeyCount(); srlb++)
                {
                    retKey.Add(listInfo.GetKeyAt(srlb).Index.ToString());
                    retCaption.Add(explain);
                    retDQDM.Add(_dqdm);
                    index[srlb] = listInfo.GetKeyAt(srlb).Index;
                }
            }

            // The string keys are the decimal text of each list entry's Index. FillData's switch
            // cases compare against these strings.
            key = ((String[])retKey.ToArray(typeof(string)));
            caption = ((String[])retCaption.ToArray(typeof(string)));
            dqdm = ((String[])retDQDM.ToArray(typeof(string)));
        }
        #endregion

        #region 辅助功能--SQL
        /// <summary>
        /// Returns a SELECT-list fragment that starts with a comma, so callers can append it
        /// straight after their GROUP BY columns. For example, fields x1 and x2 give ",SUM(x1) AS
        /// &lt;intro1&gt;,SUM(x2) AS &lt;intro2&gt;". Each alias comes from clsJBExplain for that
        /// table and field.
        /// </summary>
        private string BuildSumField(string aTableName)
        {
            BLL.RangeCalc.Explain.clsJBExplain jbExplain = new BLL.RangeCalc.Explain.clsJBExplain(_year);
            StringBuilder sumField = new StringBuilder();
            string[] fieldNames = jbExplain.GetFieldsByTableName(aTableName);
            foreach (string fieldName in fieldNames)
            {
                sumField.Append(",SUM(").Append(fieldName).Append(") AS ");
                sumField.Append(jbExplain.GetIntroNameByFieldName(aTableName, fieldName));
            }

            // These two tables also get PJYSR_ZC summed. MyXTable calls on "PJYSR_ZC" against
            // tables a and b depend on this column being present in the result.
            if (aTableName == "T_JB1_2" || aTableName == "T_JB2_2")
            {
                sumField.Append(",SUM(PJYSR_ZC) AS PJYSR_ZC");
            }
            return sumField.ToString();
        }
        #endregion

        #region 内部方法 -- (基1、基2、基3、基bc1、基bc2、基bc3)填入tempData中
        /// <summary>
        /// (基1、基2、基3、基bc1、基bc2、基bc3)填入tempData中
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dqdm"></param>
        /// <param name="tempData"></param>
        private void FillData(String[] key, String[] dqdm, decimal[,] tempData, bool[,] tempIsNotNull)
        {
            // Main-list data load. It runs six grouped queries in one GetDataSet call, wraps each
            // result in a MyXTable, and fills columns 4, 5, 7, 8 and 9 of each row from its key.
            // Columns 0, 1, 2, 3 and 6 are left for SumRowAndCol.
            StringBuilder tempFilter = new StringBuilder();
            String[] tableNames = new String[6];
            String[] tableIntros = new String[6];
            DataSet dsxls = null;
            MyXTable dt1, dt2, dt3, dt5, dt6, dt7;
            BLL.RangeCalc.Y2010.clsSRLBListInfo listInfo = null;
            listInfo = BLL.RangeCalc.Y2010.clsSRLBListInfo.GetSRLBListInfo(_listType == enumListType.ShouRuLeiBie_Main);

            // With _gljc 0 the rows are restricted to the exact root code; otherwise the shared
            // depth filter from the constructor applies.
            if (_gljc == 0)
            {
                tempFilter.Append(" WHERE PDQDM = '").Append(_dqdm.Trim().Replace("'", "''")).Append("' ");

                int SRLBCount = key.Length / listInfo.GetKeyCount();
            }
            else
            {
                tempFilter.Append(" WHERE (").Append(_dqdmFilter).Append(")");
            }

            int idx = tableNames.Length - 6;
            // Table "a" groups by the first character of PLSGXDM and by PFL, which is why r5 and
            // r6 on JBH 1 filter on fl while the JBH 2 tables filter on lsgx '1' or '2'.
            tableNames[idx] = "SELECT PDQDM AS DQDM,PFL AS FL,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JB1_2") + " FROM T_JB1_2S_" + _year + tempFilter + " GROUP BY PDQDM,PFL,LEFT(PLSGXDM,1)";
            tableIntros[idx] = "a";

            idx = tableNames.Length - 5;
            tableNames[idx] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JB2_2") + " FROM T_JB2_2S_" + _year + tempFilter + " GROUP BY PDQDM,LEFT(PLSGXDM,1)";
            tableIntros[idx] = "b";

            idx = tableNames.Length - 4;
            // Table "c" alone keeps the full PLSGXDM code. Only two-character values such as '14',
            // '24' and '25' can match the r8, r9 and r10 filters, so those calls are made only on
            // dt3.
            tableNames[idx] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX" + BuildSumField("T_JB3_2") + " FROM T_JB3_2S_" + _year + tempFilter + " GROUP BY PDQDM,PLSGXDM";
            tableIntros[idx] = "c";

            idx = tableNames.Length - 3;
            tableNames[idx] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JBBC1") + " FROM T_JBBC1S_" + _year + tempFilter + " GROUP BY PDQDM,LEFT(PLSGXDM,1)";
            tableIntros[idx] = "d";

            idx = tableNames.Length - 2;
            tableNames[idx] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JBBC2") + " FROM T_JBBC2S_" + _year + tempFilter + " GROUP BY PDQDM,LEFT(PLSGXDM,1)";
            tableIntros[idx] = "e";

            idx = tableNames.Length - 1;
            tableNames[idx] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JBBC3") + " FROM T_JBBC3S_" + _year + tempFilter + " GROUP BY PDQDM,LEFT(PLSGXDM,1)";
            tableIntros[idx] = "f";
            // The flags are shared scratch values. Each MyXTable call overwrites its own flag
            // before the OR that reads it, so a row's null state never depends on an earlier row
            // or case.
            bool notIsNull1, notIsNull2, notIsNull3, notIsNull5, notIsNull6, notIsNull7, notIsNull8, notIsNull9, notIsNull13, notIsNull14;
            notIsNull1 = false;
            notIsNull2 = false;
            notIsNull3 = false;
            notIsNull5 = false;
            notIsNull6 = false;
            notIsNull7 = false;
            notIsNull8 = false;
            notIsNull9 = false;
            notIsNull13 = false;
            notIsNull14 = false;
            // Result tables come back in array order, so Tables[0..5] correspond to "a".."f".
            dsxls = GetDataSet(tableNames, tableIntros);
            // The second argument selects MyXTable's filter rules. Tables a, b and c use 1, 2 and
            // 3, and tables d, e and f reuse rule 2 because they share table b's one-character
            // LSGX grouping.
            dt1 = new MyXTable(dsxls.Tables[0], 1);
            dt2 = new MyXTable(dsxls.Tables[1], 2);
            dt3 = new MyXTable(dsxls.Tables[2], 3);
            dt5 = new MyXTable(dsxls.Tables[3], 2);
            dt6 = new MyXTable(dsxls.Tables[4], 2);
            dt7 = new MyXTable(dsxls.Tables[5], 2);

            // One pass per row; the row's own DQDM narrows every sum before its key's formulas
            // run.
            for (int i = 0; i < key.Length; i++)
            {
                // SetDQDM must precede any sum. Without it, MyXTable's region condition stays
                // empty and every Compute would total all codes returned by the query.
                dt1.SetDQDM(dqdm[i]);
                dt2.SetDQDM(dqdm[i]);
                dt3.SetDQDM(dqdm[i]);
                dt5.SetDQDM(dqdm[i]);
                dt6.SetDQDM(dqdm[i]);
                dt7.SetDQDM(dqdm[i]);
                // Keys without a case here (for example the subtotal rows) keep 0 and false.
                // SumRowAndCol later overwrites the subtotal rows.
                switch (key[i])
                {
                    case "4":
                        // Column 4 takes the fl='2' part of table a plus the lsgx='1' part of
                        // table b; column 5 does the same with fl='3' and lsgx='2'. The flag is
                        // true if either sum found a non-null value, so a row with data in only
                        // one table still counts as present.
                        tempData[i, 4] = dt1.ex("X3", "fl='2'", ref notIsNull1) + dt2.r5("X3", ref notIsNull2);
                        tempIsNotNull[i, 4] = notIsNull1 || notIsNull2;

                        tempData[i, 5] = dt1.ex("X3", "fl='3'", ref notIsNull1) + dt2.r6("X3", ref notIsNull2);
                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull2;

                        // r8, r9 and r10 read the lsgx '14', '24' and '25' groups of table c into
                        // columns 7, 8 and 9.
                        tempData[i, 7] = dt3.r8("x3", ref notIsNull3);

                        tempIsNotNull[i, 7] = notIsNull3;

                        tempData[i, 8] = dt3.r9("x3", ref notIsNull3);

                        tempIsNotNull[i, 8] = notIsNull3;

                        tempData[i, 9] = dt3.r10("x3", ref notIsNull3);

                        tempIsNotNull[i, 9] = notIsNull3;

                        break;

                    case "5":
                        tempData[i, 4] = dt1.ex("X17", "fl='2'", ref notIsNull1) + dt2.r5("x17", ref notIsNull2);
                        tempIsNotNull[i, 4] = notIsNull1 || notIsNull2;

                        tempData[i, 5] = dt1.ex("X17", "fl='3'", ref notIsNull1) + dt2.r6("X17", ref notIsNull2);
                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull2;

                        tempData[i, 7] = dt3.r8("x15", ref notIsNull3);

                        tempIsNotNull[i, 7] = notIsNull3;

                        tempData[i, 8] = dt3.r9("x15", ref notIsNull3);

                        tempIsNotNull[i, 8] = notIsNull3;

                        tempData[i, 9] = dt3.r10("x15", ref notIsNull3);

                        tempIsNotNull[i, 9] = notIsNull3;

                        break;

                    case "6":
                        // Key "6" nets table e (x1 minus x2) into the table a figure, and leaves
                        // columns 7 to 9 untouched.
                        tempData[i, 4] =
                            dt1.ex("X4", "fl='2'", ref notIsNull1) +
                            dt6.r5("x1", ref notIsNull2) -
                            dt6.r5("x2", ref notIsNull3);
                        tempIsNotNull[i, 4] = notIsNull1 || notIsNull2 || notIsNull3;

                        tempData[i, 5] =
                            dt1.ex("X4", "fl='3'", ref notIsNull1) +
                            dt6.r6("x1", ref notIsNull2) -
                            dt6.r6("x2", ref notIsNull3);
                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull2 || notIsNull3;

                        break;

                    case "7":
                        // Key "7" adds table d's x1 as a third term on top of the table a and
                        // table b figures.
                        tempData[i, 4] =
                            dt1.ex("X5", "fl='2'", ref notIsNull1) +
                            dt2.r5("x4", ref notIsNull2) +
                            dt5.r5("x1", ref notIsNull3);
                        tempIsNotNull[i, 4] = notIsNull1 || notIsNull2 || notIsNull3;

                        tempData[i, 5] =
                            dt1.ex("X5", "fl='3'", ref notIsNull1) +
                            dt2.r6("X4", ref notIsNull2) +
                            dt5.r6("x1", ref notIsNull3);
                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull2 || notIsNull3;

                        tempData[i, 7] = dt3.r8("x4", ref notIsNull3);

                        tempIsNotNull[i, 7] = notIsNull3;

                        tempData[i, 8] = dt3.r9("x4", ref notIsNull3);

                        tempIsNotNull[i, 8] = notIsNull3;

                        tempData[i, 9] = dt3.r10("x4", ref notIsNull3);

                        tempIsNotNull[i, 9] = notIsNull3;

                        break;

                    case "9":
                        tempData[i, 4] = dt1.ex("X6", "fl='2'", ref notIsNull1) + dt2.r5("x5", ref notIsNull2);
                        tempIsNotNull[i, 4] = notIsNull1 || notIsNull2;

                        tempData[i, 5] = dt1.ex("X6", "fl='3'", ref notIsNull1) + dt2.r6("X5", ref notIsNull2);
                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull2;

                        tempData[i, 7] = dt3.r8("x5", ref notIsNull3);

                        tempIsNotNull[i, 7] = notIsNull3;

                        tempData[i, 8] = dt3.r9("x5", ref notIsNull3);

                        tempIsNotNull[i, 8] = notIsNull3;

                        tempData[i, 9] = dt3.r10("x5", ref notIsNull3);

                        tempIsNotNull[i, 9] = notIsNull3;

                        break;

                    case "10":
                        tempData[i, 5] = dt1.ex("X7", "fl='3'", ref notIsNull1) + dt2.r6("X6", ref notIsNull2);
                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull2;

                        tempData[i, 8] = dt3.r9("x6", ref notIsNull3);

                        tempIsNotNull[i, 8] = notIsNull3;

                        tempData[i, 9] = dt3.r10("x6", ref notIsNull3);

                        tempIsNotNull[i, 9] = notIsNull3;

                        break;

                    case "11":
                        tempData[i, 4] = dt1.ex("X8", "fl='2'", ref notIsNull1) + dt2.r5("X7", ref notIsNull2);
                        tempIsNotNull[i, 4] = notIsNull1 || notIsNull2;

                        tempData[i, 5] = dt1.ex("X8", "fl='3'", ref notIsNull1) + dt2.r6("X7", ref notIsNull2);
                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull2;

                        tempData[i, 8] = dt3.r9("x7", ref notIsNull3);

                        tempIsNotNull[i, 8] = notIsNull3;

                        tempData[i, 9] = dt3.r10("x7", ref notIsNull3);

                        tempIsNotNull[i, 9] = notIsNull3;

                        break;

                    case "12":
                        tempData[i, 7] = dt3.r8("x9", ref notIsNull3);
                        tempIsNotNull[i, 7] = notIsNull3;

                        tempData[i, 8] = dt3.r9("x9", ref notIsNull3);
                        tempIsNotNull[i, 8] = notIsNull3;

                        break;

                    case "13":
                        decimal Temp3, Temp4;
                        // PJYSR_ZC exists in tables a and b only because BuildSumField adds it.
                        // Column 4 is PJYSR_ZC plus x16 from both tables, each restricted to fl=2;
                        // column 5 repeats this with fl=3.
                        Temp3 = dt1.ex("PJYSR_ZC", "fl=2", ref notIsNull1);
                        Temp4 = dt2.r5("PJYSR_ZC", ref notIsNull2);
                        tempData[i, 4] =
                            Temp3 + dt1.ex("x16", "fl=2", ref notIsNull3) +
                            Temp4 + dt2.r5("x16", ref notIsNull5);
                        tempIsNotNull[i, 4] = notIsNull1 || notIsNull3 || notIsNull2 || notIsNull5;

                        Temp3 = dt1.ex("PJYSR_ZC", "fl=3", ref notIsNull1);
                        Temp4 = dt2.r6("PJYSR_ZC", ref notIsNull2);
                        tempData[i, 5] =
                            Temp3 + dt1.ex("x16", "fl=3", ref notIsNull3) +
                            Temp4 + dt2.r6("x16", ref notIsNull5);

                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull3 || notIsNull2
                            || notIsNull5;

                        tempData[i, 7] = dt3.r8("x12", ref notIsNull3);

                        tempIsNotNull[i, 7] = notIsNull3;

                        tempData[i, 8] = dt3.r9("x12", ref notIsNull3);

                        tempIsNotNull[i, 8] = notIsNull3;

                        break;

                    case "14":
                        // Key "14" mixes fl=1 rows of table a, table b's f5 and table f's x1.
                        // Column 5 subtracts f3 and f7 from f2 and f6 before adding the others.
                        tempData[i, 4] =
                            dt1.ex("f3", "fl=1", ref notIsNull1) +
                            dt1.ex("f7", "fl=1", ref notIsNull2) +
                            dt2.r5("f5", ref notIsNull3) +
                            dt7.r5("x1", ref notIsNull5);

                        tempIsNotNull[i, 4] = notIsNull1 || notIsNull2 || notIsNull3 || notIsNull5;

                        tempData[i, 5] =
                            dt1.ex("f2", "fl=1", ref notIsNull1) -
                            dt1.ex("f3", "fl=1", ref notIsNull2) +
                            dt1.ex("f6", "fl=1", ref notIsNull3) -
                            dt1.ex("f7", "fl=1", ref notIsNull5) +
                            dt2.r6("f5", ref notIsNull6) +
                            dt7.r6("x1", ref notIsNull7);

                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull2 || notIsNull3
                            || notIsNull5 || notIsNull6 || notIsNull7;

                        tempData[i, 7] =
                            dt3.r8("f2", ref notIsNull3) +
                            dt3.r8("f5", ref notIsNull5);

                        tempIsNotNull[i, 7] = notIsNull3 || notIsNull5;

                        tempData[i, 8] =
                            dt3.r9("f2", ref notIsNull3) +
                            dt3.r9("f5", ref notIsNull5);

                        tempIsNotNull[i, 8] = notIsNull3 || notIsNull5;

                        tempData[i, 9] =
                            dt3.r10("f2", ref notIsNull3) +
                            dt3.r10("f5", ref notIsNull5);

                        tempIsNotNull[i, 9] = notIsNull3 || notIsNull5;

                        break;

                    case "15":
                        tempData[i, 9] = dt3.r10("x9", ref notIsNull3);

                        tempIsNotNull[i, 9] = notIsNull3;

                        break;

                    case "16"://决算总支出
                        tempData[i, 4] = dt1.ex("x15", "fl=2", ref notIsNull1) + dt2.r5("x15", ref notIsNull2);

                        tempIsNotNull[i, 4] = notIsNull1 || notIsNull2;

                        tempData[i, 5] = dt1.ex("x15", "fl=3", ref notIsNull1) + dt2.r6("x15", ref notIsNull2);

                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull2;

                        tempData[i, 7] = dt3.r8("x14", ref notIsNull3);

                        tempIsNotNull[i, 7] = notIsNull3;

                        tempData[i, 8] = dt3.r9("x14", ref notIsNull3);

                        tempIsNotNull[i, 8] = notIsNull3;

                        tempData[i, 9] = dt3.r10("x14", ref notIsNull3);

                        tempIsNotNull[i, 9] = notIsNull3;

                        break;

                    case "17":
                        tempData[i, 4] = dt2.r5("f2", ref notIsNull1);
                        tempIsNotNull[i, 4] = notIsNull1;

                        tempData[i, 5] = dt2.r6("f2", ref notIsNull1);
                        tempIsNotNull[i, 5] = notIsNull1;

                        break;

                    case "18":
                        // Key "18" subtracts table a's f2 for fl=1 rows whose lsgx starts with '1'
                        // (column 4) or '2' (column 5). Columns 7 to 9 subtract table c's f2 from
                        // x10.
                        tempData[i, 4] =
                            dt1.ex("x9", "fl=2", ref notIsNull1) +
                            dt2.r5("x9", ref notIsNull2) -
                            dt1.ex("f2", "fl=1 and lsgx like '1%' ", ref notIsNull3);
                        tempIsNotNull[i, 4] = notIsNull1 || notIsNull2 || notIsNull3;

                        tempData[i, 5] =
                            dt1.ex("x9", "fl=3", ref notIsNull1) +
                            dt2.r6("x9", ref notIsNull2) -
                            dt1.ex("f2", "fl=1 and lsgx like '2%' ", ref notIsNull3);
                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull2 || notIsNull3;

                        tempData[i, 7] = dt3.r8("x10", ref notIsNull1) - dt3.r8("f2", ref notIsNull2);
                        tempIsNotNull[i, 7] = notIsNull1 || notIsNull2;

                        tempData[i, 8] = dt3.r9("x10", ref notIsNull1) - dt3.r9("f2", ref notIsNull2);
                        tempIsNotNull[i, 8] = notIsNull1 || notIsNull2;

                        tempData[i, 9] = dt3.r10("x10", ref notIsNull1) - dt3.r10("f2", ref notIsNull2);
                        tempIsNotNull[i, 9] = notIsNull1 || notIsNull2;

                        break;

                    case "19":
                        tempData[i, 4] = dt1.ex("x10", "fl=2", ref notIsNull1) + dt2.r5("x10", ref notIsNull2);
                        tempIsNotNull[i, 4] = notIsNull1 || notIsNull2;

                        tempData[i, 5] = dt1.ex("x10", "fl=3", ref notIsNull1) + dt2.r6("x10", ref notIsNull2);
                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull2;

                        tempData[i, 7] = dt3.r8("x11", ref notIsNull1);
                        tempIsNotNull[i, 7] = notIsNull1;

                        tempData[i, 8] = dt3.r9("x11", ref notIsNull1);
                        tempIsNotNull[i, 8] = notIsNull1;

                        tempData[i, 9] = dt3.r10("x11", ref notIsNull1);
                        tempIsNotNull[i, 9] = notIsNull1;

                        break;

                    case "20"://本年结余
                        // Key "20" is x12 + x14 - x15 - x16 from tables a and b, minus table a's
                        // fl=1 f6 for the matching lsgx prefix and minus table b's f5. The flag is
                        // true when any of the ten terms had data.
                        tempData[i, 4] =
                            dt1.ex("x12", "fl=2", ref notIsNull1) +
                            dt1.ex("x14", "fl=2", ref notIsNull2) -
                            dt1.ex("x15", "fl=2", ref notIsNull3) -
                            dt1.ex("x16", "fl=2", ref notIsNull5) -
                            dt1.ex("f6", "fl=1 and lsgx like '1%' ", ref notIsNull6) +
                            dt2.r5("x12", ref notIsNull7) +
                            dt2.r5("x14", ref notIsNull8) -
                            dt2.r5("x15", ref notIsNull9) -
                            dt2.r5("x16", ref notIsNull13) -
                            dt2.r5("f5", ref notIsNull14);

                        tempIsNotNull[i, 4] = notIsNull1 || notIsNull2 || notIsNull3
                            || notIsNull5 || notIsNull6 || notIsNull7 || notIsNull8
                            || notIsNull9 || notIsNull13 || notIsNull14;

                        tempData[i, 5] =
                            dt1.ex("x12", "fl=3", ref notIsNull1) +
                            dt1.ex("x14", "fl=3", ref notIsNull2) -
                            dt1.ex("x15", "fl=3", ref notIsNull3) -
                            dt1.ex("x16", "fl=3", ref notIsNull5) -
                            dt1.ex("f6", "fl=1 and lsgx like '2%' ", ref notIsNull6) +
                            dt2.r6("x12", ref notIsNull7) +
                            dt2.r6("x14", ref notIsNull8) -
                            dt2.r6("x15", ref notIsNull9) -
                            dt2.r6("x16", ref notIsNull13) -
                            dt2.r6("f5", ref notIsNull14);

                        tempIsNotNull[i, 5] = notIsNull1 || notIsNull2 || notIsNull3 ||
                            notIsNull5 || notIsNull6 || notIsNull7 || notIsNull8 ||
                            notIsNull9 || notIsNull13 || notIsNull14;

                        tempData[i, 7] =
                            dt3.r8("x13", ref notIsNull3) -
                            dt3.r8("x14", ref notIsNull5) -
                            dt3.r8("f5", ref notIsNull6);

                        tempIsNotNull[i, 7] = notIsNull3 || notIsNull5 || notIsNull6;

                        tempData[i, 8] =
                            dt3.r9("x13", ref notIsNull3) -
                            dt3.r9("x14", ref notIsNull5) -
                            dt3.r9("f5", ref notIsNull6);

                        tempIsNotNull[i, 8] = notIsNull3 || notIsNull5 || notIsNull6;

                        // Column 9 has an extra + x12 term that columns 7 and 8 do not have.
                        tempData[i, 9] =
                            dt3.r10("x13", ref notIsNull3) -
                            dt3.r10("x14", ref notIsNull5) +
                            dt3.r10("x12", ref notIsNull6) -
                            dt3.r10("f5", ref notIsNull7);

                        tempIsNotNull[i, 9] = notIsNull3 || notIsNull5 || notIsNull6 || notIsNull7;

                        break;
                }
            }

            // The DataSet is released here; the MyXTable wrappers still refer to its tables but
            // are not used after this point.
            dsxls.Dispose();
            dsxls = null;
        }
        #endregion

        #region 填入地市级汇总数据SY
        /// <summary>
        /// Attach-list data load. Only rows with PLSGXDM '11' or '21' are queried, grouped by the
        /// full code, and only columns 1 and 2 are filled. SumRowAndCol then adds them into column
        /// 0.
        /// </summary>
        private void FillData_2(string[] key, string[] dqdm, decimal[,] tempData, bool[,] tempIsNotNull)
        {
            StringBuilder tempFilter = new StringBuilder();

            String[] tableNames = new String[2];
            String[] tableIntros = new String[2];
            DataSet dsxls = null;
            MyXTable dt1, dt2;
            BLL.RangeCalc.Y2010.clsSRLBListInfo listInfo = null;
            listInfo = BLL.RangeCalc.Y2010.clsSRLBListInfo.GetSRLBListInfo(_listType == enumListType.ShouRuLeiBie_Main);

            if (_gljc == 0)
            {
                tempFilter.Append(" WHERE PDQDM = '").Append(_dqdm.Trim().Replace("'", "''")).Append("' ");
                int SRLBCount = key.Length / listInfo.GetKeyCount();
            }
            else
            {
                tempFilter.Append(" WHERE (").Append(_dqdmFilter).Append(")");
            }
            // Appended after the WHERE clause built above, so both the exact-code and the
            // depth-filter branches get this restriction.
            tempFilter.Append(" AND PLSGXDM IN( '11','21') ");
            int idx = tableNames.Length - 2;
            // Unlike FillData, table "a" here keeps the full PLSGXDM. The JBH 2 rules in r2 and r3
            // ('11' and '21') therefore match, and "lsgx like '*1'" on JBH 1 covers both codes.
            tableNames[idx] = "SELECT PDQDM AS DQDM,PFL AS FL,PLSGXDM AS LSGX" + BuildSumField("T_JB1_2") + " FROM T_JB1_2S_" + _year + tempFilter + " GROUP BY PDQDM,PFL,PLSGXDM";
            tableIntros[idx] = "a";

            idx = tableNames.Length - 1;
            tableNames[idx] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX" + BuildSumField("T_JB2_2") + " FROM T_JB2_2S_" + _year + tempFilter + " GROUP BY PDQDM,PLSGXDM";
            tableIntros[idx] = "b";

            bool notIsNull1, notIsNull2, notIsNull3, notIsNull5, notIsNull6, notIsNull7, notIsNull8, notIsNull9, notIsNull13, notIsNull14, notIsNull15;
            notIsNull1 = false;
            notIsNull2 = false;
            notIsNull3 = false;
            notIsNull5 = false;
            notIsNull6 = false;
            notIsNull7 = false;
            notIsNull8 = false;
            notIsNull9 = false;
            notIsNull13 = false;
            notIsNull14 = false;
            notIsNull15 = false;
            dsxls = GetDataSet(tableNames, tableIntros);
            dt1 = new MyXTable(dsxls.Tables[0], 1);
            dt2 = new MyXTable(dsxls.Tables[1], 2);

            // The case labels index a different key list from FillData's; for example "13" here is
            // the 调整决算后收入 row.
            for (int i = 0; i < key.Length; i++)
            {
                dt1.SetDQDM(dqdm[i]);
                dt2.SetDQDM(dqdm[i]);
                switch (key[i])
                {
                    case "4"://GJPN结算补助收入
                        // Column 1 uses r2 (table a fl='2', table b lsgx '11') and column 2 uses
                        // r3 (fl='3', lsgx '21').
                        tempData[i, 1] = dt1.r2("X3", ref notIsNull1) + dt2.r2("X3", ref notIsNull2);
                        // "a ? true : b" has the same result as a || b.
                        tempIsNotNull[i, 1] = notIsNull1 ? true : notIsNull2;

                        tempData[i, 2] = dt1.r3("X3", ref notIsNull1) + dt2.r3("X3", ref notIsNull2);
                        tempIsNotNull[i, 2] = notIsNull1 ? true : notIsNull2;

                        break;

                    case "5"://GJPN调整使用结余
                        tempData[i, 1] = dt1.r2("X17", ref notIsNull1) + dt2.r2("X17", ref notIsNull2);
                        tempIsNotNull[i, 1] = notIsNull1 ? true : notIsNull2;

                        tempData[i, 2] = dt1.r3("X17", ref notIsNull1) + dt2.r3("X17", ref notIsNull2);
                        tempIsNotNull[i, 2] = notIsNull1 ? true : notIsNull2;

                        break;

                    case "6":
                        tempData[i, 1] = dt1.r2("X4", ref notIsNull1);
                        tempIsNotNull[i, 1] = notIsNull1;

                        tempData[i, 2] = dt1.r3("X4", ref notIsNull1);
                        tempIsNotNull[i, 2] = notIsNull1;

                        break;

                    case "7":
                        tempData[i, 1] = dt1.r2("X5", ref notIsNull1) + dt2.r2("X4", ref notIsNull2);
                        tempIsNotNull[i, 1] = notIsNull1 ? true : notIsNull2;

                        tempData[i, 2] = dt1.r3("X5", ref notIsNull1) + dt2.r3("X4", ref notIsNull2);
                        tempIsNotNull[i, 2] = notIsNull1 ? true : notIsNull2;

                        break;

                    case "9":
                        tempData[i, 1] = dt1.r2("X6", ref notIsNull1) + dt2.r2("X5", ref notIsNull2);
                        tempIsNotNull[i, 1] = notIsNull1 ? true : notIsNull2;

                        tempData[i, 2] = dt1.r3("X6", ref notIsNull1) + dt2.r3("X5", ref notIsNull2);
                        tempIsNotNull[i, 2] = notIsNull1 ? true : notIsNull2;

                        break;

                    case "10":
                        tempData[i, 2] = dt1.r3("X7", ref notIsNull1) + dt2.r3("X6", ref notIsNull2);
                        tempIsNotNull[i, 2] = notIsNull1 ? true : notIsNull2;

                        break;

                    case "11":
                        tempData[i, 1] = dt1.r2("X8", ref notIsNull1) + dt2.r2("X7", ref notIsNull2);
                        tempIsNotNull[i, 1] = notIsNull1 || notIsNull2;
                        tempData[i, 2] = dt1.r3("X8", ref notIsNull1) + dt2.r3("X7", ref notIsNull2);
                        tempIsNotNull[i, 2] = notIsNull1 || notIsNull2;
                        break;

                    case "12":
                        tempData[i, 1] = dt1.r2("PJYSR_ZC", ref notIsNull1) + dt1.r2("x16", ref notIsNull7) + dt2.r2("PJYSR_ZC", ref notIsNull2) + dt2.r2("x16", ref notIsNull9);
                        tempIsNotNull[i, 1] = notIsNull1 || notIsNull7 || notIsNull2 || notIsNull9;

                        tempData[i, 2] = dt1.r3("PJYSR_ZC", ref notIsNull1) + dt1.r3("x16", ref notIsNull7) + dt2.r3("PJYSR_ZC", ref notIsNull2) + dt2.r3("x16", ref notIsNull9);
                        tempIsNotNull[i, 2] = notIsNull1 || notIsNull2 || notIsNull7 || notIsNull9;
                        break;

                    case "13"://调整决算后收入
                        // r1_2 sums table a's fl='1' rows with LSGX ending in '1'. r2_1 and r2_2
                        // take table b's '11' and '21' groups; both throw if called on a table
                        // other than JBH 2.
                        tempData[i, 1] = dt1.r1_2("f3", ref notIsNull1) + dt1.r1_2("f7", ref notIsNull2) + dt2.r2_1("f5", ref notIsNull3);
                        tempIsNotNull[i, 1] = notIsNull1 || notIsNull2 || notIsNull3;

                        tempData[i, 2] = dt1.r1_2("f2", ref notIsNull1) - dt1.r1_2("f3", ref notIsNull2) + dt1.r1_2("f6", ref notIsNull3) - dt1.r1_2("f7", ref notIsNull5) + dt2.r2_2("f5", ref notIsNull6);
                        tempIsNotNull[i, 2] = notIsNull1 || notIsNull2 || notIsNull3 || notIsNull5 || notIsNull6;
                        break;

                    case "14"://决算总支出
                        tempData[i, 1] = dt1.r2("X15", ref notIsNull1) + dt2.r2("X15", ref notIsNull2);
                        tempIsNotNull[i, 1] = notIsNull1 ? true : notIsNull2;
                        tempData[i, 2] = dt1.r3("X15", ref notIsNull1) + dt2.r3("X15", ref notIsNull2);
                        tempIsNotNull[i, 2] = notIsNull1 ? true : notIsNull2;

                        break;

                    case "15":
                        tempData[i, 2] = dt2.r3("f2", ref notIsNull1);
                        tempIsNotNull[i, 2] = notIsNull1;

                        break;

                    case "16"://本年结余
                        // rzy1_2 and rdf1_2 take table a's fl='1' rows for lsgx '11' and '21'
                        // respectively, which splits the subtracted f2 between columns 1 and 2.
                        tempData[i, 1] = dt1.r2("X9", ref notIsNull1) + dt2.r2("X9", ref notIsNull2) - dt1.rzy1_2("f2", ref notIsNull3);
                        // ?: binds looser than ||, so this reads as (notIsNull1 || notIsNull2) ?
                        // true : notIsNull3, which is the OR of all three.
                        tempIsNotNull[i, 1] = notIsNull1 || notIsNull2 ? true : notIsNull3;
                        tempData[i, 2] = dt1.r3("X9", ref notIsNull1) + dt2.r3("X9", ref notIsNull2) - dt1.rdf1_2("f2", ref notIsNull3);
                        tempIsNotNull[i, 2] = notIsNull1 || notIsNull2 ? true : notIsNull3;
                        break;

                    case "17":
                        tempData[i, 1] = dt1.r2("X10", ref notIsNull1) + dt2.r2("X10", ref notIsNull2);
                        tempIsNotNull[i, 1] = notIsNull1 ? true : notIsNull2;
                        tempData[i, 2] = dt1.r3("X10", ref notIsNull1) + dt2.r3("X10", ref notIsNull2);
                        tempIsNotNull[i, 2] = notIsNull1 ? true : notIsNull2;
                        break;

                    case "18"://结转下年
                        // Same pattern as FillData key "20", but split by full LSGX code: column 1
                        // uses rzy1_2 and r2_1 ('11') and column 2 uses rdf1_2 and r2_2 ('21').
                        tempData[i, 1] = dt1.r2("X12", ref notIsNull1) + dt1.r2("X14", ref notIsNull2) - dt1.r2("X15", ref notIsNull3) - dt1.r2("X16", ref notIsNull5) - dt1.rzy1_2("f6", ref notIsNull6) +
                            dt2.r2("X12", ref notIsNull7) + dt2.r2("X14", ref notIsNull8) - dt2.r2("X15", ref notIsNull9) - dt2.r2("X16", ref notIsNull13) - dt2.r2_1("f5", ref notIsNull14);
                        tempIsNotNull[i, 1] = notIsNull1 || notIsNull2 || notIsNull3 || notIsNull5 || notIsNull6 || notIsNull7 || notIsNull8 || notIsNull9 || notIsNull13 ? true : notIsNull14;


                        tempData[i, 2] = dt1.r3("X12", ref notIsNull1) + dt1.r3("X14", ref notIsNull2) - dt1.r3("X15", ref notIsNull3) - dt1.r3("X16", ref notIsNull5) - dt1.rdf1_2("f6", ref notIsNull6) +
                            dt2.r3("X12", ref notIsNull8) + dt2.r3("X14", ref notIsNull9) - dt2.r3("X15", ref notIsNull13) - dt2.r3("X16", ref notIsNull14) - dt2.r2_2("f5", ref notIsNull15);
                        tempIsNotNull[i, 2] = notIsNull1 || notIsNull2 || notIsNull3 || notIsNull5
                            || notIsNull6 || notIsNull7 || notIsNull8 || notIsNull9 || notIsNull13 || notIsNull14 ? true : notIsNull15;

                        break;
                }
            }

            dsxls.Dispose();
            dsxls = null;


        }
        #endregion

        #region 内部方法 - ---合计行，合计列
        /// <summary>
        /// 合计行，合计列
        /// </summary>
        /// <param name="tempData"></param>
        public void SumRowAndCol(decimal[,] tempData, bool[,] tempIsNotNull)
        {
            // Fills the rows and columns that FillData or FillData_2 leave open. It works on the
            // key-major layout from FillIndex, where List is the number of DQDM codes and key
            // block k occupies rows k*List to k*List+List-1. It is public and changes both arrays
            // in place.
            int List = 1;
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                // The main layout divides the row count by 20, which matches FillIndex's layout
                // only when the main key list has 20 entries. Integer division drops any remainder
                // rows.
                List = tempData.GetLength(0) / 20;
                #region  小计

                for (int i = 0; i < List; i++)
                {
                    //GJFZ
                    for (int j = 0; j < tempData.GetLength(1); j++)
                    {
                        // Example with List = 3 and i = 0: row 6 (block 2) = rows 9 + 12 + 15 + 18
                        // (blocks 3 to 6), for every column. Subtotal rows are always flagged as
                        // present, even when all their inputs were null.
                        tempData[2 * List + i, j] = tempData[3 * List + i, j] + tempData[4 * List + i, j] + tempData[5 * List + i, j] + tempData[6 * List + i, j];
                        tempIsNotNull[2 * List + i, j] = true;
                    }

                    ////GJZX
                    for (int j = 0; j < tempData.GetLength(1); j++)
                    {
                        tempData[7 * List + i, j] = tempData[8 * List + i, j] + tempData[9 * List + i, j] + tempData[10 * List + i, j];
                        tempIsNotNull[7 * List + i, j] = true;
                    }

                    //GJMG
                    for (int j = 0; j < tempData.GetLength(1); j++)
                    {
                        // Block 1 reads blocks 2 and 7, so the two loops above must run first;
                        // block 0 below in turn needs block 1.
                        tempData[1 * List + i, j] = tempData[2 * List + i, j] + tempData[7 * List + i, j] + tempData[11 * List + i, j] + tempData[12 * List + i, j] + tempData[13 * List + i, j];
                        tempIsNotNull[1 * List + i, j] = true;
                    }

                    ////合计
                    for (int j = 0; j < tempData.GetLength(1); j++)
                    {
                        tempData[0 * List + i, j] = tempData[1 * List + i, j] + tempData[14 * List + i, j] + tempData[15 * List + i, j] + tempData[17 * List + i, j] + tempData[19 * List + i, j];
                        tempIsNotNull[0 * List + i, j] = true;
                    }
                }


                ////控制数=【4】+【7】
                for (int i = 0; i < tempData.GetLength(0); i++)
                {
                    // The column passes run after the row subtotals, so the subtotal rows also get
                    // derived columns. Column 1 and column 2 must be computed before column 0
                    // reads them.
                    tempData[i, 1] = tempData[i, 4] + tempData[i, 7];
                    tempIsNotNull[i, 1] = true;
                }

                //可用于本年安排=【5】+【8】+【9】
                for (int i = 0; i < tempData.GetLength(0); i++)
                {
                    tempData[i, 2] = tempData[i, 5] + tempData[i, 8] + tempData[i, 9];
                    tempIsNotNull[i, 2] = true;
                }

                //本年收入合计=【1】+【2】
                for (int i = 0; i < tempData.GetLength(0); i++)
                {
                    // Runs over every row, including rows whose source columns were never filled
                    // and still hold 0.
                    tempData[i, 0] = tempData[i, 1] + tempData[i, 2];
                    tempIsNotNull[i, 0] = true;
                }

                //本年支出合计=【4】+【5】
                for (int i = 0; i < tempData.GetLength(0); i++)
                {
                    tempData[i, 3] = tempData[i, 4] + tempData[i, 5];
                    tempIsNotNull[i, 3] = true;
                }

                //年终结转和结余=【7】+【8】
                for (int i = 0; i < tempData.GetLength(0); i++)
                {
                    tempData[i, 6] = tempData[i, 7] + tempData[i, 8];
                    tempIsNotNull[i, 6] = true;
                }
                #endregion

            }
            else if (_listType == enumListType.ShouRuLeiBie_Attach)
            {
                #region  小计

                // The attach layout assumes 18 keys per DQDM code, matching the count FillExtro
                // uses for the same list type.
                List = tempData.GetLength(0) / 18;
                for (int i = 0; i < List; i++)
                {
                    //GJFZ
                    for (int j = 0; j < tempData.GetLength(1); j++)
                    {
                        tempData[2 * List + i, j] = tempData[3 * List + i, j] + tempData[4 * List + i, j] + tempData[5 * List + i, j] + tempData[6 * List + i, j];
                        tempIsNotNull[2 * List + i, j] = true;
                    }

                    ////GJZX
                    for (int j = 0; j < tempData.GetLength(1); j++)
                    {
                        tempData[7 * List + i, j] = tempData[8 * List + i, j] + tempData[9 * List + i, j] + tempData[10 * List + i, j];
                        tempIsNotNull[7 * List + i, j] = true;
                    }

                    //GJMG
                    for (int j = 0; j < tempData.GetLength(1); j++)
                    {
                        // Block 1 needs blocks 2 and 7 from the loops above, and block 0 needs
                        // block 1. Unlike the main list, block 13 is not part of block 1 here.
                        tempData[1 * List + i, j] = tempData[2 * List + i, j] + tempData[7 * List + i, j] + tempData[11 * List + i, j] + tempData[12 * List + i, j];
                        tempIsNotNull[1 * List + i, j] = true;
                    }

                    ////合计
                    for (int j = 0; j < tempData.GetLength(1); j++)
                    {
                        tempData[0 * List + i, j] = tempData[1 * List + i, j] + tempData[13 * List + i, j] + tempData[15 * List + i, j] + tempData[17 * List + i, j];
                        tempIsNotNull[0 * List + i, j] = true;
                    }
                }


                //本年收入合计=【1】+【2】
                for (int i = 0; i < tempData.GetLength(0); i++)
                {
                    // Only column 0 is derived for the attach list; columns 1 and 2 come straight
                    // from FillData_2.
                    tempData[i, 0] = tempData[i, 1] + tempData[i, 2];
                    tempIsNotNull[i, 0] = true;
                }
                #endregion
            }
        }
        #endregion

        #region 内部方法 -- 补充资料
        /// <summary>
        /// 补充资料
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dqdm"></param>
        /// <param name="extra"></param>
        private void FillExtro(string[] key, string[] dqdm, out ArrayList extra, out ArrayList notIsNull)
        {
            // Builds the two supplementary arrays, each with one value per DQDM code, plus their
            // presence flags. It reruns its own queries instead of reusing FillData's DataSet.
            // Both out lists hold the X8 array first and the f1 array second.
            extra = new ArrayList();
            notIsNull = new ArrayList();
            int srlb = 1;
            int count = 0;
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                count = 20;
            }
            else
            {
                count = 18;
            }

            // srlb ends up as the number of DQDM codes, e.g. 60 rows / 20 keys = 3. The same 20/18
            // split must hold here as in SumRowAndCol.
            srlb = key.Length / count;
            StringBuilder tempFilter = new StringBuilder();

            if (_gljc == 0)
            {
                // Same row restriction as FillData, so the extras cover exactly the codes in the
                // report rows.
                tempFilter.Append(" WHERE PDQDM = '" + _dqdm.Trim().Replace("'", "''") + "' ");
            }
            else
            {
                tempFilter.Append(" WHERE (") .Append(_dqdmFilter) .Append(")");
            }

            string[] tableNames, tableIntros;
            DataSet dsxls = null;
            BLL.RangeCalc.Y2010.clsSRLBListInfo listInfo = BLL.RangeCalc.Y2010.clsSRLBListInfo.GetSRLBListInfo(_listType == enumListType.ShouRuLeiBie_Main);

            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                tableNames = new String[3];
                tableIntros = new String[3];
                tableNames[0] = "SELECT PDQDM AS DQDM,PFL AS FL,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JB1_2") + " FROM T_JB1_2S_" + _year + tempFilter + " GROUP BY PDQDM,PFL,LEFT(PLSGXDM,1)";
                tableIntros[0] = "a";
                tableNames[1] = "SELECT PDQDM AS DQDM,LEFT(PLSGXDM,1) AS LSGX" + BuildSumField("T_JB2_2") + " FROM T_JB2_2S_" + _year + tempFilter + " GROUP BY PDQDM,LEFT(PLSGXDM,1)";
                tableIntros[1] = "b";
                tableNames[2] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX" + BuildSumField("T_JB3_2") + " FROM T_JB3_2S_" + _year + tempFilter + " GROUP BY PDQDM,PLSGXDM";
                tableIntros[2] = "c";
            }
            else
            {
                tableNames = new String[2];
                tableIntros = new String[2];
                // The attach queries add the '11'/'21' restriction with AND, which works because
                // tempFilter always starts with WHERE.
                tableNames[0] = "SELECT PDQDM AS DQDM,PFL AS FL,PLSGXDM AS LSGX" + BuildSumField("T_JB1_2") + " FROM T_JB1_2S_" + _year + tempFilter + " AND PLSGXDM IN('11','21') GROUP BY PDQDM,PFL,PLSGXDM";
                tableIntros[0] = "a";
                tableNames[1] = "SELECT PDQDM AS DQDM,PLSGXDM AS LSGX" + BuildSumField("T_JB2_2") + " FROM T_JB2_2S_" + _year + tempFilter + " AND PLSGXDM IN('11','21') GROUP BY PDQDM,PLSGXDM";
                tableIntros[1] = "b";
            }
            bool notIsNull1, notIsNull2, notIsNull3;
            notIsNull1 = false;
            notIsNull2 = false;
            notIsNull3 = false;
            dsxls = GetDataSet(tableNames, tableIntros);
            MyXTable dt1 = new MyXTable(dsxls.Tables[0], 1);
            MyXTable dt2 = new MyXTable(dsxls.Tables[1], 2);
            // Each array is srlb × 1; the second dimension always has a single column.
            decimal[,] Value65X8 = new decimal[srlb, 1];
            decimal[,] Value66F1 = new decimal[srlb, 1];
            bool[,] notIsNull65X8 = new bool[srlb, 1];
            bool[,] notIsNull66F1 = new bool[srlb, 1];
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                MyXTable dt3 = new MyXTable(dsxls.Tables[2], 3);
                // Because FillIndex lays rows out key-major, the first srlb entries of dqdm are
                // each distinct code in order. Indexing dqdm[dq] therefore walks the codes once.
                for (int dq = 0; dq < srlb; dq++)
                {
                    dt1.SetDQDM(dqdm[dq]);
                    dt2.SetDQDM(dqdm[dq]);
                    dt3.SetDQDM(dqdm[dq]);

                    #region 自由资金中经济建设支出
                    // dt3 has JBH 3, so ex_1 on it sums the lsgx '14', '24' and '25' groups, while
                    // on dt2 it sums lsgx '1' and '2'.
                    Value65X8[dq, 0] = dt2.ex_1("X8", ref notIsNull2) + dt3.ex_1("X8", ref notIsNull3);
                    notIsNull65X8[dq, 0] = notIsNull2 ? true : notIsNull3;
                    #endregion

                    #region 自由资金调剂的各专款
                    Value66F1[dq, 0] =
                       dt1.ex_1("f1", ref notIsNull1) + dt2.ex_1("f1", ref notIsNull2) + dt3.ex_1("f1", ref notIsNull3);
                    notIsNull66F1[dq, 0] = notIsNull1 || notIsNull2 ? true : notIsNull3;
                    #endregion
                }
            }
            else
            {
                for (int dq = 0; dq < srlb; dq++)
                {
                    dt1.SetDQDM(dqdm[dq]);
                    dt2.SetDQDM(dqdm[dq]);

                    #region 自由资金中经济建设支出
                    // ex_2 sums the '11' and '21' groups, adding fl=1 for table a.
                    Value65X8[dq, 0] = dt2.ex_2("X8", ref notIsNull2);
                    notIsNull65X8[dq, 0] = notIsNull2;
                    #endregion

                    #region 自由资金调剂的各专款
                    Value66F1[dq, 0] = dt1.ex_2("f1", ref notIsNull1) + dt2.ex_2("f1", ref notIsNull2);
                    notIsNull66F1[dq, 0] = notIsNull1 ? true : notIsNull2;
                    #endregion
                }
            }

            // Consumers receive the extras by position: index 0 is X8 and index 1 is f1, with
            // matching indices in notIsNull.
            extra.Add(Value65X8);
            extra.Add(Value66F1);
            notIsNull.Add(notIsNull65X8);
            notIsNull.Add(notIsNull66F1);
            dsxls.Dispose();
            dsxls = null;
        }
        #endregion

        #region 实现接口ISuperRangeCalc
        /// <summary>
        /// Full computation. Calls must run in this order: FillIndex sizes everything, the fill
        /// step writes base columns, SumRowAndCol derives totals from them, and FillExtro reuses
        /// the same key and dqdm arrays.
        /// </summary>
        public clsReportData Calc()
        {
            string[] key, caption, dqdm;
            int[] index;
            decimal[,] tempData = null;
            bool[,] tempIsNotNull = null;
            ArrayList extra = null;
            ArrayList notIsNull = null;

            FillIndex(out key, out caption, out index, out dqdm);
            // 10 columns: 0 to 9. FillData writes 4, 5 and 7 to 9, FillData_2 writes 1 and 2, and
            // the rest is derived in SumRowAndCol.
            tempData = new decimal[key.Length, 10];
            tempIsNotNull = new bool[key.Length, 10];
            if (_listType == enumListType.ShouRuLeiBie_Main)
            {
                FillData(key, dqdm, tempData, tempIsNotNull);
            }
            else
            {
                FillData_2(key, dqdm, tempData, tempIsNotNull);
            }
            SumRowAndCol(tempData, tempIsNotNull);
            FillExtro(key, dqdm, out extra, out notIsNull);
            // The root code as given (trimmed) and _year with any "_sn" suffix are stored on the
            // result. The value 10 matches the column count of tempData.
            clsReportData rd = new clsReportData(_bName, _year, _dqdm, _gljc, enumQSLX.NoCare, 10, "");
            rd.SetData(key, caption, index, dqdm, tempData, tempIsNotNull);
            rd.SetInfo(null, null, extra, notIsNull, new ArrayList(), new ArrayList());
            return rd;

        }

        /// <summary>
        /// Refreshes only the index-derived extras on an existing report: FillIndex and FillExtro
        /// rerun against the database, but the main data in rd is not recomputed.
        /// </summary>
        public void SetupRD(clsReportData rd)
        {
            string[] key, caption, dqdm;
            int[] index;
            ArrayList extra = null;
            ArrayList notIsNull = null;

            FillIndex(out key, out caption, out index, out dqdm);
            FillExtro(key, dqdm, out extra, out notIsNull);
            rd.SetInfo(null, null, extra, notIsNull, new ArrayList(), new ArrayList());
        }

        /// <summary>
        /// The multi-report overload produces no result for this calculator and always returns
        /// null.
        /// </summary>
        public clsReportData Calc(clsReportData[] rds)
        {
            return null;
        }

        /// <summary>
        /// Always reports false.
        /// </summary>
        public bool IsYunSuan()
        {
            return false;
        }

        /// <summary>
        /// Provides no report names; always returns null.
        /// </summary>
        public String[] GetRepNames()
        {
            return null;
        }
        #endregion

        #region 内部方法 -- 读取数据集
        /// <summary>
        /// Runs every query on one connection and returns them as named tables in one DataSet, in
        /// array order. Unlike ReadIndexToArray, failures reach the caller.
        /// </summary>
        private DataSet GetDataSet(string[] strSQLs, string[] strTableNames)
        {
            DataSet ds = null;
            DataAcc.OleDataAcc oleAcc = null;
            try
            {
                oleAcc = new DataAcc.OleDataAcc(ConstString.GetConnectString());
                ds = oleAcc.GetDataSet(strSQLs, strTableNames);
                // OleDataAcc signals failure through ErroMessage instead of throwing, so a
                // non-blank message is turned into an exception that carries that text.
                if (oleAcc.ErroMessage.Trim() != "")
                {
                    throw new Exception("获取数据信息失败。\n" + oleAcc.ErroMessage);
                }
            }
            catch (Exception ex)
            {
                // Rethrows whatever arrived, including the exception raised just above; the
                // connection is still disposed in the finally block.
                throw ex;
            }
            finally
            {
                if (oleAcc != null)
                {
                    oleAcc.Dispose();
                    oleAcc = null;
                }
            }
            return ds;
        }
        #endregion

        #region 内部类 - ---方便处理各求和项
        /// <summary>
        /// 自定义class，取数据，方便处理各求和项
        /// </summary>
        private class MyXTable
        {
            /// <summary>
            /// MyXTable: one result table from GetDataSet, wrapped so that each named method sums a
            /// field over a fixed LSGX/FL subset for the current DQDM. Uses DataTable.Compute with
            /// DataColumn expression syntax.
            /// </summary>
            private System.Data.DataTable _dt = null;
            /// <summary>
            /// Table rule number 1, 2 or 3 given by the caller. It decides which filter r2, r3, r5,
            /// r6, ex_1 and ex_2 apply, and which methods throw.
            /// </summary>
            private int _jbh = 0;
            /// <summary>
            /// Starts empty, so until SetDQDM is called every sum covers all codes in the table.
            /// </summary>
            private String _dqdm = String.Empty;  //地区代码的查找条件

            /// <summary>
            /// Keeps a reference to the table; no sums are computed until a method is called.
            /// </summary>
            public MyXTable(System.Data.DataTable dt, int JBH)
            {
                _dt = dt;
                _jbh = JBH;
            }

            /// <summary>
            /// Stores an " and trim(dqdm)='…'" suffix that every sum method appends to its filter.
            /// Because it is kept, the code stays in effect for all later calls until the next
            /// SetDQDM.
            /// </summary>
            public void SetDQDM(String dqdm)
            {
                _dqdm = " and trim(dqdm)='" + dqdm.Trim() + "'";
            }

            /// <summary>
            /// Compute returns DBNull when no row matches or all values are null. That case maps to
            /// 0 with the flag cleared, so callers can add results freely and still tell missing
            /// data from a real zero.
            /// </summary>
            private Decimal ToDecimal(object o, ref bool notIsNull)
            {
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
            /// Column-1 style sum. On JBH 1 it takes fl='2' rows whose LSGX ends in '1'; on any
            /// other table it takes lsgx '11'. For example, with rows '11' = 5 and '21' = 7 in
            /// table b, r2 gives 5.
            /// </summary>
            public decimal r2(string aFieldName, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    // In a DataColumn expression, a leading * in LIKE is a wildcard, so '*1'
                    // matches '11' and '21' alike.
                    return ToDecimal(_dt.Compute(sumStr, "fl='2' and lsgx like '*1'" + _dqdm), ref notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(sumStr, "lsgx='11'" + _dqdm), ref notIsNull);
                }
            }

            /// <summary>
            /// Counterpart of r2: fl='3' on JBH 1, otherwise lsgx '21'.
            /// </summary>
            public decimal r3(string aFieldName, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(sumStr, "fl='3' and lsgx like '*1'" + _dqdm), ref notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(sumStr, "lsgx='21'" + _dqdm), ref notIsNull);
                }
            }

            //取基2_2表补充资料一列的专用方法
            public decimal r2_1(string aFieldName, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                if (_jbh == 2)
                {
                    // Throws ApplicationException unless this is the JBH 2 table, so a call on the
                    // wrong wrapper fails at once instead of summing the wrong rows.
                    return ToDecimal(_dt.Compute(sumStr, "lsgx = '11'" + _dqdm), ref notIsNull);
                }
                else
                {
                    throw new System.ApplicationException("r2_1(string aFieldName, ref bool notIsNull)方法是取基2_2表补充资料中央数据的专用方法，不能被其他表调用。");
                }
            }

            //取基2_2表补充资料二列的专用方法
            public decimal r2_2(string aFieldName, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                if (_jbh == 2)
                {
                    return ToDecimal(_dt.Compute(sumStr, "lsgx = '21'" + _dqdm), ref notIsNull);
                }
                else
                {
                    throw new System.ApplicationException("r2_2(string aFieldName, ref bool notIsNull)方法是取基2_2表补充资料地方数据的专用方法，不能被其他表调用。");
                }
            }

            //取基1_2表补充资料二列的专用方法
            public decimal r1_2(string aFieldName, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    // Sums fl='1' rows with LSGX ending in '1', which covers both '11' and '21'
                    // under the attach query's restriction; only JBH 1 is accepted.
                    return ToDecimal(_dt.Compute(sumStr, "fl='1' and lsgx like '*1'" + _dqdm), ref notIsNull);
                }
                else
                {
                    throw new System.ApplicationException("r1_2(string aFieldName, ref bool notIsNull)方法是取基1_2表补充资料地方数据的专用方法，不能被其他表调用。");
                }
            }

            //取基1_2表补充资料二列的专用方法(中央)
            public decimal rzy1_2(string aFieldName, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    // Like r1_2 but limited to lsgx '11' exactly; other tables throw.
                    return ToDecimal(_dt.Compute(sumStr, "fl='1' and lsgx = '11'" + _dqdm), ref notIsNull);
                }
                else
                {
                    throw new System.ApplicationException("r1_2(string aFieldName, ref bool notIsNull)方法是取基1_2表补充资料地方数据的专用方法，不能被其他表调用。");
                }
            }

            //取基1_2表补充资料二列的专用方法(地市)
            public decimal rdf1_2(string aFieldName, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    // Like r1_2 but limited to lsgx '21' exactly; other tables throw.
                    return ToDecimal(_dt.Compute(sumStr, "fl='1' and lsgx = '21'" + _dqdm), ref notIsNull);
                }
                else
                {
                    throw new System.ApplicationException("r1_2(string aFieldName, ref bool notIsNull)方法是取基1_2表补充资料地方数据的专用方法，不能被其他表调用。");
                }
            }
            
            //决算收入调整的中心ex_2 取中心地市的求和项目
            public decimal ex_2(string aFieldName, ref bool notIsNull)
            {
                // Sums the '11' and '21' groups together; on JBH 1 only fl=1 rows are included.
                string sumStr = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(sumStr, "(lsgx='11' or lsgx='21') and fl=1" + _dqdm), ref notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(sumStr, "(lsgx='11' or lsgx='21')" + _dqdm), ref notIsNull);
                }
            }
            /// <summary>
            /// On JBH 1 it selects by fl='2'; on other tables it selects the one-character LSGX '1'
            /// that the grouped queries produce. It therefore only finds rows when the query
            /// grouped by LEFT(PLSGXDM,1).
            /// </summary>
            public decimal r5(string aFieldName, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(sumStr, "fl='2'" + _dqdm), ref notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(sumStr, "lsgx='1'" + _dqdm), ref notIsNull);
                }
            }

            /// <summary>
            /// Counterpart of r5: fl='3' on JBH 1, otherwise LSGX '2'.
            /// </summary>
            public decimal r6(string aFieldName, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(sumStr, "fl='3'" + _dqdm), ref notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(sumStr, "lsgx='2'" + _dqdm), ref notIsNull);
                }
            }

            /// <summary>
            /// r8, r9 and r10 ignore _jbh and match the two-character codes '14', '24' and '25'.
            /// Only table c keeps such codes, so elsewhere they return 0 with the flag false.
            /// </summary>
            public decimal r8(string aFieldName, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                return ToDecimal(_dt.Compute(sumStr, "lsgx='14'" + _dqdm), ref notIsNull);
            }

            public decimal r9(string aFieldName, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                return ToDecimal(_dt.Compute(sumStr, "lsgx='24'" + _dqdm), ref notIsNull);
            }

            public decimal r10(string aFieldName, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                return ToDecimal(_dt.Compute(sumStr, "lsgx='25'" + _dqdm), ref notIsNull);
            }

            //补充资料
            public decimal ex_1(string aFieldName, ref bool notIsNull)
            {
                // Three rules: JBH 1 sums fl=1 rows with LSGX '1' or '2', JBH 2 sums LSGX '1' or
                // '2', and any other table sums LSGX '14', '24' or '25'.
                string sumStr = "SUM(" + aFieldName + ")";
                if (_jbh == 1)
                {
                    return ToDecimal(_dt.Compute(sumStr, "(lsgx='1' or lsgx='2') and fl=1" + _dqdm), ref notIsNull);
                }
                else if (_jbh == 2)
                {
                    return ToDecimal(_dt.Compute(sumStr, "(lsgx='1' or lsgx='2')" + _dqdm), ref notIsNull);
                }
                else
                {
                    return ToDecimal(_dt.Compute(sumStr, "(lsgx='14' or lsgx='24' or lsgx='25')" + _dqdm), ref notIsNull);
                }
            }

            /// <summary>
            /// Free-form sum: the caller's filter is used as given and the DQDM condition is
            /// appended with "and", so the filter must be a complete expression on its own.
            /// </summary>
            public decimal ex(string aFieldName, string filter, ref bool notIsNull)
            {
                string sumStr = "SUM(" + aFieldName + ")";
                return ToDecimal(_dt.Compute(sumStr, filter + _dqdm), ref notIsNull);
            }
        }
        #endregion
    }
}
