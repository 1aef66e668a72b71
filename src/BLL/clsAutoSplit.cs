/*
 * Splits one school's combined statistics rows into separate rows for each school level, and can
 * undo that split. SplitData reads the school type code, changes every '00' row to '01', parses
 * the not-split field list and the ratio string, and then hands off to SplitWZ, SplitJNYGZ or
 * SplitSENYGZ according to the first three characters of the code. Any other code only restamps
 * the rows through SetBaseTableDataType. Each split method shares out the numeric columns of every
 * '01' row by weighted average student counts, finds or creates the derived rows by primary key,
 * and calls BalanceAccount. BalanceAccount recomputes subtotals from a rule table that is read
 * from the database once and cached in _dt, and it makes the last derived row equal the total
 * minus the others. DeletesplitedData removes the derived '10' rows and resets the remaining rows
 * to '00'.
 */
using System;
using System.Collections;
using CommonLib;
using System.Data;

namespace BLL
{
	/// <summary>
	/// 给数据自动拆分服务的类。
	/// </summary>
	public class clsAutoSplit
	{
		/// <summary>
		/// 构造函数。
		/// </summary>
		public clsAutoSplit()
		{
		}

        #region 数据拆分时使用的公共函数

        /// <summary>
        /// 根据学校的拆分比例将数据自动拆分出来。
        /// </summary>
        /// <param name="ds">
        /// 完整的数据集，应该包含：初中学校基本数据表、高中学校基本数据表和
        /// 示这次拆分的学校类型代码的初高中基本数据表。
        /// </param>
        /// <param name="tableType">需要拆分的表类型</param>
        /// <param name="SplitScale">拆分比例。和拆分比例的格式表象（如：1:0.6）</param>
        /// <param name="SchoolTypeCode">需要拆分的学校类型代码</param>
        /// <param name="sNotSplitFields">
        /// 拆分时不拆分的字段模同时在初高中基本数据中保持同样信息的字段，如果
        /// 存在这样的表的话）。多个字段之间请使用“，”间隔，多个表的规则之间请
        /// 使用“|”间隔
        ///  如：PJG，PXXLBDM|PJG,PXXLBDM
        /// </param>
        /// <param name="sYear">年度</param>
        /// <param name="bIsExempt">是否免试招生。true表示是</param>
        public static void SplitData(System.Data.DataSet ds,BaseTabe tableType,string SplitScale,string SchoolTypeCode,string sNotSplitFields,string sYear,bool bIsExempt)
        {
            // Entry point for a split. After trimming, the code must be longer than three
            // characters. A code of three or fewer characters is not split at all: every row of
            // the chosen table type is stamped '11' and the school and area check flags are set to
            // true through SetBaseTableDataType with bIsTemp false.
            string split = SchoolTypeCode.Trim();
            if (split.Length <= 3)
            {
                SetBaseTableDataType(ds,tableType,sYear,false);
                return;
            }
            // Only the first three characters choose the split strategy. Further down, only the
            // last character of the full code is carried into the derived codes, so for "4125" the
            // prefix is "412" and the tail is "5".
            split = split.Substring(0,3);

            switch (split)
            {
                case "412"://完全中学
                case "414"://九年一贯制
                case "415"://十二年一贯制
                    // Before any split, every row in every table of the set that has a PSJLX
                    // column and holds "00" is changed to "01". This covers all tables in the set,
                    // not only those of tableType. The split methods select exactly the "01" rows
                    // as sources, so a row left at "00" would not be split.
                    for (int i = 0; i < ds.Tables.Count; i++)
                    {
                        if (ds.Tables[i].Columns.Contains("PSJLX"))
                        {
                            for (int j = 0; j < ds.Tables[i].Rows.Count; j++)
                            {
                                if (ds.Tables[i].Rows[j]["PSJLX"].ToString() == "00")
                                {
                                    ds.Tables[i].Rows[j]["PSJLX"] = "01";
                                }
                            }
                        }
                    }
                    #region 处理拆分时不拆分的字段
                    // arrEqualsFields receives the fields of the first '|' group only; these are
                    // later copied unchanged into every derived row. arrNotSplitFields receives
                    // all listed fields, and any column in it is excluded from proportional
                    // splitting. Both lists hold trimmed, upper-case names, because the split
                    // methods compare them with ColumnName.Trim().ToUpper(). With an empty
                    // sNotSplitFields both lists stay empty, and every column except PBCZL and
                    // PJGS is treated as splittable.
                    ArrayList arrNotSplitFields = new ArrayList();
                    ArrayList arrEqualsFields = new ArrayList();
                    if (sNotSplitFields.Length > 0)
                    {
                        // Full-width commas are turned into ASCII commas first, so either
                        // separator works. For "PJG，PXXLBDM|PSJLX", the first group "PJG,PXXLBDM"
                        // yields the equal fields PJG and PXXLBDM. Blank entries, such as the one
                        // an extra comma leaves, are skipped.
                        string[] arrs = sNotSplitFields.Replace("，", ",").Split('|');
                        if (arrs.Length > 0)
                        {
                            string sTemp = arrs[0];
                            arrs = sTemp.Split(',');
                            for (int i = 0; i < arrs.Length; i++)
                            {
                                if (arrs[i].Trim() != "")
                                {
                                    arrEqualsFields.Add(arrs[i].Trim().ToUpper());
                                }
                            }
                        }
                        //获取全部不拆分的字段
                        arrs = sNotSplitFields.Replace("，", ",").Replace(",|", "").Split(',');
                        // Here arrs holds the whole list after full-width commas were normalised,
                        // every ",|" pair was removed and the text was split on ','. Each trimmed,
                        // non-empty token is added upper-cased as it stands, so a '|' that has no
                        // comma before it stays inside its token.
                        if (arrs.Length > 0)
                        {
                            for (int i = 0; i < arrs.Length; i++)
                            {
                                if (arrs[i].Trim() != "")
                                {
                                    arrNotSplitFields.Add(arrs[i].Trim().ToUpper());
                                }
                            }
                        }
                    }
                    #endregion
                    // sTemp2 is the last character of the trimmed code. The code is known to be
                    // longer than three characters at this point, so Substring cannot go out of
                    // range. Appended to a level prefix, it gives the codes of the derived rows,
                    // e.g. "413" + "5".
                    string sTemp2 = SchoolTypeCode.Trim();
                    sTemp2 = sTemp2.Substring(sTemp2.Length - 1);
                    // The ratio string must have exactly two '|' parts. The first part is the
                    // ratio used for the nine-year case and the second is the one used for the
                    // complete middle school case. For example, "1:0.6|1:0.8" gives "1:0.6" and
                    // "1:0.8". Any other count of parts throws ApplicationException before any row
                    // is split.
                    string[] arrs2 = SplitScale.Split('|');
                    if (arrs2 == null)
                    {
                        throw (new ApplicationException("数据库的系统设置表中拆分比例格式不正确"));
                    }
                    if (arrs2.Length != 2)
                    {
                        throw (new ApplicationException("数据库的系统设置表中拆分比例格式不正确"));
                    }
                    // Both parts empty is rejected here. A single empty part is still accepted at
                    // this point, because each case below checks only the part it needs.
                    if (arrs2[0].Trim() == "" && arrs2[1].Trim() == "")
                    {
                        throw (new ApplicationException("数据库的系统设置表中拆分比例格式不正确"));
                    }
                    // The same three-character prefix is switched on again to pick the ratio parts
                    // and the split method. The outer case has already confirmed that the prefix
                    // is one of the three handled values.
                    switch (SchoolTypeCode.Trim().Substring(0, 3))
                    {
                        case "412"://完全中学
                            if (arrs2[1].Trim() == "")
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例的初中比高中的拆分比例不正确"));
                            }
                            // A full-width colon is normalised, and the part must split into
                            // exactly two pieces. Only the second piece is parsed and used as the
                            // multiplier, so "1:0.8" gives 0.8 and the number before the colon is
                            // not read. decimal.Parse throws FormatException if that piece is not
                            // a number.
                            arrs2 = arrs2[1].Replace("：", ":").Split(':');
                            if (arrs2 == null)
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例中的初中比高中的拆分比例不正确"));
                            }
                            if (arrs2.Length != 2)
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例中的初中比高中的拆分比例不正确"));
                            }
                            // dCZGZScale2 becomes dScale in SplitWZ, where it weights the average
                            // count of the "411" row against the "413" row when each numeric
                            // column is shared out.
                            decimal dCZGZScale2 = decimal.Parse(arrs2[1]);
                            SplitWZ(ds, tableType, dCZGZScale2, sYear, arrNotSplitFields, arrEqualsFields, sTemp2,bIsExempt);
                            break;
                        case "414"://九年一贯制
                            if (arrs2[0].Trim() == "")
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例中的小学比初中的拆分比例不正确"));
                            }
                            // The nine-year case reads the first '|' part, e.g. "1:0.6" gives 0.6.
                            // An empty first part fails above even when the second part is filled.
                            arrs2 = arrs2[0].Replace("：", ":").Split(':');
                            if (arrs2 == null)
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例的小学比初中的拆分比例不正确"));
                            }
                            if (arrs2.Length != 2)
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例中的小学比初中的拆分比例不正确"));
                            }
                            // SplitJNYGZ is the only split method called without bIsExempt, so the
                            // tuition transfer that the other two perform does not apply to this
                            // school type.
                            decimal dXXScale2 = decimal.Parse(arrs2[1]);
                            SplitJNYGZ(ds, tableType, dXXScale2, sYear, arrNotSplitFields, arrEqualsFields, sTemp2);
                            break;
                        case "415"://十二年一贯制
                            // The twelve-year case needs both parts. The later single-part checks
                            // repeat this condition and can only fail in ways the combined test
                            // has already caught.
                            if (arrs2[0].Trim() == "" || arrs2[1].Trim() == "")
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例中的拆分比例不正确"));
                            }
                            if (arrs2[0].Trim() == "")
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例中的小学比初中的拆分比例不正确"));
                            }
                            string[] arrsXX = arrs2[0].Replace("：", ":").Split(':');
                            if (arrsXX == null)
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例中的小学比初中的拆分比例不正确"));
                            }
                            if (arrsXX.Length != 2)
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例中的小学比初中的拆分比例不正确"));
                            }
                            if (arrs2[1].Trim() == "")
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例中的初中比高中的拆分比例不正确"));
                            }
                            string[] arrsTemp = arrs2[1].Replace("：", ":").Split(':');
                            if (arrsTemp == null)
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例中的初中比高中的拆分比例不正确"));
                            }
                            if (arrsTemp.Length != 2)
                            {
                                throw (new ApplicationException("数据库的系统设置表中拆分比例中的初中比高中的拆分比例不正确"));
                            }
                            // dXXScale2 is reused from the declaration in the nine-year case; the
                            // switch sections share one scope. Both numbers come from the second
                            // piece of their own part, e.g. "1:0.6|1:0.8" gives 0.6 and 0.8.
                            dXXScale2 = decimal.Parse(arrsXX[1]);
                            decimal dCZGZScale3 = decimal.Parse(arrsTemp[1]);
                            SplitSENYGZ(ds, tableType, dXXScale2, dCZGZScale3, sYear, arrNotSplitFields, arrEqualsFields, sTemp2,bIsExempt);
                            break;
                    }
                    break;
                default:
                    // Any other prefix means the school is not split. Its rows are stamped "11"
                    // and the T_XX and T_DQ flags are set to true, exactly as for codes that are
                    // too short.
                    SetBaseTableDataType(ds,tableType,sYear,false);
                    return;

            }
        }

        /// <summary>
        /// Undoes SplitData for one school. For the three split prefixes it removes the derived
        /// rows of JB2 or JB3 and returns the remaining rows to "00". Every other code goes through
        /// SetBaseTableDataType with bIsTemp true, which stamps "00" on the rows and clears the
        /// school and area check flags.
        /// </summary>
        public static void DeletesplitedData(System.Data.DataSet ds, BaseTabe tableType, string SchoolTypeCode, string sYear)
        {
            string split = SchoolTypeCode.Trim();
            if (split.Length <= 3)
            {
                SetBaseTableDataType(ds,tableType,sYear,true);
                return;
            }
            split = split.Substring(0, 3);

            switch (split)
            {
                case "412"://完全中学
                case "414"://九年一贯制
                case "415"://十二年一贯制
                    // Only JB2 and JB3 are listed, because only those table types are split. For
                    // any other table type tableNames stays null and nothing is changed. Unlike
                    // SplitWZ, this always lists four tables, and any that are missing from the
                    // set are skipped by the Contains check.
                    string[] tableNames = null;
                    switch (tableType)
                    {
                        case BaseTabe.JB2:
                            tableNames = new string[4];
                            tableNames[0] = "T_JB2_1_" + sYear;
                            tableNames[1] = "T_JB2_2_" + sYear;
                            tableNames[2] = "T_JB2_3_" + sYear;
                            tableNames[3] = "T_JB2_4_" + sYear;
                            break;
                        case BaseTabe.JB3:
                            tableNames = new string[4];
                            tableNames[0] = "T_JB3_1_" + sYear;
                            tableNames[1] = "T_JB3_2_" + sYear;
                            tableNames[2] = "T_JB3_3_" + sYear;
                            tableNames[3] = "T_JB3_4_" + sYear;
                            break;

                    }
                    if (tableNames != null)
                    {
                        int nIndex = 0;
                        for (int i = 0; i < tableNames.Length; i++)
                        {
                            if (ds.Tables.Contains(tableNames[i]))
                            {
                                // The loop runs from the last row down to the first. Deleting a
                                // newly added row removes it from the collection, so walking
                                // backwards keeps the indexes of the rows still to visit valid.
                                nIndex = ds.Tables[tableNames[i]].Rows.Count-1;
                                for (; nIndex >= 0;nIndex-- )
                                {
                                    // "10" marks a derived row, so it is deleted. Every other row,
                                    // including the "01" source rows and any "11" rows, is set to
                                    // "00", which is the state SplitData expects before it turns
                                    // rows into "01" again.
                                    if (ds.Tables[tableNames[i]].Rows[nIndex]["PSJLX"].ToString() == "10")
                                    {
                                        ds.Tables[tableNames[i]].Rows[nIndex].Delete();
                                    }
                                    else
                                    {
                                        ds.Tables[tableNames[i]].Rows[nIndex]["PSJLX"] = "00";
                                    }
                                }
                            }
                        }
                    }
                    break;
                default:
                    // Codes that were never split only need their status reset: rows are stamped
                    // "00" and the PSFJYTG flag of the school and area rows is cleared.
                    SetBaseTableDataType(ds, tableType, sYear,true);
                    return;

            }
        }

        /// <summary>
        /// 设置表中数据类型
        /// </summary>
        /// <param name="ds">数据集。</param>
        /// <param name="tableType">表类型</param>
        /// <param name="sYear">年度</param>
        /// <param name="bIsTemp">是否保存成临时改变状态。true表示是</param>
        public static void SetBaseTableDataType(DataSet ds,BaseTabe tableType,string sYear,bool bIsTemp)
        {
            // Stamps one status on every row of the given table type, and sets the check flag on
            // the first row of the school table and the area table. With bIsTemp true it writes
            // "00" and false; otherwise it writes "11" and true. SplitData uses the second form
            // for schools that are not split, and DeletesplitedData uses the first to reset them.
            string srtValue = "11";
            string[] tableNames;
            // Only row 0 of T_XX and T_DQ is touched, and only when that table exists, has a
            // PSFJYTG column and has at least one row. This assumes each table holds the single
            // school or area record.
            tableNames = new string[] { "T_XX_" + sYear, "T_DQ_" + sYear };
            if (bIsTemp)
            {
                srtValue = "00";
                //将学校和地区的截留状态改变
                for (int i = 0; i < tableNames.Length; i++)
                {
                    if (ds.Tables.Contains(tableNames[i]) && ds.Tables[tableNames[i]].Columns.Contains("PSFJYTG") && ds.Tables[tableNames[i]].Rows.Count > 0)
                    {
                        ds.Tables[tableNames[i]].Rows[0]["PSFJYTG"] = false;
                    }
                }
            }
            else
            {
                for (int i = 0; i < tableNames.Length; i++)
                {
                    if (ds.Tables.Contains(tableNames[i]) && ds.Tables[tableNames[i]].Columns.Contains("PSFJYTG") && ds.Tables[tableNames[i]].Rows.Count > 0)
                    {
                        ds.Tables[tableNames[i]].Rows[0]["PSFJYTG"] = true;
                    }
                }

            }
            // The flag has already been written at this point, so a table type with no case here
            // still changes PSFJYTG even though the default case returns before any PSJLX value is
            // written.
            switch (tableType)
            {
                case BaseTabe.JB1:
                    tableNames = new string[4];
                    tableNames[0] = "T_JB1_1_" + sYear;
                    tableNames[1] = "T_JB1_2_" + sYear;
                    tableNames[2] = "T_JB1_3_" + sYear;
                    tableNames[3] = "T_JB1_4_" + sYear;
                    break;
                case BaseTabe.JB2:
                    tableNames = new string[4];
                    tableNames[0] = "T_JB2_1_" + sYear;
                    tableNames[1] = "T_JB2_2_" + sYear;
                    tableNames[2] = "T_JB2_3_" + sYear;
                    tableNames[3] = "T_JB2_4_" + sYear;
                    break;
                case BaseTabe.JB3:
                    tableNames = new string[4];
                    tableNames[0] = "T_JB3_1_" + sYear;
                    tableNames[1] = "T_JB3_2_" + sYear;
                    tableNames[2] = "T_JB3_3_" + sYear;
                    tableNames[3] = "T_JB3_4_" + sYear;
                    break;
                case BaseTabe.JB4:
                    tableNames = new string[1];
                    tableNames[0] = "T_JB4_" + sYear;
                    break;
                case BaseTabe.JB5:
                    tableNames = new string[1];
                    tableNames[0] = "T_JB5_" + sYear;
                    break;
                default:
                    return;
            }
            // Tables that are missing or lack a PSJLX column are skipped, so a partial set is
            // accepted.
            for (int j = 0; j < tableNames.Length; j++)
            {
                if (ds.Tables.Contains(tableNames[j]) && ds.Tables[tableNames[j]].Columns.Contains("PSJLX"))
                {
                    for (int i = 0; i < ds.Tables[tableNames[j]].Rows.Count; i++)
                    {
                        ds.Tables[tableNames[j]].Rows[i]["PSJLX"] =srtValue;
                    }
                }
            }
        }

        #endregion

        #region 为数据集自动拆分平均招生数；

        /// <summary>
        /// 计算平均招生数
        /// </summary>
        /// <param name="nXSNCS">学生年初数</param>
        /// <param name="nXSNMS">学生年末数</param>
        /// <returns>计算后的平均招生数。 （学生年初数*8 + 学生年末数*4）/12</returns>
        private static decimal AverageStu(int nXSNCS, int nXSNMS)
        {
            // The average is (start count × 8 + end count × 4) / 12, computed in int arithmetic
            // before the conversion to decimal. The division therefore truncates and Math.Round
            // receives a whole number. For example, 100 and 106 give 1224 / 12 = 102, while 100
            // and 101 give 1204 / 12 = 100.
            decimal dAveStu = Math.Round(Convert.ToDecimal((nXSNCS * 8 + nXSNMS * 4) / 12));
            return dAveStu;
        }
        /// <summary>
        /// 根据完中学校的拆分比例将高中数据自动拆分出来。
        /// </summary>
        /// <param name="ds">
        /// 完整的数据集，应该包含：初中学校基本数据表、高中学校基本数据表和
        /// 示这次拆分的学校类型代码的初高中基本数据表。
        /// </param>
        /// <param name="tableType">需要拆分的表类型</param>
        /// <param name="dScale">初中比高中的拆分比例</param>
        /// <param name="sYear">年度</param>
        /// <param name="arrNotSplitFields">
        /// 拆分时不拆分的字段（包括要求初高中基本数据不能拆分出不同值的字段）。
        /// 如：PJG，PXXLBDM
        /// </param>
        /// <param name="arrEqualsFields">
        /// 要求初高中基本数据中的字段值相同的字段（如果字段中存在的话，则初高中基本数据表中的值必须相同）。
        /// 如：PJG，PXXLBDM
        /// </param>
        /// <param name="sSchoolTypeTail">
        /// 需要拆分的学校类型代码的最后一位（学校类型代码的具体规则请查看学校类型代码表）。
        /// 如：5
        /// </param>
        /// <param name="bIsExempt">是否免试招生。true表示是</param>
        private static void SplitWZ(DataSet ds, BaseTabe tableType, decimal dScale, string sYear, ArrayList arrNotSplitFields, ArrayList arrEqualsFields, string sSchoolTypeTail,bool bIsExempt)
        {
            //学校的平均招生数 = （XSNCS*8 + XSNMS*4）/12

            string[] tableNames = null;
            // Splits each "01" row of a complete middle school into a "413"+tail row and a
            // "411"+tail row. The set must contain T_XX with at least one row, because the key of
            // every derived row starts with that row's POID. The split tables for the chosen year
            // must also be present, because ds.Tables[name] returns null for a missing table.
            string sXXTable = "T_XX_" + sYear;
            // objFindData is the lookup key for the first two tables: POID, a derived school code
            // that is filled in later, and "10". DataRowCollection.Find needs as many values as
            // the table's primary key has columns, in key order, so those tables are expected to
            // have a three-column key.
            object[] objFindData = new object[3] { ds.Tables[sXXTable].Rows[0]["POID"], "", "10" };
            switch (tableType)
            {
                case BaseTabe.JB2:
                    // For the two year strings listed, only three tables are split. Any other year
                    // also splits the fourth table. The same rule appears in the other two split
                    // methods.
                    switch (sYear)
                    {
                        case "2008":
                        case "2007":
                            tableNames = new string[3];
                            tableNames[0] = "T_JB2_1_" + sYear;
                            tableNames[1] = "T_JB2_2_" + sYear;
                            tableNames[2] = "T_JB2_3_" + sYear;
                            break;
                        default:
                            tableNames = new string[4];
                            tableNames[0] = "T_JB2_1_" + sYear;
                            tableNames[1] = "T_JB2_2_" + sYear;
                            tableNames[2] = "T_JB2_3_" + sYear;
                            tableNames[3] = "T_JB2_4_" + sYear;
                            break;
                    }
                    break;
                case BaseTabe.JB3:
                    switch (sYear)
                    {
                        case "2008":
                        case "2007":
                            tableNames = new string[3];
                            tableNames[0] = "T_JB3_1_" + sYear;
                            tableNames[1] = "T_JB3_2_" + sYear;
                            tableNames[2] = "T_JB3_3_" + sYear;
                            break;
                        default:
                            tableNames = new string[4];
                            tableNames[0] = "T_JB3_1_" + sYear;
                            tableNames[1] = "T_JB3_2_" + sYear;
                            tableNames[2] = "T_JB3_3_" + sYear;
                            tableNames[3] = "T_JB3_4_" + sYear;
                            break;
                    }
                    break;
            }
            // tableNames stays null for JB1, JB4 and JB5, so those table types pass through this
            // method unchanged.
            if (tableNames != null)
            {
                decimal dbljxj = 0;
                decimal dbljxf = 0;
                decimal dblbnsj = 0;
                string strBNSJ = "PFBNSJSQXF";
                // In the exempt case, tuition is taken out of the source row before the split so
                // that none of it is shared out, and it is put back afterwards. The adjustment is
                // made in the second table of the list only.
                if (bIsExempt)
                {
                    //免试招生时，拆分前先将学费及相关结余从原记录中暂时移出
                    System.Data.DataTable dt = ds.Tables[tableNames[1]];
                    // The carried-over balance column has a different name in the JB3 tables than
                    // in the JB2 tables, so the name is chosen from the table prefix.
                    if (dt.TableName.ToUpper().StartsWith("T_JB3"))
                    {
                        strBNSJ = "PBNSJ_J";
                    }
                    foreach (System.Data.DataRow row in dt.Rows)
                    {
                        // Only the first row whose PXXLBDM starts with "412" is adjusted; the
                        // break stops the search there. Null amounts count as 0.
                        if (row["PXXLBDM"].ToString().IndexOf("412") == 0)
                        {
                            if (Convert.IsDBNull(row["PSYSR_J"]) == false)
                            {
                                dbljxj = Convert.ToDecimal(row["PSYSR_J"]);
                            }
                            if (Convert.IsDBNull(row["PSYSR_XF"]) == false)
                            {
                                dbljxf = Convert.ToDecimal(row["PSYSR_XF"]);
                            }
                            if (Convert.IsDBNull(row[strBNSJ]) == false)
                            {
                                dblbnsj = Convert.ToDecimal(row[strBNSJ]);
                            }
                            // Example: with PSYSR_J 500, PSYSR_XF 120 and balance 30, the row
                            // holds 380, 0 and 0 while it is split, so only the 380 is shared
                            // between the derived rows.
                            row["PSYSR_J"] = dbljxj - dbljxf;
                            row["PSYSR_XF"] = 0;
                            row[strBNSJ] = 0;
                            break;
                        }
                    }
                }

                // These counts are read only while the first table is processed. They stay in
                // scope for the later tables, so every table of the school is split with the same
                // weights.
                int xxxsncs = 0;//学校的学生年初数
                int xxxsnms = 0;//学校的学生年末数
                int czxsnncs = 0;//学校的平均招生数
                int jwczxsncs = 0;//拆分出的高中学生年初数
                int jwczxsnms = 0;//拆分出的高中学生年末数
                int xxsnncs = 0;
                int xxsnnms = 0;
                decimal dpjzs = 0;//平均招生数
                decimal dczpjzs = 0;
                for (int tableIndex = 0; tableIndex < tableNames.Length; tableIndex++)
                {
                    if (tableIndex == 0)
                    {
                        // Row 0 of the first table supplies the school totals. The first table
                        // must therefore have at least one row, otherwise the indexer throws. Null
                        // counts are read as 0.
                        System.Data.DataRow row = ds.Tables[tableNames[tableIndex]].Rows[0];
                        if (Convert.IsDBNull(row["PXSS_NCS"]) == false)
                        {
                            xxxsncs = Convert.ToInt32(row["PXSS_NCS"]);
                        }
                        if (Convert.IsDBNull(row["PXSS_NMS"]) == false)
                        {
                            xxxsnms = Convert.ToInt32(row["PXSS_NMS"]);
                        }
                        // czxsnncs is the average for the whole school. It only guards the
                        // proportional split below: when it is 0, every numeric value goes
                        // entirely to the "411" row.
                        czxsnncs = Convert.ToInt32(AverageStu(xxxsncs, xxxsnms));
                        // Two column layouts are supported. If the PBCZL_WQZX_* columns exist they
                        // give the counts for the "411" row; otherwise the PWQZX_*_GZXSS columns
                        // do.
                        if (row.Table.Columns.Contains("PBCZL_WQZX_NCGZS"))
                        {
                            if (Convert.IsDBNull(row["PBCZL_WQZX_NCGZS"]) == false)
                            {
                                jwczxsncs = Convert.ToInt32(row["PBCZL_WQZX_NCGZS"]);
                            }
                            // The "413" row gets the rest of the school total, floored at 0.
                            // Example: 800 at the start of the year with 300 given to "411" leaves
                            // 500 for "413".
                            xxsnncs = xxxsncs - jwczxsncs;
                            if (xxsnncs < 0)
                            {
                                xxsnncs = 0;
                            }
                            if (Convert.IsDBNull(row["PBCZL_WQZX_NMGZS"]) == false)
                            {
                                jwczxsnms = Convert.ToInt32(row["PBCZL_WQZX_NMGZS"]);
                            }
                            xxsnnms = xxxsnms - jwczxsnms;
                            if (xxsnnms < 0)
                            {
                               xxsnnms = 0;
                            }
                        }
                        else
                        {
                            if (Convert.IsDBNull(row["PWQZX_NC_GZXSS"]) == false)
                            {
                                jwczxsncs = Convert.ToInt32(row["PWQZX_NC_GZXSS"]);
                            }
                            xxsnncs = xxxsncs - jwczxsncs;
                            if (xxsnncs < 0)
                            {
                                xxsnncs = 0;
                            }
                            if (Convert.IsDBNull(row["PWQZX_NM_GZXSS"]) == false)
                            {
                                jwczxsnms = Convert.ToInt32(row["PWQZX_NM_GZXSS"]);
                            }
                            xxsnnms = xxxsnms - jwczxsnms;
                            if (xxsnnms < 0)
                            {
                                xxsnnms = 0;
                            }

                        }
                        // dpjzs is the weighted average of the "413" counts and dczpjzs is that of
                        // the "411" counts. Both use AverageStu's truncating formula.
                        dpjzs = AverageStu(xxsnncs, xxsnnms);
                        dczpjzs =AverageStu(jwczxsncs,jwczxsnms);
                    }

                    // Only rows stamped "01" by SplitData are used as sources. Derived rows carry
                    // a different stamp and are therefore never split again.
                    System.Data.DataRow[] drXX = ds.Tables[tableNames[tableIndex]].Select("PSJLX = '01'");

                    for (int drIndex = 0; drIndex < drXX.Length; drIndex++)
                    {
                        System.Data.DataRow drGZ;
                        System.Data.DataRow drCZ;

                        // The third and fourth tables have a four-part key that adds a sequence
                        // number. iSBH is the 1-based position of the source row in the Select
                        // result, so the Nth source row pairs with the derived rows numbered N.
                        // Because these tables come after the first two, the three-part key is not
                        // used again once it has been replaced.
                        if (tableIndex == 2 || tableIndex == 3)
                        {
                            int iSBH = drIndex + 1;
                            objFindData = new object[4] { ds.Tables[sXXTable].Rows[0]["POID"].ToString(), iSBH.ToString(), "413" + sSchoolTypeTail, "10" };
                            // An existing derived row is found and overwritten, so running the
                            // split again updates rows instead of adding duplicates. If no row is
                            // found, a detached row is created and added only after the balance
                            // check passes.
                            drGZ = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drGZ == null)
                            {
                                drGZ = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                            objFindData[2] = "411" + sSchoolTypeTail;
                            drCZ = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drCZ == null)
                            {
                                drCZ = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                        }
                        else
                        {
                            // The same key array is changed in place for the second lookup. The
                            // row from the first lookup is already held in drGZ, so reusing the
                            // array is harmless.
                            objFindData[1] = "413" + sSchoolTypeTail;
                            drGZ = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drGZ == null)
                            {
                                drGZ = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                            objFindData[1] = "411" + sSchoolTypeTail;
                            drCZ = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drCZ == null)
                            {
                                drCZ = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                        }

                        //处理高中和初中的相同字段
                        for (int colIndex = 0; colIndex < ds.Tables[tableNames[tableIndex]].Columns.Count; colIndex++)
                        {
                            System.Data.DataColumn dc = ds.Tables[tableNames[tableIndex]].Columns[colIndex];
                            // Columns in the not-split list are never shared out. A few of them
                            // get fixed values, fields in the equal list are copied unchanged into
                            // both derived rows, and every other listed column is set to null in
                            // both.
                            if (arrNotSplitFields.Contains(dc.ColumnName.Trim().ToUpper()))
                            {
                                //拆分时不拆分的字段
                                //需要做特殊处理的数据,这几个字段的类型或许学校类型不同
                                if (dc.ColumnName.Trim().ToUpper() == "PXXLBDM")
                                {
                                    // The derived codes are built from the fixed prefix and the
                                    // school code's tail, e.g. tail "5" gives "4135" for drGZ and
                                    // "4115" for drCZ.
                                    drGZ[dc.ColumnName] = "413" + sSchoolTypeTail;
                                    drCZ[dc.ColumnName] = "411" + sSchoolTypeTail;
                                }
                                else if (dc.ColumnName.Trim().ToUpper() == "PSJLX")
                                {
                                    // "10" is the stamp that DeletesplitedData later removes, and
                                    // it is also the last part of every lookup key used above.
                                    // This value is written here only when PSJLX is in the
                                    // not-split list.
                                    drGZ[dc.ColumnName] = "10";
                                    drCZ[dc.ColumnName] = "10";
                                }
                                else if (dc.ColumnName.Trim().ToUpper() == "PXSS_NCS")
                                {
                                    // Student counts are not shared out. Each derived row gets the
                                    // count worked out for its own level, e.g. 500 for "413" and
                                    // 300 for "411".
                                    drGZ[dc.ColumnName] = xxsnncs;
                                    drCZ[dc.ColumnName] = jwczxsncs;
                                }
                                else if (dc.ColumnName.Trim().ToUpper() == "PXSS_NMS")
                                {
                                    drGZ[dc.ColumnName] = xxsnnms;
                                    drCZ[dc.ColumnName] = jwczxsnms;
                                }
                                else if (arrEqualsFields.Contains(dc.ColumnName.Trim().ToUpper()))
                                {
                                    drGZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                    drCZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                }
                                else
                                {
                                    drGZ[dc.ColumnName] = System.DBNull.Value;
                                    drCZ[dc.ColumnName] = System.DBNull.Value;
                                }
                            }
                            else if (dc.ColumnName.Trim().ToUpper() == "PBCZL" || dc.ColumnName.Trim().ToUpper() == "PJGS")
                            {
                                // PBCZL and PJGS are handled separately when they are not in the
                                // not-split list: the "413" row gets 0 and the "411" row receives
                                // the whole source value.
                                drGZ[dc.ColumnName] = 0;
                                drCZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                            }
                            else
                            {
                                //按照初中和高中的年初数或年末数拆分出来的字段
                                if (dc.DataType.Name == "System.String" || dc.DataType.Name == "System.DateTime")
                                {
                                    drGZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                    drCZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                }
                                else if (!Convert.IsDBNull(drXX[drIndex][dc.ColumnName]))
                                {
                                    // The proportional split runs only when the school's overall
                                    // average is positive. When it is 0, the "413" row gets 0 and
                                    // the "411" row gets the whole source value.
                                    if (czxsnncs > 0)
                                    {
                                        // Each unit of the value is worth 1 / (dpjzs + dScale ×
                                        // dczpjzs). Example: dpjzs 60, dczpjzs 40, dScale 0.8 and
                                        // value 1000 give 1000 / 92 ≈ 10.8696 per unit, so the
                                        // "413" share is 10.8696 × 60 ≈ 652.17.
                                        decimal decValue = Convert.ToDecimal(drXX[drIndex][dc.ColumnName]) / (dpjzs + dScale * dczpjzs);
                                        decimal decTemp = decValue * dpjzs;
                                        // The cast to long cuts off the fraction, so 652.17
                                        // becomes 652. The "411" row then takes the rest, 1000 −
                                        // 652 = 348, which keeps the two parts summing to the
                                        // source value.
                                        decTemp = (long)decTemp;
                                        drGZ[dc.ColumnName] = decTemp;
                                        decimal decCZ = Convert.ToDecimal(drXX[drIndex][dc.ColumnName])- decTemp;
                                        // If the "413" share is larger than the source value, the
                                        // remainder is floored at 0, and the two parts then no
                                        // longer add up to the source.
                                        if (decCZ < 0)
                                        {
                                            //这里本应该是小于0的，因为允许两个相加除以平均招生数后的值不是1，所以就会造成很多问题如负值的情况
                                            decCZ = 0;
                                        }
                                        drCZ[dc.ColumnName] = decCZ;
                                    }
                                    else
                                    {
                                        drGZ[dc.ColumnName] = 0;
                                        drCZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                    }
                                }
                                else
                                {
                                    // A null numeric source value becomes 0 in both derived rows,
                                    // not null.
                                    drGZ[dc.ColumnName] = 0;
                                    drCZ[dc.ColumnName] = 0;
                                }
                            }
                        }

                        // BalanceAccount takes the source row first and the derived rows after it.
                        // It recomputes the subtotals of the middle rows and overwrites the last
                        // row with the total minus the middle rows, so here drCZ becomes the
                        // remainder row.
                        DataRow[] drs2 = new DataRow[] { drXX[drIndex], drGZ, drCZ };
                        //校验分项和合计的平衡
                        if (!BalanceAccount(drs2, ds.Tables[tableNames[tableIndex]], sYear))
                        {
                            throw (new ApplicationException("完中数据自动拆分后检查合计与分项的平衡时出现错误，请重试，如果还出现这样的问题请与开发商联系。"));
                        }
                        else
                        {
                            // New rows are added only after the check passes. Rows found by key
                            // were already changed in place above, so when the check throws, those
                            // changes stay in the table while the new rows are discarded.
                            if (drGZ.RowState == DataRowState.Detached)
                            {
                                ds.Tables[tableNames[tableIndex]].Rows.Add(drGZ);
                            }
                            if (drCZ.RowState == DataRowState.Detached)
                            {
                                ds.Tables[tableNames[tableIndex]].Rows.Add(drCZ);
                            }
                        }

                    }
                }
                // After all tables are split, every row with the "412" prefix gets its original
                // tuition, income and balance back. Every row with the "411" prefix gets the
                // tuition added to its income share, its own tuition set to the full tuition, and
                // the full balance. Example: a "411" share of 150 becomes 270 with tuition 120.
                if (bIsExempt)
                {
                    //拆分后恢复原记录的数据，并将学费转入拆分出的411记录
                    System.Data.DataTable dt = ds.Tables[tableNames[1]];
                    foreach (System.Data.DataRow row in dt.Rows)
                    {
                        if (row["PXXLBDM"].ToString().IndexOf("412") == 0)
                        {
                            row["PSYSR_J"] = dbljxj;
                            row["PSYSR_XF"] = dbljxf;
                            row[strBNSJ] = dblbnsj;
                        }
                        if (row["PXXLBDM"].ToString().IndexOf("411") == 0)
                        {
                            // The loop has no break, so every matching row in the table is
                            // updated. The "411" row's income is read with Convert.ToDecimal and
                            // must not be null here.
                            row["PSYSR_J"] = Convert.ToDecimal(row["PSYSR_J"]) + dbljxf;
                            row["PSYSR_XF"]= dbljxf;
                            row[strBNSJ] = dblbnsj;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 根据九年一贯制学校的拆分比例将数据自动拆分出来。
        /// </summary>
        /// <param name="ds">
        /// 完整的数据集，应该包含：小学、初高中学校基本数据表和
        /// 示这次拆分的学校类型代码的小学、初高中基本数据表。
        /// </param>
        /// <param name="tableType">需要拆分的表类型</param>
        /// <param name="dScale">小学比初中的拆分比例</param>
        /// <param name="sYear">年度</param>
        /// <param name="arrNotSplitFields">
        /// 拆分时不拆分的字段（包括要求初高中基本数据不能拆分出不同值的字段）。
        /// 如：PJG，PXXLBDM
        /// </param>
        /// <param name="arrEqualsFields">
        /// 要求初高中基本数据中的字段值相同的字段（如果字段中存在的话，则初高中基本数据表中的值必须相同）。
        /// 如：PJG，PXXLBDM
        /// </param>
        /// <param name="sSchoolTypeTail">
        /// 需要拆分的学校类型代码的最后一位（学校类型代码的具体规则请查看学校类型代码表）。
        /// 如：5
        /// </param>
        private static void SplitJNYGZ(DataSet ds, BaseTabe tableType, decimal dScale, string sYear, ArrayList arrNotSplitFields, ArrayList arrEqualsFields, string sSchoolTypeTail)
        {
            //学校的平均招生数 = （XSNCS*8 + XSNMS*4）/12

            string[] tableNames = null;
            // Splits each "01" row of a nine-year school into a "61"+tail row and a "413"+tail
            // row, using the same weighting and the same key and balance steps as SplitWZ but
            // without the exempt tuition step. The dScale value is the ratio from the first part
            // of the ratio string.
            string sXXTable = "T_XX_" + sYear;
            object[] objFindData = new object[3] { ds.Tables[sXXTable].Rows[0]["POID"], "", "10" };
            switch (tableType)
            {
                case BaseTabe.JB2:
                    switch (sYear)
                    {
                        case "2008":
                        case "2007":
                            tableNames = new string[3];
                            tableNames[0] = "T_JB2_1_" + sYear;
                            tableNames[1] = "T_JB2_2_" + sYear;
                            tableNames[2] = "T_JB2_3_" + sYear;
                            break;
                        default:
                            tableNames = new string[4];
                            tableNames[0] = "T_JB2_1_" + sYear;
                            tableNames[1] = "T_JB2_2_" + sYear;
                            tableNames[2] = "T_JB2_3_" + sYear;
                            tableNames[3] = "T_JB2_4_" + sYear;
                            break;
                    }
                    break;
                case BaseTabe.JB3:
                    switch (sYear)
                    {
                        case "2008":
                        case "2007":
                            tableNames = new string[3];
                            tableNames[0] = "T_JB3_1_" + sYear;
                            tableNames[1] = "T_JB3_2_" + sYear;
                            tableNames[2] = "T_JB3_3_" + sYear;
                            break;
                        default:
                            tableNames = new string[4];
                            tableNames[0] = "T_JB3_1_" + sYear;
                            tableNames[1] = "T_JB3_2_" + sYear;
                            tableNames[2] = "T_JB3_3_" + sYear;
                            tableNames[3] = "T_JB3_4_" + sYear;
                            break;
                    }
                    break;
            }
            if (tableNames != null)
            {
                int xxxsncs = 0;//学校的学生年初数
                int xxxsnms = 0;//学校的学生年末数
                int jwczxsncs = 0;//拆分出的初中学生年初数
                int jwczxsnms = 0;//拆分出的初中学生年末数
                int xxsnncs = 0;
                int xxsnnms = 0;
                decimal dpjzs = 0;//平均招生数
                decimal dxxpjzs = 0;//学校的平均招生数
                decimal dczpjzs = 0;
                for (int tableIndex = 0; tableIndex < tableNames.Length; tableIndex++)
                {
                    if (tableIndex == 0)
                    {
                        System.Data.DataRow row = ds.Tables[tableNames[tableIndex]].Rows[0];
                        if (Convert.IsDBNull(row["PXSS_NCS"]) == false)
                        {
                            xxxsncs = Convert.ToInt32(row["PXSS_NCS"]);
                        }
                        if (Convert.IsDBNull(row["PXSS_NMS"]) == false)
                        {
                            xxxsnms = Convert.ToInt32(row["PXSS_NMS"]);
                        }
                        // The PBCZL_JNYGZ_* columns, or the PJN_*_CZXS columns when those are
                        // absent, give the counts for the "413" row. The "61" row gets the rest of
                        // the school total, floored at 0.
                        if (row.Table.Columns.Contains("PBCZL_JNYGZ_NCCZS"))
                        {
                            if (Convert.IsDBNull(row["PBCZL_JNYGZ_NCCZS"]) == false)
                            {
                                jwczxsncs = Convert.ToInt32(row["PBCZL_JNYGZ_NCCZS"]);
                            }
                            xxsnncs = xxxsncs - jwczxsncs;
                            if (xxsnncs < 0)
                            {
                                xxsnncs = 0;
                            }
                            if (Convert.IsDBNull(row["PBCZL_JNYGZ_NMCZS"]) == false)
                            {
                                jwczxsnms = Convert.ToInt32(row["PBCZL_JNYGZ_NMCZS"]);
                            }
                            xxsnnms = xxxsnms - jwczxsnms;
                            if (xxsnnms < 0)
                            {
                                xxsnnms = 0;
                            }
                        }
                        else
                        {
                            if (Convert.IsDBNull(row["PJN_NC_CZXS"]) == false)
                            {
                                jwczxsncs = Convert.ToInt32(row["PJN_NC_CZXS"]);
                            }
                            xxsnncs = xxxsncs - jwczxsncs;
                            if (xxsnncs < 0)
                            {
                                xxsnncs = 0;
                            }
                            if (Convert.IsDBNull(row["PJN_NM_CZXS"]) == false)
                            {
                                jwczxsnms = Convert.ToInt32(row["PJN_NM_CZXS"]);
                            }
                            xxsnnms = xxxsnms - jwczxsnms;
                            if (xxsnnms < 0)
                            {
                                xxsnnms = 0;
                            }
                        }

                        // dxxpjzs is the average for the whole school and only guards the split
                        // below. dczpjzs weights the "413" row and dpjzs weights the "61" row.
                        dxxpjzs = Convert.ToInt32(AverageStu(xxxsncs, xxxsnms));
                        dczpjzs = AverageStu(jwczxsncs, jwczxsnms);
                        dpjzs =   AverageStu(xxsnncs,xxsnnms);
                    }

                    System.Data.DataRow[] drXX = ds.Tables[tableNames[tableIndex]].Select("PSJLX = '01'");

                    for (int drIndex = 0; drIndex < drXX.Length; drIndex++)
                    {
                        System.Data.DataRow drGZ;
                        System.Data.DataRow drCZ;

                        if (tableIndex == 2 || tableIndex == 3)
                        {
                            int iSBH = drIndex + 1;
                            // In the third and fourth tables the derived rows are keyed by POID,
                            // the 1-based source position, the derived code and "10", as in
                            // SplitWZ. Here the codes are "61"+tail and "413"+tail.
                            objFindData = new object[4] { ds.Tables[sXXTable].Rows[0]["POID"].ToString(), iSBH.ToString(), "61" + sSchoolTypeTail, "10" };
                            drGZ = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drGZ == null)
                            {
                                drGZ = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                            objFindData[2] = "413" + sSchoolTypeTail;
                            drCZ = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drCZ == null)
                            {
                                drCZ = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                        }
                        else
                        {
                            objFindData[1] = "61" + sSchoolTypeTail;
                            drGZ = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drGZ == null)
                            {
                                drGZ = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                            objFindData[1] = "413" + sSchoolTypeTail;
                            drCZ = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drCZ == null)
                            {
                                drCZ = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                        }

                        //处理拆分出的两条记录的相同字段
                        for (int colIndex = 0; colIndex < ds.Tables[tableNames[tableIndex]].Columns.Count; colIndex++)
                        {
                            System.Data.DataColumn dc = ds.Tables[tableNames[tableIndex]].Columns[colIndex];
                            if (arrNotSplitFields.Contains(dc.ColumnName.Trim().ToUpper()))
                            {
                                //拆分时不拆分的字段
                                //需要做特殊处理的数据,这几个字段的类型或许学校类型不同
                                if (dc.ColumnName.Trim().ToUpper() == "PXXLBDM")
                                {
                                    // drGZ is the "61" row and drCZ the "413" row. Which row is
                                    // which matters to BalanceAccount, which treats drCZ as the
                                    // last row and writes the remainders into it.
                                    drGZ[dc.ColumnName] = "61" + sSchoolTypeTail;
                                    drCZ[dc.ColumnName] = "413" + sSchoolTypeTail;
                                }
                                else if (dc.ColumnName.Trim().ToUpper() == "PSJLX")
                                {
                                    drGZ[dc.ColumnName] = "10";
                                    drCZ[dc.ColumnName] = "10";
                                }
                                else if (dc.ColumnName.Trim().ToUpper() == "PXSS_NCS")
                                {
                                    // The "61" row gets the remaining count and the "413" row the
                                    // count read from the nine-year columns, e.g. 600 and 250 out
                                    // of a total of 850.
                                    drGZ[dc.ColumnName] = xxsnncs;
                                    drCZ[dc.ColumnName] = jwczxsncs;
                                }
                                else if (dc.ColumnName.Trim().ToUpper() == "PXSS_NMS")
                                {
                                    drGZ[dc.ColumnName] = xxsnnms;
                                    drCZ[dc.ColumnName] = jwczxsnms;
                                }
                                else if (arrEqualsFields.Contains(dc.ColumnName.Trim().ToUpper()))
                                {
                                    drGZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                    drCZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                }
                                else
                                {
                                    drGZ[dc.ColumnName] = System.DBNull.Value;
                                    drCZ[dc.ColumnName] = System.DBNull.Value;
                                }
                            }
                            else if (dc.ColumnName.Trim().ToUpper() == "PBCZL" || dc.ColumnName.Trim().ToUpper() == "PJGS")
                            {
                                // The "61" row gets 0 and the "413" row receives the whole PBCZL
                                // or PJGS value.
                                drGZ[dc.ColumnName] = 0;
                                drCZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                            }
                            else
                            {
                                //按照学生年初数或年末数拆分出来的字段
                                if (dc.DataType.Name == "System.String" || dc.DataType.Name == "System.DateTime")
                                {
                                    drGZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                    drCZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                }
                                else if (!Convert.IsDBNull(drXX[drIndex][dc.ColumnName]))
                                {
                                    if (dxxpjzs > 0)
                                    {
                                        // Example: dpjzs 70, dczpjzs 30, dScale 0.6 and value 500
                                        // give 500 / 88 ≈ 5.6818 per unit. The "61" row gets
                                        // trunc(397.73) = 397 and the "413" row gets 103.
                                        decimal decValue = Convert.ToDecimal(drXX[drIndex][dc.ColumnName]) / (dpjzs + dScale * dczpjzs);
                                        decimal decTemp = decValue * dpjzs;
                                        decTemp = (long)decTemp;
                                        drGZ[dc.ColumnName] = decTemp;
                                        decimal decCZ = Convert.ToDecimal(drXX[drIndex][dc.ColumnName]) - decTemp;
                                        if (decCZ < 0)
                                        {
                                            //这里本应该是小于0的，因为允许两个相加除以平均招生数后的值不是1，所以就会造成很多问题如负值的情况
                                            decCZ = 0;
                                        }
                                        drCZ[dc.ColumnName] = decCZ;
                                    }
                                    else
                                    {
                                        drGZ[dc.ColumnName] = 0;
                                        drCZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                    }
                                }
                                else
                                {
                                    drGZ[dc.ColumnName] = 0;
                                    drCZ[dc.ColumnName] = 0;
                                }
                            }
                        }

                        // drCZ is the last row, so for each balanced column whose total is nonzero
                        // BalanceAccount sets it to the total minus the recomputed "61" row.
                        DataRow[] drs2 = new DataRow[] { drXX[drIndex], drGZ, drCZ };
                        //校验分项和合计的平衡
                        if (!BalanceAccount(drs2, ds.Tables[tableNames[tableIndex]], sYear))
                        {
                            throw (new ApplicationException("九年一贯制学校数据自动拆分后检查合计与分项的平衡时出现错误，请重试，如果还出现这样的问题请与开发商联系。"));
                        }
                        else
                        {
                            if (drGZ.RowState == DataRowState.Detached)
                            {
                                ds.Tables[tableNames[tableIndex]].Rows.Add(drGZ);
                            }
                            if (drCZ.RowState == DataRowState.Detached)
                            {
                                ds.Tables[tableNames[tableIndex]].Rows.Add(drCZ);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据十二年一贯制学校的拆分比例将数据自动拆分出来。
        /// </summary>
        /// <param name="ds">
        /// 完整的数据集，应该包含：小学、初高中学校基本数据表和
        /// 示这次拆分的学校类型代码的小学、初高中基本数据表。
        /// </param>
        /// <param name="tableType">需要拆分的表类型</param>
        /// <param name="dxx_czScale">小学比初中的拆分比例</param>
        /// <param name="dcz_gzScale">初中比高中的拆分比例</param>
        /// <param name="sYear">年度</param>
        /// <param name="arrNotSplitFields">
        /// 拆分时不拆分的字段（包括要求初高中基本数据不能拆分出不同值的字段）。
        /// 如：PJG，PXXLBDM
        /// </param>
        /// <param name="arrEqualsFields">
        /// 要求初高中基本数据中的字段值相同的字段（如果字段中存在的话，则初高中基本数据表中的值必须相同）。
        /// 如：PJG，PXXLBDM
        /// </param>
        /// <param name="sSchoolTypeTail">
        /// 需要拆分的学校类型代码的最后一位（学校类型代码的具体规则请查看学校类型代码表）。
        /// 如：5
        /// </param>
        /// <param name="bIsExempt">是否免试招生。true表示是</param>
        private static void SplitSENYGZ(DataSet ds, BaseTabe tableType, decimal dxx_czScale, decimal dcz_gzScale, string sYear, ArrayList arrNotSplitFields, ArrayList arrEqualsFields, string sSchoolTypeTail, bool bIsExempt)
        {
            //学校的平均招生数 = （XSNCS*8 + XSNMS*4）/12

            string[] tableNames = null;
            // Splits each "01" row of a twelve-year school into three rows: "61"+tail, "413"+tail
            // and "411"+tail. It uses two ratios in a chained weighting and then the same key,
            // balance and exempt steps as SplitWZ, with the "415" prefix marking the source row.
            string sXXTable = "T_XX_" + sYear;
            object[] objFindData = new object[3] { ds.Tables[sXXTable].Rows[0]["POID"], "", "10" };
            switch (tableType)
            {
                case BaseTabe.JB2:
                    switch (sYear)
                    {
                        case "2008":
                        case "2007":
                            tableNames = new string[3];
                            tableNames[0] = "T_JB2_1_" + sYear;
                            tableNames[1] = "T_JB2_2_" + sYear;
                            tableNames[2] = "T_JB2_3_" + sYear;
                            break;
                        default:
                            tableNames = new string[4];
                            tableNames[0] = "T_JB2_1_" + sYear;
                            tableNames[1] = "T_JB2_2_" + sYear;
                            tableNames[2] = "T_JB2_3_" + sYear;
                            tableNames[3] = "T_JB2_4_" + sYear;
                            break;
                    }
                    break;
                case BaseTabe.JB3:
                    switch (sYear)
                    {
                        case "2008":
                        case "2007":
                            tableNames = new string[3];
                            tableNames[0] = "T_JB3_1_" + sYear;
                            tableNames[1] = "T_JB3_2_" + sYear;
                            tableNames[2] = "T_JB3_3_" + sYear;
                            break;
                        default:
                            tableNames = new string[4];
                            tableNames[0] = "T_JB3_1_" + sYear;
                            tableNames[1] = "T_JB3_2_" + sYear;
                            tableNames[2] = "T_JB3_3_" + sYear;
                            tableNames[3] = "T_JB3_4_" + sYear;
                            break;
                    }
                    break;
            }
            if (tableNames != null)
            {
                decimal dbljxj = 0;
                decimal dbljxf = 0;
                decimal dblbnsj = 0;
                string strBNSJ = "PFBNSJSQXF";
                // This is the same tuition removal as in SplitWZ, but it looks for the first row
                // whose PXXLBDM starts with "415".
                if (bIsExempt)
                {
                    //免试招生时，拆分前先将学费及相关结余从原记录中暂时移出
                    System.Data.DataTable dt = ds.Tables[tableNames[1]];
                    if (dt.TableName.ToUpper().StartsWith("T_JB3"))
                    {
                        strBNSJ = "PBNSJ_J";
                    }
                    foreach (System.Data.DataRow row in dt.Rows)
                    {
                        if (row["PXXLBDM"].ToString().IndexOf("415") == 0)
                        {
                            if (Convert.IsDBNull(row["PSYSR_J"]) == false)
                            {
                                dbljxj = Convert.ToDecimal(row["PSYSR_J"]);
                            }
                            if (Convert.IsDBNull(row["PSYSR_XF"]) == false)
                            {
                                dbljxf = Convert.ToDecimal(row["PSYSR_XF"]);
                            }
                            if (Convert.IsDBNull(row[strBNSJ]) == false)
                            {
                                dblbnsj = Convert.ToDecimal(row[strBNSJ]);
                            }
                            row["PSYSR_J"] = dbljxj - dbljxf;
                            row["PSYSR_XF"] = 0;
                            row[strBNSJ] = 0;
                            break;
                        }
                    }
                }

                // xxzpjzs is the average for the whole school and only decides whether the
                // proportional split runs. It is computed while xxsnncs and xxsnnms still hold the
                // school totals.
                int xxzpjzs = 0;//学校全部学生的平均招生数
                int xxxsncs = 0;
                int xxxsnms = 0;
                int jwczxsncs = 0;
                int jwczxsnms = 0;
                int xxsnncs = 0;
                int xxsnnms = 0;
                decimal dpjzs = 0;//平均招生数
                decimal dxxpjzs = 0;
                decimal dczpjzs = 0;
                for (int tableIndex = 0; tableIndex < tableNames.Length; tableIndex++)
                {
                    if (tableIndex == 0)
                    {
                        System.Data.DataRow row = ds.Tables[tableNames[tableIndex]].Rows[0];
                        if (Convert.IsDBNull(row["PXSS_NCS"]) == false)
                        {
                            // xxsnncs and xxsnnms first hold the school totals, so that xxzpjzs
                            // can be computed, and are then overwritten with the remainder that
                            // goes to the "411" row.
                            xxsnncs = Convert.ToInt32(row["PXSS_NCS"]);
                        }
                        if (Convert.IsDBNull(row["PXSS_NMS"]) == false)
                        {
                            xxsnnms = Convert.ToInt32(row["PXSS_NMS"]);
                        }
                        xxzpjzs = Convert.ToInt32(AverageStu(xxsnncs, xxsnnms));
                        // The PBCZL_SENYGZ_* columns, or the PSE_* columns when those are absent,
                        // give the counts for the "61" row (xxxsncs) and the "413" row
                        // (jwczxsncs).
                        if (row.Table.Columns.Contains("PBCZL_SENYGZ_NCXXSS"))
                        {
                            if (Convert.IsDBNull(row["PBCZL_SENYGZ_NCXXSS"]) == false)
                            {
                                xxxsncs = Convert.ToInt32(row["PBCZL_SENYGZ_NCXXSS"]);
                            }

                            if (Convert.IsDBNull(row["PBCZL_SENYGZ_NCCZSS"]) == false)
                            {
                                jwczxsncs = Convert.ToInt32(row["PBCZL_SENYGZ_NCCZSS"]);
                            }

                            // The "411" row gets the total minus both other counts, floored at 0.
                            // Example: 1200 − 500 − 300 = 400.
                            xxsnncs = xxsnncs - xxxsncs - jwczxsncs;
                            if (xxsnncs < 0)
                            {
                                xxsnncs = 0;
                            }
                            if (Convert.IsDBNull(row["PBCZL_SENYGZ_NMXXSS"]) == false)
                            {
                                xxxsnms = Convert.ToInt32(row["PBCZL_SENYGZ_NMXXSS"]);
                            }
                            if (Convert.IsDBNull(row["PBCZL_SENYGZ_NMCZSS"]) == false)
                            {
                                jwczxsnms = Convert.ToInt32(row["PBCZL_SENYGZ_NMCZSS"]);
                            }
                            xxsnnms = xxsnnms - xxxsnms - jwczxsnms;
                            if (xxsnnms < 0)
                            {
                                xxsnnms = 0;
                            }
                        }
                        else
                        {
                            if (Convert.IsDBNull(row["PSE_NC_XXXS"]) == false)
                            {
                                xxxsncs = Convert.ToInt32(row["PSE_NC_XXXS"]);
                            }


                            if (Convert.IsDBNull(row["PSE_NC_CZXS"]) == false)
                            {
                                jwczxsncs = Convert.ToInt32(row["PSE_NC_CZXS"]);
                            }

                            xxsnncs = xxsnncs - xxxsncs - jwczxsncs;
                            if (xxsnncs < 0)
                            {
                                xxsnncs = 0;
                            }
                            if (Convert.IsDBNull(row["PSE_NM_XXXS"]) == false)
                            {
                                xxxsnms = Convert.ToInt32(row["PSE_NM_XXXS"]);
                            }
                            if (Convert.IsDBNull(row["PSE_NM_CZXS"]) == false)
                            {
                                jwczxsnms = Convert.ToInt32(row["PSE_NM_CZXS"]);
                            }
                            xxsnnms = xxsnnms - xxxsnms - jwczxsnms;
                            if (xxsnnms < 0)
                            {
                                xxsnnms = 0;
                            }
                        }

                        // dxxpjzs weights the "61" row, dczpjzs weights the "413" row and dpjzs
                        // weights the "411" row, whose value is truncated to a whole number.
                        dpjzs = Convert.ToInt32(AverageStu(xxsnncs, xxsnnms));
                        dxxpjzs = AverageStu(xxxsncs, xxxsnms);
                        dczpjzs = AverageStu(jwczxsncs, jwczxsnms);
                    }

                    System.Data.DataRow[] drXX = ds.Tables[tableNames[tableIndex]].Select("PSJLX = '01'");

                    for (int drIndex = 0; drIndex < drXX.Length; drIndex++)
                    {
                        System.Data.DataRow drGZ;
                        System.Data.DataRow drCZ;
                        System.Data.DataRow drXXSD;

                        if (tableIndex == 2 || tableIndex == 3)
                        {
                            int iSBH = drIndex + 1;
                            // The three derived rows are looked up in the order "61", "413",
                            // "411". With the four-part key, each uses the 1-based position of the
                            // source row.
                            objFindData = new object[4] { ds.Tables[sXXTable].Rows[0]["POID"].ToString(), iSBH.ToString(), "61" + sSchoolTypeTail, "10" };
                            drGZ = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drGZ == null)
                            {
                                drGZ = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                            objFindData[2] = "413" + sSchoolTypeTail;
                            drCZ = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drCZ == null)
                            {
                                drCZ = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                            objFindData[2] = "411" + sSchoolTypeTail;
                            drXXSD = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drXXSD == null)
                            {
                                drXXSD = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                        }
                        else
                        {
                            objFindData[1] = "61" + sSchoolTypeTail;
                            drGZ = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drGZ == null)
                            {
                                drGZ = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                            objFindData[1] = "413" + sSchoolTypeTail;
                            drCZ = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drCZ == null)
                            {
                                drCZ = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                            objFindData[1] = "411" + sSchoolTypeTail;
                            drXXSD = ds.Tables[tableNames[tableIndex]].Rows.Find(objFindData);
                            if (drXXSD == null)
                            {
                                drXXSD = ds.Tables[tableNames[tableIndex]].NewRow();
                            }
                        }
                        //处理拆分出的三条记录的相同字段
                        for (int colIndex = 0; colIndex < ds.Tables[tableNames[tableIndex]].Columns.Count; colIndex++)
                        {
                            System.Data.DataColumn dc = ds.Tables[tableNames[tableIndex]].Columns[colIndex];
                            if (arrNotSplitFields.Contains(dc.ColumnName.Trim().ToUpper()))
                            {
                                //拆分时不拆分的字段
                                //需要做特殊处理的数据,这几个字段的类型或许学校类型不同
                                if (dc.ColumnName.Trim().ToUpper() == "PXXLBDM")
                                {
                                    // drGZ is "61"+tail, drCZ is "413"+tail and drXXSD is
                                    // "411"+tail. These names do not follow the codes, so go by
                                    // the prefix.
                                    drGZ[dc.ColumnName] = "61" + sSchoolTypeTail;
                                    drCZ[dc.ColumnName] = "413" + sSchoolTypeTail;
                                    drXXSD[dc.ColumnName] = "411" + sSchoolTypeTail;
                                }
                                else if (dc.ColumnName.Trim().ToUpper() == "PSJLX")
                                {
                                    drGZ[dc.ColumnName] = "10";
                                    drCZ[dc.ColumnName] = "10";
                                    drXXSD[dc.ColumnName] = "10";
                                }
                                else if (dc.ColumnName.Trim().ToUpper() == "PXSS_NCS")
                                {
                                    // Each row gets its own level's count: the "61" row the first
                                    // extracted count, the "413" row the second, and the "411" row
                                    // the remainder.
                                    drGZ[dc.ColumnName] = xxxsncs;
                                    drCZ[dc.ColumnName] = jwczxsncs;
                                    drXXSD[dc.ColumnName] = xxsnncs;
                                }
                                else if (dc.ColumnName.Trim().ToUpper() == "PXSS_NMS")
                                {
                                    drGZ[dc.ColumnName] = xxxsnms;
                                    drCZ[dc.ColumnName] = jwczxsnms;
                                    drXXSD[dc.ColumnName] = xxsnnms;
                                }
                                else if (arrEqualsFields.Contains(dc.ColumnName.Trim().ToUpper()))
                                {
                                    drGZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                    drCZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                    drXXSD[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                }
                                else
                                {
                                    drGZ[dc.ColumnName] = System.DBNull.Value;
                                    drCZ[dc.ColumnName] = System.DBNull.Value;
                                    drXXSD[dc.ColumnName] = System.DBNull.Value;
                                }
                            }
                            else if (dc.ColumnName.Trim().ToUpper() == "PBCZL" || dc.ColumnName.Trim().ToUpper() == "PJGS")
                            {
                                // The "61" and "413" rows get 0 and the "411" row receives the
                                // whole PBCZL or PJGS value.
                                drGZ[dc.ColumnName] = 0;
                                drCZ[dc.ColumnName] = 0;
                                drXXSD[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                            }
                            else
                            {
                                //按照学生年初数或年末数拆分出来的字段
                                if (dc.DataType.Name == "System.String" || dc.DataType.Name == "System.DateTime")
                                {
                                    drGZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                    drCZ[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                    drXXSD[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                }
                                else if (!Convert.IsDBNull(drXX[drIndex][dc.ColumnName]))
                                {
                                    // When the whole-school average is 0, the "411" row receives
                                    // the whole value and the other two get 0.
                                    if (xxzpjzs > 0)
                                    {
                                        // Let a = dxx_czScale and b = dcz_gzScale. The weights are
                                        // 1, a and a × b. Example: dxxpjzs 60, dczpjzs 30, dpjzs
                                        // 20, a 0.8, b 0.9 and value 1000 give a denominator of 60
                                        // + 24 + 14.4 = 98.4, so the "61" share is trunc(60 × 1000
                                        // / 98.4) = trunc(609.76) = 609.
                                        decimal decValue = Convert.ToDecimal(drXX[drIndex][dc.ColumnName]) / (dxxpjzs + dxx_czScale * dczpjzs + dxx_czScale * dcz_gzScale * dpjzs);
                                        decimal decTempXX = dxxpjzs * decValue;
                                        decTempXX = (long)decTempXX;

                                        // What is left is shared between the other two rows with
                                        // weights 1 and b. In the example, 391 / (30 + 18) ≈
                                        // 8.1458, so the "413" row gets trunc(244.38) = 244.
                                        decimal temv2 = (Convert.ToDecimal(drXX[drIndex][dc.ColumnName]) - decTempXX) / (dczpjzs + dpjzs * dcz_gzScale);

                                        decimal temv3 = dczpjzs * temv2;
                                        temv3 = (long)temv3;
                                        // The "411" row takes the rest, 1000 − 609 − 244 = 147,
                                        // floored at 0 if the first two shares together exceed the
                                        // value.
                                        decimal temv4 = Convert.ToDecimal(drXX[drIndex][dc.ColumnName]) - decTempXX - temv3;
                                        if (temv4 < 0)
                                        {
                                            temv4 = 0;
                                        }
                                        drGZ[dc.ColumnName] = decTempXX;
                                        drCZ[dc.ColumnName] = temv3;
                                        drXXSD[dc.ColumnName] = temv4;
                                    }
                                    else
                                    {
                                        drGZ[dc.ColumnName] = 0;
                                        drCZ[dc.ColumnName] = 0;
                                        drXXSD[dc.ColumnName] = drXX[drIndex][dc.ColumnName];
                                    }
                                }
                                else
                                {
                                    drGZ[dc.ColumnName] = 0;
                                    drCZ[dc.ColumnName] = 0;
                                    drXXSD[dc.ColumnName] = 0;
                                }
                            }
                        }

                        // With four rows, BalanceAccount recomputes the subtotals of the "61" and
                        // "413" rows and puts the remainders into the "411" row.
                        DataRow[] drs2 = new DataRow[] { drXX[drIndex], drGZ, drCZ,drXXSD };
                        //校验分项和合计的平衡
                        if (!BalanceAccount(drs2, ds.Tables[tableNames[tableIndex]], sYear))
                        {
                            throw (new ApplicationException("十二年一贯制学校数据自动拆分后检查合计与分项的平衡时出现错误，请重试，如果还出现这样的问题请与开发商联系。"));
                        }
                        else
                        {
                            if (drGZ.RowState == DataRowState.Detached)
                            {
                                ds.Tables[tableNames[tableIndex]].Rows.Add(drGZ);
                            }
                            if (drCZ.RowState == DataRowState.Detached)
                            {
                                ds.Tables[tableNames[tableIndex]].Rows.Add(drCZ);
                            }
                            // Rows that already existed were changed in place. Only new rows are
                            // added, and only after the balance check has passed.
                            if (drXXSD.RowState == DataRowState.Detached)
                            {
                                ds.Tables[tableNames[tableIndex]].Rows.Add(drXXSD);
                            }
                        }
                    }
                }
                // The restore step is the same as in SplitWZ, with the "415" row getting its
                // original amounts back and every "411" row receiving the tuition and the balance.
                if (bIsExempt)
                {
                    //拆分后恢复原记录的数据，并将学费转入拆分出的411记录
                    System.Data.DataTable dt = ds.Tables[tableNames[1]];
                    foreach (System.Data.DataRow row in dt.Rows)
                    {
                        if (row["PXXLBDM"].ToString().IndexOf("415") == 0)
                        {
                            row["PSYSR_J"] = dbljxj;
                            row["PSYSR_XF"] = dbljxf;
                            row[strBNSJ] = dblbnsj;
                        }
                        if (row["PXXLBDM"].ToString().IndexOf("411") == 0)
                        {
                            row["PSYSR_J"] = Convert.ToDecimal(row["PSYSR_J"]) + dbljxf;
                            row["PSYSR_XF"] = dbljxf;
                            row[strBNSJ] = dblbnsj;
                        }
                    }
                }
            }
        }

        #endregion

        #region 校验分项和合计的平衡的函数
        /// <summary>
        /// 校验分项和合计的平衡。
        /// </summary>
        /// <param name="drs">包含合计和分项的记录。第1条为合计记录，第2条及往后为分项记录</param>
        /// <param name="dt">数据表对象</param>
        /// <param name="year">年度</param>
        /// <returns>返回true表示平衡，否则不平衡</returns>
        private static bool BalanceAccount(DataRow[] drs, DataTable dt, string year)
        {
            // Rebalances the derived rows against the source row. drs[0] is the total, the rows
            // from drs[1] to the one before last get their subtotals recomputed, and the last row
            // gets total minus the others. It returns false with fewer than three rows or when the
            // rule query fails; otherwise it returns true once the columns are written. Missing
            // rule fields or non-decimal values surface as exceptions.
            if (drs == null || drs.Length < 3)
            {
                return false;
            }
            #region 找数据表的校验规则和基本名称
            string strSQL;
            DataAcc.OleDataAcc oleDataAcc;
            DataSet ds;
            // The rule table is loaded on the first call only and kept in the static _dt. Later
            // calls reuse it whatever year they pass. A failed load leaves _dt null, so the next
            // call tries again.
            if (_dt == null)
            {
                int nYear = int.Parse(year);
                // The year must be numeric, because int.Parse throws otherwise. The query reads
                // the rule rows for the second and third tables of both table groups from the rule
                // table of that year.
                strSQL = "select P_JBMC,P_ZDDM,P_GSFH from T_JBZDDY_" + nYear.ToString() + " where P_JBMC like 'J2_2%' or P_JBMC like 'J2_3%' or P_JBMC like 'J3_2%' or P_JBMC like 'J3_3%'";
                // Above the year compared here, the rules for the fourth tables are loaded as
                // well. Because of the cache, this only counts on the call that fills it.
                if (nYear > 2008)
                {
                    strSQL += " or P_JBMC like 'J2_4%' or P_JBMC like 'J3_4%'";
                }
                oleDataAcc = new DataAcc.OleDataAcc(ConstString.p_sConn);
                ds = oleDataAcc.GetDataSet(strSQL, "tab");
                // A database error is logged, and false is returned, which makes the calling split
                // method throw ApplicationException.
                if (oleDataAcc.ErroMessage.Trim() != "")
                {
                    clsLog.WriteLog(oleDataAcc);
                    return false;
                }
                _dt = ds.Tables[0];
            }
            // A new view is made on every call, so setting its RowFilter below does not change the
            // cached table.
            DataView dv = new DataView(_dt);
            #endregion

            int i;
            int j;
            int iTemp;
            // Which table is being balanced is judged by its name prefix, and each branch filters
            // the rules to its own table.
            if (dt.TableName.ToUpper().StartsWith("T_JB2_2"))
            {
                dv.RowFilter = "P_JBMC like 'J2_2%'";
                // Rules whose P_GSFH looks like "X5" map position 5 to the field named in P_ZDDM,
                // stored at index 4. Positions above the array size are ignored, and a non-numeric
                // suffix makes int.Parse throw.
                string[] arrSZFX = new string[16];
                for (i = 0; i < dv.Count; i++)
                {
                    string szTemp = dv[i]["P_GSFH"].ToString().ToUpper().Trim();
                    if (szTemp.StartsWith("X"))
                    {
                        szTemp = szTemp.Substring(1);
                        if (int.Parse(szTemp) <= 16)
                        {
                            arrSZFX[int.Parse(szTemp) - 1] = dv[i]["P_ZDDM"].ToString().ToUpper().Trim();
                        }
                    }
                }
                // decTemp[k] holds the value of position k+1 for the current row, so decTemp[1] is
                // X2. Null fields count as 0.
                decimal[] decTemp = new decimal[16];
                int[] iCode = new int[16];
                for (j = 1; j <= iCode.Length; j++)
                {
                    iCode[j - 1] = j;
                }
                // Only the middle rows get recomputed subtotals. The source row is kept as it is
                // and the last row is filled from the remainders afterwards.
                for (i = 1; i < drs.Length - 1; i++)
                {
                    for (j = 0; j < decTemp.Length; j++)
                    {
                        decTemp[j] = 0;
                    }
                    for (j = 0; j < decTemp.Length; j++)
                    {
                        iTemp = iCode[j];
                        if (drs[i][arrSZFX[iTemp - 1]] != System.DBNull.Value)
                        {
                            // The cast unboxes, so each mapped column has to hold decimal values;
                            // an int or double column throws InvalidCastException.
                            decTemp[j] = (decimal)drs[i][arrSZFX[iTemp - 1]];
                        }
                    }
                    iTemp = 2;
                    // X2 = X3 + X4. It is computed before X1 because X1 includes it.
                    decTemp[iTemp - 1] = decTemp[2] + decTemp[3];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    iTemp = 1;
                    // X1 = X2 + X5 + X6 + X7 + X8 + X10 + X11 + X12 + X13 + X16; positions 9, 14
                    // and 15 are not part of this total.
                    decTemp[iTemp - 1] = decTemp[1] + decTemp[4] + decTemp[5] + decTemp[6] + decTemp[7] + decTemp[9] + decTemp[10] + decTemp[11] + decTemp[12] + decTemp[15];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];

                }
                // For each mapped column whose total is non-null and nonzero, the last row is set
                // to the total minus the middle rows. Example: total 1000, "413" row 652, so the
                // "411" row becomes 348. A column whose total is 0 or null keeps the value the
                // split wrote.
                decimal decTo = 0;
                for (i = 0; i < arrSZFX.Length; i++)
                {
                    if (drs[0][arrSZFX[i]] != System.DBNull.Value && (decimal)drs[0][arrSZFX[i]] != 0)
                    {
                        decTo = (decimal)drs[0][arrSZFX[i]];
                        for (j = 1; j < drs.Length - 1; j++)
                        {
                            decTo -= (decimal)drs[j][arrSZFX[i]];
                        }
                        drs[drs.Length - 1][arrSZFX[i]] = decTo;
                    }
                }
            }
            else if (dt.TableName.ToUpper().StartsWith("T_JB2_3"))
            {
                dv.RowFilter = "P_JBMC like 'J2_3%'";
                // PFL "1" in the source row turns on the extra subtotal rules; otherwise those
                // positions keep the split values.
                bool bIsWZ = drs[0]["PFL"].ToString() == "1" ? true : false;
                string[] arrSZFX = new string[38];
                for (i = 0; i < dv.Count; i++)
                {
                    string szTemp = dv[i]["P_GSFH"].ToString().ToUpper().Trim();
                    if (szTemp.StartsWith("X"))
                    {
                        szTemp = szTemp.Substring(1);
                        if (int.Parse(szTemp) <= 38)
                        {
                            arrSZFX[int.Parse(szTemp) - 1] = dv[i]["P_ZDDM"].ToString().ToUpper().Trim();
                        }
                    }
                }
                decimal[] decTemp = new decimal[38];
                int[] iCode = new int[38];
                for (j = 1; j <= iCode.Length; j++)
                {
                    iCode[j - 1] = j;
                }
                for (i = 1; i < drs.Length - 1; i++)
                {
                    for (j = 0; j < decTemp.Length; j++)
                    {
                        decTemp[j] = 0;
                    }
                    for (j = 0; j < decTemp.Length; j++)
                    {
                        iTemp = iCode[j];
                        if (drs[i][arrSZFX[iTemp - 1]] != System.DBNull.Value)
                        {
                            decTemp[j] = (decimal)drs[i][arrSZFX[iTemp - 1]];
                        }
                    }
                    // X3 = X4 through X8, and X10 = X11 through X14. These two are always
                    // recomputed.
                    iTemp = 3;
                    decTemp[iTemp - 1] = decTemp[3] + decTemp[4] + decTemp[5] + decTemp[6] + decTemp[7];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];

                    iTemp = 10;
                    decTemp[iTemp - 1] = decTemp[10] + decTemp[11] + decTemp[12] + decTemp[13];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];

                    // Only when PFL is "1": X15 = X16 through X27, X29 = X30 through X34, and X35
                    // = X36 + X37.
                    iTemp = 15;
                    if (bIsWZ)
                    {
                        decTemp[iTemp - 1] = decTemp[15] + decTemp[16] + decTemp[17] + decTemp[18] + decTemp[19] + decTemp[20] + decTemp[21] + decTemp[22] + decTemp[23] + decTemp[24] + decTemp[25] + decTemp[26];
                        drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    }
                    iTemp = 29;
                    if (bIsWZ)
                    {
                        decTemp[iTemp - 1] = decTemp[29] + decTemp[30] + decTemp[31] + decTemp[32] + decTemp[33];
                        drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    }
                    iTemp = 35;
                    if (bIsWZ)
                    {
                        decTemp[iTemp - 1] = decTemp[35] + decTemp[36];
                        drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    }
                    // X28 = X29 + X35, X2 = X3 + X10 + X15 + X28 and X1 = X2 + X38. The order
                    // matters, because each total uses subtotals recomputed above it.
                    iTemp = 28;
                    decTemp[iTemp - 1] = decTemp[28] + decTemp[34];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];

                    iTemp = 2;
                    decTemp[iTemp - 1] = decTemp[2] + decTemp[9] + decTemp[14] + decTemp[27];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    iTemp = 1;
                    decTemp[iTemp - 1] = decTemp[1] + decTemp[37];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                }
                decimal decTo = 0;
                for (i = 0; i < arrSZFX.Length; i++)
                {
                    if (drs[0][arrSZFX[i]] != System.DBNull.Value && (decimal)drs[0][arrSZFX[i]] != 0)
                    {
                        decTo = (decimal)drs[0][arrSZFX[i]];
                        for (j = 1; j < drs.Length - 1; j++)
                        {
                            decTo -= (decimal)drs[j][arrSZFX[i]];
                        }
                        drs[drs.Length - 1][arrSZFX[i]] = decTo;
                    }
                }
            }
            else if (dt.TableName.ToUpper().StartsWith("T_JB2_4"))
            {
                dv.RowFilter = "P_JBMC like 'J2_4%'";
                bool bIsWZ = drs[0]["PFL"].ToString() == "1" ? true : false;
                // The fourth tables have twelve mapped positions plus three fixed columns,
                // PBCZL_BX, PBCZL_BJ and PBCZL_LX.
                string[] arrSZFX = new string[12];
                for (i = 0; i < dv.Count; i++)
                {
                    string szTemp = dv[i]["P_GSFH"].ToString().ToUpper().Trim();
                    if (szTemp.StartsWith("X"))
                    {
                        szTemp = szTemp.Substring(1);
                        if (int.Parse(szTemp) <= 12)
                        {
                            arrSZFX[int.Parse(szTemp) - 1] = dv[i]["P_ZDDM"].ToString().ToUpper().Trim();
                        }
                    }
                }
                decimal[] decTemp = new decimal[12];
                int[] iCode = new int[12];
                for (j = 1; j <= iCode.Length; j++)
                {
                    iCode[j - 1] = j;
                }
                for (i = 1; i < drs.Length - 1; i++)
                {
                    decimal decValue01, decValue02, decValue03;
                    for (j = 0; j < decTemp.Length; j++)
                    {
                        decTemp[j] = 0;
                    }
                    for (j = 0; j < decTemp.Length; j++)
                    {
                        iTemp = iCode[j];
                        if (drs[i][arrSZFX[iTemp - 1]] != System.DBNull.Value)
                        {
                            decTemp[j] = (decimal)drs[i][arrSZFX[iTemp - 1]];
                        }
                    }
                    iTemp = 1;
                    // X1 = X2 through X7, and X8 = X9 + X11 + X12; position 10 is not part of X8.
                    decTemp[iTemp - 1] = decTemp[1] + decTemp[2] + decTemp[3] + decTemp[4] + decTemp[5] + decTemp[6];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    iTemp = 8;
                    decTemp[iTemp - 1] = decTemp[8] + decTemp[10] + decTemp[11];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];

                    decValue01 = 0;
                    decValue02 = 0;
                    decValue03 = 0;
                    // PBCZL_BX is recomputed as PBCZL_BJ + PBCZL_LX, with null counted as 0.
                    if (drs[i]["PBCZL_BJ"] != System.DBNull.Value)
                    {
                        decValue02 = (decimal)drs[i]["PBCZL_BJ"];
                    }
                    if (drs[i]["PBCZL_LX"] != System.DBNull.Value)
                    {
                        decValue03 = (decimal)drs[i]["PBCZL_LX"];
                    }
                    decValue01 = decValue02 + decValue03;
                    drs[i]["PBCZL_BX"] = decValue01;
                }
                decimal decTo = 0;
                for (i = 0; i < arrSZFX.Length; i++)
                {
                    if (drs[0][arrSZFX[i]] != System.DBNull.Value && (decimal)drs[0][arrSZFX[i]] != 0)
                    {
                        decTo = (decimal)drs[0][arrSZFX[i]];
                        for (j = 1; j < drs.Length - 1; j++)
                        {
                            decTo -= (decimal)drs[j][arrSZFX[i]];
                        }
                        drs[drs.Length - 1][arrSZFX[i]] = decTo;
                    }

                    // The three fixed columns are balanced inside the position loop, so they are
                    // recomputed on every pass with the same result. As with the positions, the
                    // last row gets the remainder only when the total is nonzero.
                    string szFxFieldTemp = "PBCZL_BX";
                    if (drs[0][szFxFieldTemp] != System.DBNull.Value && (decimal)drs[0][szFxFieldTemp] != 0)
                    {
                        decTo = (decimal)drs[0][szFxFieldTemp];
                        for (j = 1; j < drs.Length - 1; j++)
                        {
                            decTo -= (decimal)drs[j][szFxFieldTemp];
                        }
                        drs[drs.Length - 1][szFxFieldTemp] = decTo;
                    }

                    szFxFieldTemp = "PBCZL_BJ";
                    if (drs[0][szFxFieldTemp] != System.DBNull.Value && (decimal)drs[0][szFxFieldTemp] != 0)
                    {
                        decTo = (decimal)drs[0][szFxFieldTemp];
                        for (j = 1; j < drs.Length - 1; j++)
                        {
                            decTo -= (decimal)drs[j][szFxFieldTemp];
                        }
                        drs[drs.Length - 1][szFxFieldTemp] = decTo;
                    }

                    szFxFieldTemp = "PBCZL_LX";
                    if (drs[0][szFxFieldTemp] != System.DBNull.Value && (decimal)drs[0][szFxFieldTemp] != 0)
                    {
                        decTo = (decimal)drs[0][szFxFieldTemp];
                        for (j = 1; j < drs.Length - 1; j++)
                        {
                            decTo -= (decimal)drs[j][szFxFieldTemp];
                        }
                        drs[drs.Length - 1][szFxFieldTemp] = decTo;
                    }
                }
            }
            // This starts a new if rather than continuing the chain above. The table name prefixes
            // are different, so at most one branch still runs.
            if (dt.TableName.ToUpper().StartsWith("T_JB3_2"))
            {
                dv.RowFilter = "P_JBMC like 'J3_2%'";
                string[] arrSZFX = new string[14];
                for (i = 0; i < dv.Count; i++)
                {
                    string szTemp = dv[i]["P_GSFH"].ToString().ToUpper().Trim();
                    if (szTemp.StartsWith("X"))
                    {
                        szTemp = szTemp.Substring(1);
                        if (int.Parse(szTemp) <= 14)
                        {
                            arrSZFX[int.Parse(szTemp) - 1] = dv[i]["P_ZDDM"].ToString().ToUpper().Trim();
                        }
                    }
                }
                decimal[] decTemp = new decimal[14];
                int[] iCode = new int[14];
                for (j = 1; j <= iCode.Length; j++)
                {
                    iCode[j - 1] = j;
                }
                for (i = 1; i < drs.Length - 1; i++)
                {
                    for (j = 0; j < decTemp.Length; j++)
                    {
                        decTemp[j] = 0;
                    }
                    for (j = 0; j < decTemp.Length; j++)
                    {
                        iTemp = iCode[j];
                        if (drs[i][arrSZFX[iTemp - 1]] != System.DBNull.Value)
                        {
                            decTemp[j] = (decimal)drs[i][arrSZFX[iTemp - 1]];
                        }
                    }
                    iTemp = 2;
                    decTemp[iTemp - 1] = decTemp[2] + decTemp[3];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];

                    iTemp = 1;
                    // X2 = X3 + X4, and X1 = X2 + X5 + X6 + X7 + X8 + X9 + X11 + X12 + X14;
                    // positions 10 and 13 are not included.
                    decTemp[iTemp - 1] = decTemp[1] + decTemp[4] + decTemp[5] + decTemp[6] + decTemp[7] + decTemp[8] + decTemp[10] + decTemp[11] + decTemp[13];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                }
                decimal decTo = 0;
                for (i = 0; i < arrSZFX.Length; i++)
                {
                    if (drs[0][arrSZFX[i]] != System.DBNull.Value && (decimal)drs[0][arrSZFX[i]] != 0)
                    {
                        decTo = (decimal)drs[0][arrSZFX[i]];
                        for (j = 1; j < drs.Length - 1; j++)
                        {
                            decTo -= (decimal)drs[j][arrSZFX[i]];
                        }
                        drs[drs.Length - 1][arrSZFX[i]] = decTo;
                    }
                }
            }
            else if (dt.TableName.ToUpper().StartsWith("T_JB3_3"))
            {
                dv.RowFilter = "P_JBMC like 'J3_3%'";
                bool bIsWZ = drs[0]["PFL"].ToString() == "1" ? true : false;
                string[] arrSZFX = new string[37];
                for (i = 0; i < dv.Count; i++)
                {
                    string szTemp = dv[i]["P_GSFH"].ToString().ToUpper().Trim();
                    if (szTemp.StartsWith("X"))
                    {
                        szTemp = szTemp.Substring(1);
                        if (int.Parse(szTemp) <= 37)
                        {
                            arrSZFX[int.Parse(szTemp) - 1] = dv[i]["P_ZDDM"].ToString().ToUpper().Trim();
                        }
                    }
                }
                decimal[] decTemp = new decimal[37];
                int[] iCode = new int[37];
                for (j = 1; j <= iCode.Length; j++)
                {
                    iCode[j - 1] = j;
                }
                for (i = 1; i < drs.Length - 1; i++)
                {
                    for (j = 0; j < decTemp.Length; j++)
                    {
                        decTemp[j] = 0;
                    }
                    for (j = 0; j < decTemp.Length; j++)
                    {
                        iTemp = iCode[j];
                        if (drs[i][arrSZFX[iTemp - 1]] != System.DBNull.Value)
                        {
                            decTemp[j] = (decimal)drs[i][arrSZFX[iTemp - 1]];
                        }
                    }
                    // Unlike the matching branch of the other group, here X3 = X4 through X8 and
                    // X9 = X10 through X13 are recomputed only when PFL is "1", as are X14, X28
                    // and X34.
                    if (bIsWZ)
                    {
                        iTemp = 3;
                        decTemp[iTemp - 1] = decTemp[3] + decTemp[4] + decTemp[5] + decTemp[6] + decTemp[7];
                        drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    }
                    if (bIsWZ)
                    {
                        iTemp = 9;
                        decTemp[iTemp - 1] = decTemp[9] + decTemp[10] + decTemp[11] + decTemp[12];
                        drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    }
                    iTemp = 14;
                    if (bIsWZ)
                    {
                        decTemp[iTemp - 1] = decTemp[14] + decTemp[15] + decTemp[16] + decTemp[17] + decTemp[18] + decTemp[19] + decTemp[20] + decTemp[21] + decTemp[22] + decTemp[23] + decTemp[24] + decTemp[25];
                        drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    }
                    iTemp = 28;
                    if (bIsWZ)
                    {
                        decTemp[iTemp - 1] = decTemp[28] + decTemp[29] + decTemp[30] + decTemp[31] + decTemp[32];
                        drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    }
                    iTemp = 34;
                    if (bIsWZ)
                    {
                        decTemp[iTemp - 1] = decTemp[34] + decTemp[35];
                        drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    }
                    // X27 = X28 + X34, X2 = X3 + X9 + X14 + X27 and X1 = X2 + X37 are always
                    // recomputed, using whichever subtotals were refreshed above.
                    iTemp = 27;
                    decTemp[iTemp - 1] = decTemp[27] + decTemp[33];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];

                    iTemp = 2;
                    decTemp[iTemp - 1] = decTemp[2] + decTemp[8] + decTemp[13] + decTemp[26];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    iTemp = 1;
                    decTemp[iTemp - 1] = decTemp[1] + decTemp[36];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                }
                decimal decTo = 0;
                for (i = 0; i < arrSZFX.Length; i++)
                {
                    if (drs[0][arrSZFX[i]] != System.DBNull.Value && (decimal)drs[0][arrSZFX[i]] != 0)
                    {
                        decTo = (decimal)drs[0][arrSZFX[i]];
                        for (j = 1; j < drs.Length - 1; j++)
                        {
                            decTo -= (decimal)drs[j][arrSZFX[i]];
                        }
                        drs[drs.Length - 1][arrSZFX[i]] = decTo;
                    }
                }
            }
            else if (dt.TableName.ToUpper().StartsWith("T_JB3_4"))
            {
                dv.RowFilter = "P_JBMC like 'J3_4%'";
                bool bIsWZ = drs[0]["PFL"].ToString() == "1" ? true : false;
                // Same rules as the other fourth table: X1 = X2 through X7, X8 = X9 + X11 + X12,
                // and PBCZL_BX = PBCZL_BJ + PBCZL_LX.
                string[] arrSZFX = new string[12];
                for (i = 0; i < dv.Count; i++)
                {
                    string szTemp = dv[i]["P_GSFH"].ToString().ToUpper().Trim();
                    if (szTemp.StartsWith("X"))
                    {
                        szTemp = szTemp.Substring(1);
                        if (int.Parse(szTemp) <= 12)
                        {
                            arrSZFX[int.Parse(szTemp) - 1] = dv[i]["P_ZDDM"].ToString().ToUpper().Trim();
                        }
                    }
                }
                decimal[] decTemp = new decimal[12];
                int[] iCode = new int[12];
                for (j = 1; j <= iCode.Length; j++)
                {
                    iCode[j - 1] = j;
                }
                for (i = 1; i < drs.Length - 1; i++)
                {
                    decimal decValue01, decValue02, decValue03;
                    for (j = 0; j < decTemp.Length; j++)
                    {
                        decTemp[j] = 0;
                    }
                    for (j = 0; j < decTemp.Length; j++)
                    {
                        iTemp = iCode[j];
                        if (drs[i][arrSZFX[iTemp - 1]] != System.DBNull.Value)
                        {
                            decTemp[j] = (decimal)drs[i][arrSZFX[iTemp - 1]];
                        }
                    }
                    iTemp = 1;
                    decTemp[iTemp - 1] = decTemp[1] + decTemp[2] + decTemp[3] + decTemp[4] + decTemp[5] + decTemp[6];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];
                    iTemp = 8;
                    decTemp[iTemp - 1] = decTemp[8] + decTemp[10] + decTemp[11];
                    drs[i][arrSZFX[iTemp - 1]] = decTemp[iTemp - 1];

                    decValue01 = 0;
                    decValue02 = 0;
                    decValue03 = 0;
                    if (drs[i]["PBCZL_BJ"] != System.DBNull.Value)
                    {
                        decValue02 = (decimal)drs[i]["PBCZL_BJ"];
                    }
                    if (drs[i]["PBCZL_LX"] != System.DBNull.Value)
                    {
                        decValue03 = (decimal)drs[i]["PBCZL_LX"];
                    }
                    decValue01 = decValue02 + decValue03;
                    drs[i]["PBCZL_BX"] = decValue01;
                }
                decimal decTo = 0;
                for (i = 0; i < arrSZFX.Length; i++)
                {
                    if (drs[0][arrSZFX[i]] != System.DBNull.Value && (decimal)drs[0][arrSZFX[i]] != 0)
                    {
                        decTo = (decimal)drs[0][arrSZFX[i]];
                        for (j = 1; j < drs.Length - 1; j++)
                        {
                            decTo -= (decimal)drs[j][arrSZFX[i]];
                        }
                        drs[drs.Length - 1][arrSZFX[i]] = decTo;
                    }

                    string szFxFieldTemp = "PBCZL_BX";
                    if (drs[0][szFxFieldTemp] != System.DBNull.Value && (decimal)drs[0][szFxFieldTemp] != 0)
                    {
                        decTo = (decimal)drs[0][szFxFieldTemp];
                        for (j = 1; j < drs.Length - 1; j++)
                        {
                            decTo -= (decimal)drs[j][szFxFieldTemp];
                        }
                        drs[drs.Length - 1][szFxFieldTemp] = decTo;
                    }

                    szFxFieldTemp = "PBCZL_BJ";
                    if (drs[0][szFxFieldTemp] != System.DBNull.Value && (decimal)drs[0][szFxFieldTemp] != 0)
                    {
                        decTo = (decimal)drs[0][szFxFieldTemp];
                        for (j = 1; j < drs.Length - 1; j++)
                        {
                            decTo -= (decimal)drs[j][szFxFieldTemp];
                        }
                        drs[drs.Length - 1][szFxFieldTemp] = decTo;
                    }

                    szFxFieldTemp = "PBCZL_LX";
                    if (drs[0][szFxFieldTemp] != System.DBNull.Value && (decimal)drs[0][szFxFieldTemp] != 0)
                    {
                        decTo = (decimal)drs[0][szFxFieldTemp];
                        for (j = 1; j < drs.Length - 1; j++)
                        {
                            decTo -= (decimal)drs[j][szFxFieldTemp];
                        }
                        drs[drs.Length - 1][szFxFieldTemp] = decTo;
                    }
                }
            }
            // True only means the rules ran. No difference between the total and the parts is
            // checked, so negative remainders in the last row are possible and are not reported.
            return true;
        }

        /// <summary>
        /// 校验数据表的校验规则和基本数据名称
        /// </summary>
        private static DataTable _dt = null;
        #endregion
    }
}
