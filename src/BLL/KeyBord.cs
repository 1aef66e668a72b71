/*
 * Turns a plate-number query typed by the user into an SQL LIKE pattern, where < stands for % (any
 * run of characters) and > stands for _ (exactly one character). getHPHM also adds % at each end
 * that is not already a wildcard, which makes it a contains search. getAdaptHPHM only swaps the
 * two symbols and keeps every other character.
 */
using System;
namespace BLL
{
    /// <summary>
    /// 功能描述：获取键入的汉字组合以及英文低劣相应的车牌、车牌颜色汉字组合
    /// </summary>
    public class KeyBord
    {
        /// <summary>
        /// 查询车牌号码时常用的函数
        /// </summary>
        /// <param name="HPHM">车牌号码</param>
        /// <returns>查询汉字组合</returns>
        public string getHPHM(string HPHM)
        {
            char[] trans = HPHM.ToCharArray();
            string searchStringTable = "";
            // A single character gives "%" for <, "_" for >, and otherwise the character between
            // two % signs, such as "%A%".
            if (trans.Length == 1)
            {
                if (trans[0].Equals('<'))
                {
                    searchStringTable += '%';
                }
                else if (trans[0].Equals('>'))
                {
                    searchStringTable += '_';
                }
                else
                {
                    searchStringTable = searchStringTable + "%" + trans[0].ToString() + "%";
                }
            }
            else
            {
                // An empty input skips this loop and returns an empty string. Example: "A<12"
                // becomes "%A" after the first character, then "%A%", "%A%1", and finally
                // "%A%12%"; ">B" becomes "_B%".
                for (int i = 0; i < trans.Length; i++)
                {
                    if (i == 0)
                    {
                        if (trans[i].Equals('<'))
                        {
                            searchStringTable += '%';
                        }
                        else if (trans[i].Equals('>'))
                        {
                            searchStringTable += '_';
                        }
                        else
                        {
                            // trans[0] is the same character as trans[i] here, because i is 0.
                            searchStringTable = searchStringTable + '%' + trans[0].ToString();
                        }
                    }
                    else if (i == trans.Length - 1)
                    {
                        if (trans[i].Equals('<'))
                        {
                            searchStringTable += '%';
                        }
                        else if (trans[i].Equals('>'))
                        {
                            searchStringTable += '_';
                        }
                        else
                        {
                            searchStringTable = searchStringTable + trans[i].ToString() + '%';
                        }
                    }
                    else
                    {
                        if (trans[i].Equals('<'))
                        {
                            searchStringTable += '%';
                        }
                        else if (trans[i].Equals('>'))
                        {
                            searchStringTable += '_';
                        }
                        else
                        {
                            searchStringTable = searchStringTable + trans[i].ToString();
                        }
                    }
                }
            }
            return searchStringTable;
        }

        /// <summary>
        /// 查询车牌号码时常用的函数,该分析仅适用于模糊查询，不适用于精确查询
        /// </summary>
        /// <param name="hphm">车牌号码</param>
        /// <returns>查询汉字组合</returns>
        public string getAdaptHPHM(string hphm)
        {
            // No % is added at either end, so "A>1" gives "A_1", which under LIKE matches only
            // three-character values starting with A and ending with 1.
            char[] trans = hphm.ToCharArray();
            string searchStringTable = "";
            foreach (char c in trans)
            {
                if (c == '<')
                {
                    searchStringTable += '%';
                }
                else if (c == '>')
                {
                    searchStringTable += '_';
                }
                else
                {
                    searchStringTable += c;
                }
            }

            return searchStringTable;
        }
    }
}
