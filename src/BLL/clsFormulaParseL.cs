/*
 * Parses a term formula in two passes over uppercased text. The first pass cuts out each FNL{...}
 * block, replaces it with a {i} slot, and runs its inner text through ParseFormula into
 * p_RpliceFormulaInfoList. The second pass does the same for the FNG{...} blocks left in the
 * rewritten text, and stores the final text and their results in pStringFormulaInfo. Slot numbers
 * continue across both passes, so the FNL blocks get {0} to {n-1} and the FNG blocks start at {n}.
 */
using System;
using System.Collections;
using DataAcc;

namespace BLL
{
	/// <summary>
	/// clsFormulaParseL 的摘要说明。
	/// </summary>
	public class clsFormulaParseL : clsFormulaParseBase
	{
		public clsFormulaParseL()
		{
		}

        /// <summary>
        /// 解析条目公式
        /// </summary>
        public TermFormulaInfo Parse(string sYear, string sFormula, out string sErro)
        {
            sErro = "";
            TermFormulaInfo RetFormulaInfo = new TermFormulaInfo();

            string workString = sFormula.Trim().ToUpper();

            //过滤出字符串中所有包括的公式
            int start, end;
            int i = 0;//start
            string sBefore = "", sAfter = "", sAfterTrim;
            sAfterTrim = sAfter;
            System.Collections.ArrayList workAL = new System.Collections.ArrayList();

            FormulaData[] arrWFormulaDatas;
            while (true)
            {
                //20070823大于0的判断改为大于等于0
                start = workString.IndexOf("FNL{");
                if (start < 0)
                    break;

                //一个公式的起始位置
                sBefore = workString.Substring(0, start);

                //两各种情况
                //1、直接公式style=fnl{公式}
                //2、引用格式style=fnl{fng{公式};fng{公式}}
                //两种格式均可

                string sTrim = "";
                int tmpIndex = start;
                end = -1;
                // The end of an FNL block is a "}" followed, after optional whitespace, by another
                // "}", as in FNL{FNG{...}}. For "FNL{FNG{A;B;}}+1", the first "}" is at 12 and the
                // rest "}+1" starts with "}", so end is 13. The search stops when the text after a
                // "}" is blank.
                do
                {
                    tmpIndex = workString.IndexOf("}", tmpIndex);
                    if (tmpIndex < 0)
                        break;
                    sTrim = workString.Substring(tmpIndex + 1);
                    if (sTrim.Trim().IndexOf("}") == 0)
                    {
                        end = workString.LastIndexOf(sTrim);
                        break;
                    }

                    tmpIndex = tmpIndex + 1;

                } while (sTrim.Trim() != "");
                
                //20070828end = -1说明没有公式中的结束标志，宜检查
                if (end == -1)
                { 
                    // When no such pair exists, the exception leaves Parse, so callers must catch
                    // it.
                    sErro += "公式格式不正确";
                    throw new Exception("公式格式不正确");
                }

                sAfter = workString.Substring(start, (end - start + 1));
                // This drops "FNL{" and the outer "}", so the example stores "FNG{A;B;}" and the
                // text becomes "{0}+1".
                sAfter = sAfter.Substring(4).Trim();
                sAfter = sAfter.Substring(0, sAfter.Length - 1);

                workAL.Add(sAfter);

                sAfterTrim = workString.Substring(end + 1);

                //为下次循环准备
                workString = sBefore + "{" + i + "}" + sAfterTrim;

                //为下次循环准备
                i += 1;
            }
            //获取公式中取值需要的值
            //编译W公式
            if (workAL.Count > 0)
            {
                RetFormulaInfo.p_RpliceFormulaInfoList = new FormulaInfo[workAL.Count];
                for (i = 0; i < workAL.Count; i++)
                {
                    string tmpErroFromexLeft = "";
                    // ParseFormula returns a mask only when the inner text holds two or more FNG
                    // blocks, and it returns an empty array when the text holds none, so
                    // p_FormulaDatas then stays null.
                    RetFormulaInfo.p_RpliceFormulaInfoList[i].p_sFormalPrototype = ParseFormula(sYear, workAL[i].ToString(), out arrWFormulaDatas, out tmpErroFromexLeft);

                    if (tmpErroFromexLeft.Trim() != "")
                        sErro += tmpErroFromexLeft;

                    if (arrWFormulaDatas.Length > 0)
                        RetFormulaInfo.p_RpliceFormulaInfoList[i].p_FormulaDatas = arrWFormulaDatas;

                }
            }


            #region Style=fng
            ArrayList workAL2 = new ArrayList();
            
            // i still equals the FNL count here. So "FNL{FNG{A;B;}}+FNG{C;D;}" ends as "{0}+{1}",
            // and slot {1} maps to p_FormulaInfoList[0].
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
                if (end < 0)
                    break;

                //取出公式的开始位置
                sAfter = workString.Substring(start, (end - start + 1));
                // Each block is stored whole, prefix and braces included, because ParseFormula
                // looks for FNG{ itself.
                workAL2.Add(sAfter);

                sAfterTrim = workString.Substring(end + 1);

                //为下次循环准备
                workString = sBefore + "{" + i + "}" + sAfterTrim;

                //为下次循环准备
                i += 1;
            }


            //自己处理fng
            if (workAL2.Count > 0)
            {
                //处理拼凑对象
                RetFormulaInfo.pStringFormulaInfo = new StringFormulaInfo { p_sFormatString = workString, p_FormulaInfoList = new FormulaInfo[workAL2.Count] };

                for (int k = 0; k < workAL2.Count; k++)
                {
                    string tmpErroFromexRight = "";

                    // pStringFormulaInfo returns a struct copy, but p_FormulaInfoList is the same
                    // array, so these element writes reach RetFormulaInfo.
                    RetFormulaInfo.pStringFormulaInfo.p_FormulaInfoList[k].p_sFormalPrototype = ParseFormula(sYear, workAL2[k].ToString(), out arrWFormulaDatas, out tmpErroFromexRight);
                    RetFormulaInfo.pStringFormulaInfo.p_FormulaInfoList[k].p_FormulaDatas = arrWFormulaDatas;
                    if (tmpErroFromexRight.Trim() != "")
                        sErro += tmpErroFromexRight;

                }
            }
            #endregion

            return RetFormulaInfo;
        }
    }
}
