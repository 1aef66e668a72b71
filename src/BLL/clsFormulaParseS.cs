/*
 * Splits a string formula into a format string and the FNG formulas that fill its slots. The first
 * four characters and the final one are dropped. The text before the first "||" becomes
 * p_sFormatString, with its case kept. Each "||"-separated piece after it is uppercased and goes
 * through ParseFormula into p_FormulaInfoList, in order.
 */
using System;
using System.Collections;

namespace BLL
{
	/// <summary>
	/// clsFormulaParse 的摘要说明。
	/// </summary>
	public class clsFormulaParseS : clsFormulaParseBase
	{
        public clsFormulaParseS()
		{
		}

        /// <summary>
        /// 解析条目公式
        /// </summary>
        public StringFormulaInfo Parse(string sYear, string sFormula, out string sErro)
        {
            sErro = "";
            StringFormulaInfo RetFormulaInfo = new StringFormulaInfo();

            //去掉字符串首部的四个字符和结尾的}
            string workString = sFormula.Trim().Substring(4);

            //去掉最后的右}线
            workString = workString.Substring(0, workString.Length - 1);

            //取出公式格式
            int i = workString.IndexOf("||");
            // The body must contain "||"; otherwise i is -1 and Substring throws out of Parse.
            RetFormulaInfo.p_sFormatString= workString.Substring(0, i);

            //取出公式的提取值
            workString = workString.Substring(i + 2).ToUpper();
            ArrayList workAL = new ArrayList();
            string m_tmp = "";
            do
            {
                m_tmp = "";
                i = workString.IndexOf("||");
                if (i < 0)
                {
                    m_tmp = workString.Trim();
                }
                else
                {
                    m_tmp = workString.Substring(0, i);
                }
                // Blank pieces, such as the one after a trailing "||", are skipped, so entry k is
                // the k-th non-blank piece.
                if (m_tmp.Trim() != "")
                    workAL.Add(m_tmp);
                if (i >= 0)
                    workString = workString.Substring(i + 2);

            }
            while (i >= 0);

            if (workAL.Count > 0)
            {
                RetFormulaInfo.p_FormulaInfoList = new FormulaInfo[workAL.Count];
                string tmpErro;
                for (i = 0; i < workAL.Count; i++)
                {
                    tmpErro = "";
                    FormulaData[] arrFormulaDatas;
                    RetFormulaInfo.p_FormulaInfoList[i].p_sFormalPrototype = ParseFormula(sYear, workAL[i].ToString(), out arrFormulaDatas, out tmpErro);
                    if (tmpErro.Trim() != "")
                        sErro += tmpErro;

                    if (arrFormulaDatas.Length > 0)
                        RetFormulaInfo.p_FormulaInfoList[i].p_FormulaDatas = arrFormulaDatas;
                }
            }

            return RetFormulaInfo;
        }
	}
}
