/*
 * Converts a DataTable to XML text with WriteXml, without a schema. The table needs a TableName
 * for WriteXml to succeed.
 */
using System.Data;
using System.IO;

namespace BLL
{
    /// <summary>
    /// 公用转换
    /// </summary>
    public class BLL
    {
        /// <summary>
        /// DataTable转为XML（元素名为表名与列名）
        /// </summary>
        public static string DataTable2Xml(DataTable dt)
        {
            StringWriter sw = new StringWriter();
            dt.WriteXml(sw);
            return sw.ToString();
        }
    }
}
