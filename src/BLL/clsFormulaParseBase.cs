/*
 * Turns FNG{...} data formulas into aggregate SQL pieces. ParseFormula uppercases the text, cuts
 * out each FNG{...} block up to its first "}", replaces it with a numbered {i} slot, and hands
 * every block to ParseGetDataFormula. That method splits the block on ';' into a table, a field
 * expression and WHERE conditions, and it also appends the rows of m_sCommonWhereList. CombinWhere
 * builds each condition, choosing LIKE, IN or = from the characters of the value. Errors inside a
 * block are caught and collected into the sErro text, one message per block.
 */
using System;
namespace BLL
{
    /// <summary>
    /// 公式处理类
    /// </summary>
    public class clsFormulaParseBase
    {
        /// <summary>
        /// 公共过滤条件列表，如所属工程，所属单位快的过滤条件
        /// 二维数组，第二维只能有三个值   0：过滤搜索式的or and连接符 1：参与比较的表达式 2：待比较的值
        /// </summary>
        public string[][] m_sCommonWhereList;

        public clsFormulaParseBase()
        {
        }
        /// <summary>
        /// For example, "FNG{P1;FLDA;}+FNG{P2;FLDB;}" becomes "{0}+{1}" with two FormulaData. A
        /// single block yields an empty mask, and text without FNG{ yields an empty array.
        /// </summary>
        protected string ParseFormula(string sYear, string sFormula, out FormulaData[] FormulaDatas, out string sErro)
        {
            sErro = "";
            string sStringMask = "";
            string workString = sFormula.Trim().ToUpper();

            //过滤出字符串中所有包括的公式
            int start, end;
            int i = 0;//start
            string sBefore = "", sAfter = "", sAfterTrim;
            sAfterTrim = sAfter;
            System.Collections.ArrayList workAL = new System.Collections.ArrayList();
            
            while (true)
            {
                //20070823大于0的判断改为大于等于0
                start = workString.IndexOf("FNG{");
                if (start < 0)
                    break;

                //一个公式的起始位置
                sBefore = workString.Substring(0, start);

                //一个公式和{}的结束位置
                end = workString.IndexOf("}", start);
                // When there is no closing "}", the loop stops, and the rest of the text, this
                // FNG{ included, stays unparsed in the mask.
                if (end < 0)
                    break;
                sAfter = workString.Substring(start, (end - start + 1));
                workAL.Add(sAfter);
                sAfterTrim = workString.Substring(end + 1);

                //为下次循环准备
                workString = sBefore + "{" + i + "}" + sAfterTrim;

                //为下次循环准备
                i += 1;
            }

            //获取公式中取值需要的值
            FormulaData[] RetArrayData = new FormulaData[0];
            if (workAL.Count > 0)
            {
                if (workAL.Count > 1)
                    sStringMask = workString;

                RetArrayData = new FormulaData[workAL.Count];
                for (i = 0; i < workAL.Count; i++)
                {
                    string tmpErro = "";
                    // The errors of each block are appended with two trailing spaces. The
                    // FormulaData is still stored and holds whatever was set before the failure.
                    RetArrayData[i] = ParseGetDataFormula(sYear, workAL[i].ToString(), ';', out tmpErro);
                    if (tmpErro.Trim() != "")
                        sErro += tmpErro.Trim() + "  ";
                }
            }

            FormulaDatas = RetArrayData;
            return sStringMask;
        }

        private FormulaData ParseGetDataFormula(string sYear, string sFormula, char sep, out string sErro)
        {
            FormulaData RetFomulaData = new FormulaData();
            sErro = "";

            try
            {
                string workString = sFormula;

                // This rejects text shorter than six characters, text that does not start with
                // FNG{, and text whose first "}" comes before index 5, which means an empty body.
                if (workString.Length < 6 || workString.IndexOf("FNG{") != 0 || workString.IndexOf("}") < 5)
                    throw new ApplicationException("公式格式不正确");

                //去掉字符串首部的"FNG{"和结尾的}
                workString = workString.Substring(4);
                workString = workString.Substring(0, workString.Length - 1);

                int end = 0;

                #region 处理公式表名

                // If the body has no ';', IndexOf returns -1 and Substring throws; the catch below
                // reports that through sErro.
                end = workString.IndexOf(sep);
                string sTableName = workString.Substring(0, end);

                string[] arrTableNames = sTableName.Split(':');
                RetFomulaData.p_sTableName = arrTableNames[0];

                // The year is appended as a suffix, and ":-1" after the name switches to the
                // previous year. With sYear "12", "P1" gives "P1_12" and "P1:-1" gives "P1_11"; in
                // that case sYear must parse as an integer.
                RetFomulaData.p_sTableName = RetFomulaData.p_sTableName + "_" + sYear;
                if (arrTableNames.Length > 1 && arrTableNames[1].Trim() == "-1")
                {
                    int sTmpTemp = Convert.ToInt32(sYear) - 1;
                    RetFomulaData.p_sTableName = arrTableNames[0] + "_" + sTmpTemp.ToString();
                }
                //去掉已经处理完的部分
                workString = workString.Substring(end + 1);


                #endregion

                #region 处理公式变量
                end = workString.IndexOf(sep);
                RetFomulaData.p_sFeild = workString.Substring(0, end);
                // Every occurrence of the raw table segment in the field text is rewritten to the
                // suffixed name, and the whole is wrapped in SUM, so "P1.A-P1.B" becomes "
                // SUM(P1_12.A-P1_12.B) ". The raw segment includes any ":-1", so only text that
                // repeats it literally is replaced.
                RetFomulaData.p_sFeild = " SUM(" + RetFomulaData.p_sFeild.Replace(sTableName, RetFomulaData.p_sTableName) + ") ";
                //去掉已经处理完的部分
                workString = workString.Substring(end + 1);
                #endregion

                #region 处理公式Where条件
                RetFomulaData.p_sWhere = "";
                string[] arrWheres = workString.Split(sep);
                string sWhere = "";
                for (int i = 0; i < arrWheres.Length; i++)
                {
                    if (arrWheres[i].ToString() == "")
                        continue;

                    // Each non-empty condition must be "connector:field:value", such as
                    // "AND:AA_04:5". CombinWhere ignores the connector of the first condition.
                    string[] strAryWhereOpr = arrWheres[i].Split(':');
                    if (strAryWhereOpr.Length != 3)
                        throw new ApplicationException("公式中Where条件的格式不正确，必须用两个冒号分开。");

                    if (strAryWhereOpr[1].Trim() == "" || strAryWhereOpr[2].Trim() == "")
                        throw new ApplicationException("公式中Where条件的格式不正确，筛选条件的名称和值都不能为空。");

                    sWhere = CombinWhere(sWhere, strAryWhereOpr[0], strAryWhereOpr[1], strAryWhereOpr[2]);
                }

                //处理公共过滤条件
                if (m_sCommonWhereList != null && m_sCommonWhereList.Length > 0)
                {
                    // Each row of m_sCommonWhereList is [connector, expression, value]. The
                    // connector is dropped when the row becomes the first condition.
                    for (int i = 0; i < m_sCommonWhereList.Length; i++)
                    {
                        for (int j = 0; j < m_sCommonWhereList[i].Length; j++)
                        {
                            if (sWhere.Trim() == "")
                                sWhere = CombinWhere(sWhere, "", m_sCommonWhereList[i][1], m_sCommonWhereList[i][2]);
                            else
                                sWhere = CombinWhere(sWhere, m_sCommonWhereList[i][0], m_sCommonWhereList[i][1], m_sCommonWhereList[i][2]);
                        }
                    }
                }


                RetFomulaData.p_sWhere = sWhere;
                #endregion
            }
            catch (Exception ee)
            {
                // Any exception, including a Substring or Convert failure on malformed text, ends
                // parsing here, and the partly filled FormulaData is still returned.
                sErro = ee.Message;
            }

            return RetFomulaData;
        }

        /// <summary>
        /// 组合成一个where条件
        /// </summary>
        private string CombinWhere(string sWhere, string sOpr, string sFieldInfo, string sValue)
        {
            string sNewWhere = sWhere;
            // The first condition opens with " WHERE " and ignores sOpr. Each later condition is
            // joined with sOpr between single spaces.
            if (sWhere.Trim() == "")
            {
                sNewWhere = " WHERE ";
            }
            else
            {
                sNewWhere = sNewWhere + " " + sOpr + " ";
            }

            sNewWhere = sNewWhere + sFieldInfo + " ";

            // A value with %, _ or [ uses LIKE, a comma after the first character switches to an
            // unquoted IN list, and anything else becomes a quoted equality. For example, "5"
            // gives " WHERE AA_04  = '5' " and "1,2" gives "AA_04  in (1,2) ". Values arrive here
            // already uppercased by ParseFormula.
            if (sValue.IndexOf('%') > -1)
            {
                sNewWhere += " LIKE '";
            }
            else if (sValue.IndexOf('_') > -1)
            {
                sNewWhere += " LIKE '";
            }
            else if (sValue.IndexOf('[') > -1)
            {
                sNewWhere += " LIKE '";
            }
            else if (sValue.IndexOf(',') > 0)
            {
                sNewWhere += " in (";
            }
            else
            {
                sNewWhere += " = '";
            }

            sNewWhere += sValue;

            if (sValue.IndexOf(',') > 0)
            {
                sNewWhere += ") ";
            }
            else
            {
                sNewWhere += "' ";
            }

            return sNewWhere;
        }
    }
}
