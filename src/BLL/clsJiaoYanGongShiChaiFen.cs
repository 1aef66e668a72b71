/*
 * Static helpers that take check-formula text apart. They find F<n>(...) references with a regular
 * expression, turn the comma-separated content of one reference into a FieldUnit, strip the outer
 * parentheses or braces of a piece of text, and split a formula at its operators. The stripping
 * helpers cut from just after the first opening bracket up to the last character, so they assume
 * the text ends with the closing bracket.
 */
using System.Collections;
using System;
using System.Text.RegularExpressions;

namespace BLL
{
    public class clsJiaoYanGongShiChaiFen
    {
        /// <summary>
        /// 得到公式中f(**)字符串的集合
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        public static ArrayList GetFnArrayByJiaoYanclsJiaoYanGongShi(string f)
        {
            string jyGS = f;
            // FindGS matches only an upper-case F followed by digits, so every match passes the f
            // test below.
            ArrayList list = FindGS(jyGS);//得到所有F(XX)的值
            ArrayList list1= new ArrayList();
            foreach (object o in list)
            {
                string t = o.ToString();
                if (t.Substring(0, 1).ToLower().Equals("f"))
                {
                    list1.Add(t);
                }
            }
            return list1;
        }
        /// <summary>
        /// 获取f1(**)的**内容
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static FieldUnit GetFnContainString(string str)
        {
            // For F1(T_A1,XM,3) the content is T_A1,XM,3, giving table T_A1, field XM and row 3;
            // fewer than three comma parts or a non-numeric third part throws.
            string fnstr = GetContainString(str);
            string[] strarray = fnstr.Split(new char[] { ',' });
            // Split always returns at least one element, so this branch is always taken and null
            // is never returned.
            if (strarray != null && strarray.Length > 0)
            {
                FieldUnit unit = new FieldUnit(strarray[0], strarray[1], int.Parse(strarray[2]));
                int len = strarray[0].Length;
                // The table index comes from the last character of a name longer than five
                // characters: T_JB_2 gives 2 - 1 = 1; shorter names give 0, and a non-digit last
                // character throws FormatException.
                if (len > 5)
                {
                    unit.TableIndex = int.Parse(strarray[0].Substring(len - 1, 1)) - 1;
                }
                else
                {
                    unit.TableIndex = 0;
                }
                return unit;
            }
            return null;
        }
        /// <summary>
        /// 得到由{}包含的字符串数组
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] GetFieldArray(string str)
        {
            // Without a '{', p is -1 and the whole string minus its last character is split.
            int p = str.IndexOf('{');
            str = str.Substring(p + 1, str.Length - p - 2);
            return str.Split(new char[]{';'});
        }
        /// <summary>
        /// 得到包含的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetContainString(string str)
        {
            int p = str.IndexOf('(');
            return str.Substring(p + 1, str.Length - p - 2);
        }
        #region 拆分公式
        /// <summary>
        /// 将公式中的所有<= >= == < > != +- */ ∈  用~分割
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] FullGongShiSplit(string str)
        {
            // The two-character operators are replaced before < and > so that <= goes whole
            // instead of leaving ~=; F1(a)<=F2(b) splits into F1(a) and F2(b).
            string[] charArray = new string[] { "<=", ">=", "==", "<", ">", "!=", "+", "-", "*", "/", "∈", "≮" };
            foreach (string s in charArray)
            {
                str = str.Replace(s, "~");
            }
            return str.Split(new char[] { '~' });

        }
        /// <summary>
        /// 取得公式中f(**)各XX的值
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static ArrayList FindGS(string str)
        {
            // Matches F, one or more digits, optional spaces, then a parenthesised group
            // containing no ')'; matching is case-sensitive and stops at the first closing
            // parenthesis.
            Regex r = new Regex(@"F\d+\s*[(][^)]+[)]");
            ArrayList list = new ArrayList();
            foreach (Match m in r.Matches(str))
            {
                list.Add(m.Value);
            }
            return list;
        }

        /// <summary>
        /// 根据校验公式查找被校验的项目和校验的选项
        /// </summary>
        /// <param name="gongshi">校验公式</param>
        /// <returns>是一个字符串数组，数组0为被校验的项目，数组1为检验的选项，数组2为参与检验的字段(数组大于0的情况下)</returns>
        public static string[] FindGongShiString(string gongshi)
        {
            // A formula starting with f yields a one-element array of its parenthesised content.
            // Otherwise the outer content is split on '|' and the first two parts are unwrapped,
            // e.g. X(A(p)|B(q)|c) gives p, q and c; fewer than two parts throws
            // IndexOutOfRangeException.
            if (gongshi.Trim().ToLower().StartsWith("f"))
            {
                return new string[] { GetContainString(gongshi.Trim()) };
            }
            else
            {
                string[] r = GetContainString(gongshi.Trim()).Split(new char[] { '|' });
                r[0] = GetContainString(r[0]);
                r[1] = GetContainString(r[1]);
                return r;
            }
        }
        #endregion


    }
}
