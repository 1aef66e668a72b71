/*
 * Converts objects and arrays into DataTables and delimited strings by reading public properties
 * through reflection. The DataTable builders make one column per property and fill rows by
 * property name, taking the schema from the supplied Type when the input is empty or null. The
 * string helpers join property values or strings with a separator, and the last two turn arbitrary
 * or DateTime values into text with a fallback on null or failure. All methods are static and
 * share no state.
 */
using System;
using System.Data;
using System.Reflection;

namespace BLL.TalneDor.Common
{
    /// <summary>
    /// 用于将Framework中的数据格式转换为其他形式的数据格式
    /// </summary>
    public static class Translate
    {

        /// <summary>
        /// 将对象数组转换为DataTable,对象数组必须是同一类型
        /// </summary>
        /// <param name="oArray">对象数组</param>
        /// <param name="Type">如果对象数组为空，则用此类型来构造DataTable的架构</param>
        /// <returns>DataTable</returns>
        public static DataTable ToDataTable(object[] oArray, Type Type)
        {
            DataTable dt = new DataTable();
            if (oArray.Length > 0)
            {
                Type t = oArray[0].GetType();

                PropertyInfo tProperty;

                PropertyInfo[] tPropertyArr = t.GetProperties();


                for (int i = 0; i < tPropertyArr.Length; i++)
                {
                    tProperty = tPropertyArr[i];
                    // A column added by name alone has string as its data type, so every column of
                    // the result is a string column whatever the property type.
                    dt.Columns.Add(tProperty.Name);
                }


                dt.AcceptChanges();



                foreach (object o in oArray)
                {
                    DataRow row = dt.NewRow();
                    // Values are stored by column name, so they land in the right column even if
                    // this call returns properties in another order.
                    tPropertyArr = t.GetProperties();
                    for (int i = 0; i < tPropertyArr.Length; i++)
                    {
                        tProperty = tPropertyArr[i];
                        // Strings, ints, bools and DateTimes go to the row as they are; any other
                        // non-null value is stored as its ToString text, so an enum stores its
                        // name.
                        if (tProperty.PropertyType == typeof(string) || tProperty.PropertyType == typeof(int) || tProperty.PropertyType == typeof(bool) || tProperty.PropertyType == typeof(DateTime))
                        {
                            row[tProperty.Name] = tProperty.GetValue(o, null);
                        }
                        else
                        {
                            if (tProperty.GetValue(o, null) != null)
                            {
                                row[tProperty.Name] = tProperty.GetValue(o, null).ToString();
                            }
                            else
                            {
                                row[tProperty.Name] = null;
                            }
                        }

                    }

                    dt.Rows.Add(row);

                }
            }
            else
            {
                //如果数组为空，则使用默认的类型信息来构造DataTable
                Type t = Type;

                PropertyInfo tProperty;

                PropertyInfo[] tPropertyArr = t.GetProperties();


                for (int i = 0; i < tPropertyArr.Length; i++)
                {
                    tProperty = tPropertyArr[i];
                    dt.Columns.Add(tProperty.Name);
                }


                dt.AcceptChanges();
            }

            return dt;
        }


        /// <summary>
        ///  将对象数组转换为DataTable,对象数组必须是同一类型
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="Type">如果对象为空，则用此类型来构造DataTable的架构</param>
        /// <returns>DataTable</returns>
        public static DataTable ToDataTable(object obj, Type Type)
        {
            DataTable dt = new DataTable();

            
            if (obj != null)
            {
                Type t = obj.GetType();

                PropertyInfo tProperty;

                PropertyInfo[] tPropertyArr = t.GetProperties();


                for (int i = 0; i < tPropertyArr.Length; i++)
                {
                    tProperty = tPropertyArr[i];
                    dt.Columns.Add(tProperty.Name);
                }


                dt.AcceptChanges();


                DataRow row = dt.NewRow();
                tPropertyArr = t.GetProperties();

                for (int i = 0; i < tPropertyArr.Length; i++)
                {
                    tProperty = tPropertyArr[i];



                    // Unlike the array overload, DateTime is not in this list, so a DateTime
                    // property is stored through ToString and follows the current culture's
                    // format.
                    if (tProperty.PropertyType == typeof(string) || tProperty.PropertyType == typeof(int) || tProperty.PropertyType == typeof(bool))
                    {
                        row[tProperty.Name] = tProperty.GetValue(obj, null);
                    }
                    else
                    {
                        if (tProperty.GetValue(obj, null) != null)
                        {
                            row[tProperty.Name] = tProperty.GetValue(obj, null).ToString();
                        }
                        else
                        {
                            row[tProperty.Name] = null;
                        }
                    }

                }

                dt.Rows.Add(row);


            }
            else
            {
                //如果对象为空，则使用默认的类型信息来构造DataTable
                Type t = Type;

                PropertyInfo tProperty;

                PropertyInfo[] tPropertyArr = t.GetProperties();


                for (int i = 0; i < tPropertyArr.Length; i++)
                {
                    tProperty = tPropertyArr[i];
                    dt.Columns.Add(tProperty.Name);
                }


                dt.AcceptChanges();
            }
            return dt;
        }


        /// <summary>
        /// 将对象数组中指定的属性的值用指定的分隔符进行连接，转换为字符串
        /// </summary>
        /// <param name="obj">具有指定属性成员的对象数组</param>
        /// <param name="PropertyName">属性名称</param>
        /// <param name="SplitChar">分隔符</param>
        /// <returns>用指定分隔符连接的字符串</returns>
        public static string ToString(Object[] obj, string PropertyName, char SplitChar)
        {
            // A separator follows every element but the last even when the property is missing or
            // null, so objects with values a, none, c joined by ',' give "a,,c"; a null element
            // throws.
            string s = "";
            for (int i = 0; i < obj.Length; i++)
            {
                Type t = obj[i].GetType();

                PropertyInfo p = t.GetProperty(PropertyName);
                if (p != null)
                    s += p.GetValue(obj[i], null);

                if (i != obj.Length - 1)
                    s += SplitChar;
            }

            return s;
        }

        /// <summary>
        /// 将对象数组的属性成员取出来，转换为string数组
        /// </summary>
        /// <param name="obj">对象数组</param>
        /// <param name="PropertyName">属性成员</param>
        /// <returns>字符串数组</returns>
        public static string[] ToStringArray(Object[] obj, string PropertyName)
        {
            string[] s = new string[obj.Length];

            for (int i = 0; i < obj.Length; i++)
            {
                Type t = obj[i].GetType();
                // Unlike the joining overload, a missing property or a null value throws here
                // instead of giving an empty entry.
                s[i] = t.GetProperty(PropertyName).GetValue(obj[i], null).ToString();
            }
            return s;
        }

        /// <summary>
        /// 用指定分隔符连接字符串
        /// </summary>
        /// <param name="Strings">字符串数组</param>
        /// <param name="SplitChar">分隔符</param>
        /// <returns>用指定分隔符连接的字符串</returns>
        public static string ToString(string[] Strings, char SplitChar)
        {
            string s = "";
            for (int i = 0; i < Strings.Length; i++)
            {
                // LastIndexOf returns -1 only when the separator is absent; an element such as
                // "a,b" joined with ',' would be indistinguishable from two elements, so it aborts
                // the join with an exception.
                if (Strings[i].LastIndexOf(SplitChar) == -1)
                {
                    s += Strings[i];

                    if (i != Strings.Length - 1)
                        s += SplitChar;
                }
                else
                {
                    throw new Exception("SplitChar '" + SplitChar + "' was found in Strings,which may cause some ambiguity.");
                }
            }
            return s;
        }

        /// <summary>
        /// 将指定字符串转换为非空，可以提供转换失败时的替代值
        /// </summary>
        /// <param name="Obj">源对象</param>
        /// <param name="ReplaceNullValue">若转换失败，所使用的替代值</param>
        /// <returns></returns>
        public static string ToString(object Obj, string ReplaceNullValue)
        {
            // A null object yields the replacement, and so does a ToString override that throws.
            if (Obj == null)
                return ReplaceNullValue;

            try
            {
                return Obj.ToString();
            }

            catch
            {
                return ReplaceNullValue;
            }
        }


        /// <summary>
        /// 将指定时间对象转换成字符串
        /// </summary>
        /// <param name="objValue">时间对象值</param>
        /// <returns>如果是时间对象，转换为yyyy-MM-dd HH:mm:ss格式，其余返回原始值</returns>
        public static string ToDateTimeString(object objValue)
        {
            try
            {
                // Unboxing succeeds only for a boxed DateTime; null or any other type throws and
                // drops to the fallback below.
                DateTime dt=(DateTime)objValue;
                // The fixed pattern gives a 19-character value with zero-padded fields and a
                // 24-hour clock.
                return dt.ToString("yyyy-MM-dd HH:mm:ss").Trim();
            }
            catch
            {
                if (objValue == null)
                {
                    return "";
                }

                try
                {
                    // Non-DateTime values come back as their trimmed ToString text, and a throwing
                    // ToString gives an empty string.
                    return objValue.ToString().Trim();
                }
                catch
                {
                    return "";
                }

            }
        }
    }
}
