/*
 * Rewrites a front-end check formula into a form the lexer can split, optionally with fetched
 * values filled in. FindGongShiString unwraps the outer call, either F(...) or a two-part
 * X(A(..)|B(..)). Each distinct F<n>(...) call inside is replaced by VAR0, VAR1 and so on, in
 * order of first appearance, and GetNewGongShi pads the operators with spaces.
 * GetReplacedFormatParams then swaps each VARi for DataReader.GetValue("VARi"), so the VARi
 * numbering must match the reader's parameters.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;

namespace GongShiYunSuan
{
public class ExpressionSwitchJF:IExpressionSwitch
{
    private IYunSuanDataRead datareader=null;


    public static string[] OperatorOldArray = new string[] { "+", "-", "*", "/", ">", "<", ">=", "<=", "==", "!=","∈","≮","AND","OR" };
    /// <summary>
    /// These entries are matched by index with OperatorOldArray and applied in that order, so both
    /// arrays must stay the same length.
    /// </summary>
    public static string[] OperatorNewArray = new string[] { " + ", " - ", " * ", " / ", ">", "<", " >= ", " <= ", " == ", " != ", " ∈ "," ≮ "," AND "," OR " };

    public IYunSuanDataRead DataReader
    {
        get
        {
            return datareader;
        }
        set
        {
            datareader = value;
        }
    }

    public string GetSwitchedExpressionWithRealValue(string expression)
    {
        //首先保证格式化公式里已经是真实值，而不存在参数占位符
        string innerGongShi = GetGongShiWithFormatParams(expression);
        string result = GetReplacedFormatParams(innerGongShi);

        return result;
    }

    public string GetSwitchedExpressionWithParams(string expression)
    {
        string innerGongShi = GetGongShiWithFormatParams(expression);
        return innerGongShi;
    }

    /// <summary>
    /// 获在格式化后的公式
    /// </summary>
    /// <param name="expression">替换前的公式</param>
    /// <returns>替换后的公式，取得的值用格式化的参数代替</returns>
    private string GetGongShiWithFormatParams(string expression)
    {
        string[] containString = FindGongShiString(expression);
        
        string result=string.Empty;

        if (containString.Length > 1)
        {
            // Two parts are rejoined with "|", so "X(A(p)|B(q))" becomes "p|q".
            result = containString[0] + "|" + containString[1];
        }
        else
        {
            result = containString[0];
        }

        //线获得F函数中的值
        ArrayList fList=new ArrayList();
        ArrayList resultList=new ArrayList();

        fList = GetFnArrayByJiaoYanclsJiaoYanGongShi(result);
        //线去掉重复的F函数
        foreach (object valueResult in fList)
        {
            if (!resultList.Contains(valueResult))
                resultList.Add(valueResult);
        }

        for (int i = 0; i < resultList.Count; i++)
        {
            // This is a plain Replace. With the distinct calls "F1(A)" and "F2(B)",
            // "F1(A)+F2(B)>F1(A)" becomes " VAR0 + VAR1 > VAR0 ".
            result = result.Replace(resultList[i].ToString(), " VAR" + i + " ");
        }


        return GetNewGongShi(result);
    }

    private string GetNewGongShi(string oldGongshi)
    {
        //重新格式化公式
        for (int i = 0; i < OperatorOldArray.Length; i++)
        {
            oldGongshi = oldGongshi.Replace(OperatorOldArray[i], OperatorNewArray[i]);
        }

        // Every ">=" and "<=" is parked as "##" or "^^" so that the padding of ">" and "<" below
        // cannot split it, and then restored. "A>=B" ends as "A   >=   B". The extra spaces are
        // harmless because the lexer skips whitespace, and it needs them around operators, since
        // its catch-all word pattern would otherwise take "A+B" as one token.
        oldGongshi = oldGongshi.Replace(">=", " ## ");
        oldGongshi = oldGongshi.Replace("<=", " ^^ ");
        oldGongshi = oldGongshi.Replace(">", " > ");
        oldGongshi = oldGongshi.Replace("<", " < ");
        oldGongshi = oldGongshi.Replace("##", " >= ");
        oldGongshi = oldGongshi.Replace("^^", " <= ");



        return oldGongshi;
    }

    /// <summary>
    /// 获得公式中需要从后台取值的公式，如用F来取值的tomeshi，是从后台得到的如F号取值if(F1(tomeshi)>0,"",#)|1是从多条目或多施工中取得值
    /// </summary>
    /// <param name="f">前台返回的表达式</param>
    /// <returns></returns>
    public ArrayList GetFnArrayByJiaoYanclsJiaoYanGongShi(string f)
    {

              
        string strJYGS = f;
        ArrayList arrList = FindGS(strJYGS);
        ArrayList arrNoRepeat = new ArrayList();
        string strGS = null;
        foreach (Object objGS in arrList)
        {
            strGS = objGS.ToString();
            //线处理比如是F1，或是F100,11(comeshi,rengongqtywork)，这样的格式，ver(a10|100)
            if (strGS.Substring(0,1).ToLower().Equals("f"))
                arrNoRepeat.Add(strGS);
        }
        //线这种取函数的思想和FNG,FNL如出一辙，如datafunction.F(strGS)这样的格式
        return arrNoRepeat;
    }

    /// <summary>
    /// 取出()中的字符
    /// </summary>
    /// <param name="str">()中和（）前面带有匹配的字母</param>
    /// <returns>返回（）中的字符</returns>
    public string GetContainString(string str)
    {
        //线过滤上面带有字母的函数，如F1(tomeshi)
        int start = str.IndexOf('(');
        // This takes the text between the first "(" and the last character, which must be ")", so
        // "F1(A+B)" gives "A+B".
        return str.Substring(start+1, str.Length - start - 2);
    }

    /// <summary>
    /// 取出匹配引用表格中的函数，如F1(),F10()
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public ArrayList FindGS(string str)
    {
        //匹配F1(...)，F10(...)
        Regex reg = new Regex(@"F\d+\s*[(][^)]+[)]");
        // The pattern is case-sensitive: an upper-case F, digits, optional whitespace, then a
        // parenthesised argument with no ")" inside.
        ArrayList arrList = new ArrayList();

        foreach (Match m in reg.Matches(str))
        {
            arrList.Add(m.Value);
        }
        return arrList;
    }

    /// <summary>
    /// 得到优化显示的F函数数据
    /// </summary>
    /// <param name="gongshi"></param>
    /// <returns></returns>
    public string[] FindGongShiString(string gongshi)
    {
        string[] m_containString;
        //线优化的F函数取数方式
        if (gongshi.Trim().ToLower().StartsWith("f"))
        {
            m_containString = new string[1];
            m_containString[0] = GetContainString(gongshi.Trim());
        }
        else
        {
            string fngResult = GetContainString(gongshi.Trim());

            char[] charSplit = { '|' };
            // The non-F form needs at least one "|" inside the outer parentheses; with none, index
            // 1 is out of range and an exception is thrown.
            m_containString = fngResult.Split(charSplit);

            m_containString[0] = GetContainString(m_containString[0]);
            m_containString[1] = GetContainString(m_containString[1]);
        }

        return m_containString;
    }
    
    /// <summary>
    /// 用数据读取器中的值替换公式中的参数占位符
    /// </summary>
    /// <param name="gongshiWithFormatParms"></param>
    /// <returns></returns>
    private string GetReplacedFormatParams(string gongshiWithFormatParms)
    {
        if(DataReader!=null)
            //线逆序替换可以正确的显示相关公式
            for (int i = DataReader.ParamsList.Length-1; i >= 0; i--)
            {
                // Descending order keeps VAR1 from being replaced inside VAR10, because with
                // eleven parameters VAR10 is replaced first. When DataReader is null, the VARi
                // names stay in the text.
                gongshiWithFormatParms = gongshiWithFormatParms.Replace("VAR" + i, DataReader.GetValue("VAR" + i).ToString());
            }

        return gongshiWithFormatParms;
    }
}
}
