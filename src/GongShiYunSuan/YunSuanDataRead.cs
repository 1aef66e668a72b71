/*
 * Reader that resolves formula words of the form VAR<n> to cell values. The number n indexes
 * ParamsList, whose entry must be a FieldUnit naming a table index, a field and a 1-based row; the
 * table index then selects a DataRow[] from RowCollection. Words without VAR are returned as their
 * own text, and both collections must be assigned before a VAR word is read. Out-of-range indexes
 * yield the integer 0, while an empty cell yields the string 0.
 */
using System;
using System.Collections;
using System.Data;
using BLL;

namespace GongShiYunSuan
{
    public class YunSuanDataRead:GongShiYunSuan.IYunSuanDataRead
    {
        public ArrayList rowCollection = null;
        public object[] paramsList = null;
        #region IYunSuanDataRead 成员

        public ArrayList RowCollection
        {
            get
            {
                return this.rowCollection;
            }
            set
            {
                this.rowCollection = value;
            }
        }

        public object[] ParamsList
        {
            get
            {
                return this.paramsList;
            }
            set
            {
                this.paramsList = value;
            }
        }
        /// <summary>
        /// 数据读取方式 VAR[x].[xx]
        /// </summary>
        /// <param name="valueString"></param>
        /// <returns></returns>
        public object GetValue(string valueString)
        {
            #region 非关键词
            //如果不是此方式则非公式中处理的关键词启示为非表的一些单词
            //返回上次该方法 int,bool,string等一些基元类型的值,
            if (valueString.IndexOf("VAR") == -1)
            {
                // A word such as 12 or true is returned as its text.
                return valueString;
            }
            #endregion
            if (RowCollection == null || ParamsList == null)
            {
                throw new Exception("数据读取器没有数据!");
            }
            //参数下标
            int paramsListIndex = -1;
            int rowCollectionIndex = -1;
            int rowIndex = -1;
            //要取的字段
            string valuePropertityString;
            //得到参数列表为题
            paramsListIndex = GetParamsListIndex(valueString);
            //要求固定字段则返回0
            if (paramsListIndex == -1)
            {
                return 0;
            }
            //得到数据参数列表的下标
            if (paramsListIndex >= ParamsList.Length)
            {
                return 0;
            }
            FieldUnit field = (FieldUnit)ParamsList[paramsListIndex];
            // TableIndex comes from the last digit of the FieldUnit's table name, as set in
            // GetFnContainString; a name ending in 0 gives -1, which yields 0 below.
            rowCollectionIndex = field.TableIndex;
            //要取的字段
            valuePropertityString = field.FiledName;
            // RowIndex is 1-based: row 3 reads rows[2]. A RowIndex of 0 gives -1, which passes the
            // length check and makes the array access throw.
            rowIndex = field.RowIndex - 1;
            //得到表的位置 大于表的长度 返回0 
            if (rowCollectionIndex == -1)
            {
                return 0;
            }
            if (rowCollectionIndex >= rowCollection.Count)
            {
                return 0;
            }
            // Each RowCollection entry must be a DataRow array, or the cast throws
            // InvalidCastException.
            DataRow[] rows = (DataRow[])this.rowCollection[rowCollectionIndex];
            
            if (rows.Length <= rowIndex)
            {
                return 0;
            }
            DataRow row = rows[rowIndex];
            string r = string.Empty;
            // XXLBDM and PXXLBDM both read column PXXLBDM, and LSGXDM and PLSGXDM both read
            // PLSGXDM; PDQDM and PXXDM read their own columns.
            if (valuePropertityString.Equals("XXLBDM") || valuePropertityString.Equals("PXXLBDM"))
            {
                r = row["PXXLBDM"].ToString();
            }
            else if (valuePropertityString.Equals("LSGXDM") || valuePropertityString.Equals("PLSGXDM"))
            {
                r = row["PLSGXDM"].ToString();
            }
            else if (valuePropertityString.Equals("PDQDM"))
            {
                r = row["PDQDM"].ToString();         //PDQDM
            }
            else if (valuePropertityString.Equals("PXXDM"))
            {
                r = row["PXXDM"].ToString();
            }
            else if (!valuePropertityString.Equals("XXLBDM") && !valuePropertityString.Equals("LSGXDM") && !valuePropertityString.Equals("PDQDM"))
            {
               // Any other field name is read as the column of the same name; a missing column
               // makes the DataRow indexer throw.
               r = row[valuePropertityString].ToString();
            }
            // DBNull converts to an empty string, so null, empty and whitespace-only cells all
            // come back as the string 0.
            if (r == string.Empty || r.Equals("") || r.Trim() == string.Empty)
            {
                return "0";
            }
            return r;
        }
        #endregion
        /// <summary>
        /// 得到参数列表下标
        /// </summary>
        /// <param name="valuestring">值字符串</param>
        /// <returns></returns>
        private int GetParamsListIndex(string valuestring)
        {
            // VAR alone gives -1, which makes GetValue return 0, and VAR12 gives 12. Any text
            // after VAR that is not an integer is reported as an Exception naming the word.
            try
            {
                
                //[xx],最少有4个字符 下标从0开始 
                int len = valuestring.Length;
                //数值固定的单词
                if (len == 3)
                {
                    return -1;
                }
                valuestring = valuestring.Substring(3, len - 3);
                return int.Parse(valuestring);
                
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                throw new Exception(valuestring + " 公式参数不合法");
            }
        }
        /// <summary>
        /// 得到表的下标
        /// </summary>
        /// <param name="valuestring">值字符串</param>
        /// <returns></returns>
        private int GetRowCollectionIndex(string valuestring)
        {

            try
            {

                // Takes the last character of a trimmed string longer than five characters as a
                // 1-based table number: VAR1.2 gives 1. Shorter strings give 0, and a non-digit
                // last character is reported as an invalid parameter.
                string tstr = valuestring.Trim();
                int len = tstr.Length;
                //第一个字符串为 VAR
                //最短的应该是 VAR[x].[y] 7个字符 否则说明非最小单元
                if (len > 5)
                {
                    //var1.0
                    return int.Parse(tstr.Substring(len - 1, 1)) - 1;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.Message);
                throw new Exception(valuestring + " 公式参数不合法");
            }
        }
    }
}
