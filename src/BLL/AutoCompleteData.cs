/*
 * Turns lookup tables into JavaScript array text for autocomplete. Drug_name and diagnosis each
 * load a DataSet through DBSelect and return, through their ref argument, a lower-case variable
 * name. CreateJsData writes a table as one JavaScript object per row.
 */
using System;
using System.Text;
using System.Data;
using DAL;

namespace BLL
{
    public class AutoCompleteData
    {
        //创建自动补全文件
        public static string CreateJsData(string tableName, DataTable dt)
        {
            StringBuilder strjs = new StringBuilder();
            // The output has the form var name = [ { Col : "v" , Col2 : "w" },\r\n ... ];, so an
            // empty table gives var name = [ \r\n];.
            strjs.Append("var " + tableName + " = [ \r\n");
            foreach (DataRow dr in dt.Rows)
            {
                strjs.Append("    { ");
                foreach (DataColumn dc in dt.Columns)
                {
                    // Double quotes are removed rather than escaped, so a value's own quotes do
                    // not end the literal early.
                    strjs.Append(dc.ColumnName + " : \"" + dr[dc.ColumnName].ToString().Replace("\"", "") + "\"");
                    // Separators go only between columns, never after the last one, and the row
                    // check below does the same for rows.
                    if (dt.Columns.IndexOf(dc) != dt.Columns.Count - 1)
                    {
                        strjs.Append(" , ");
                    }
                }
                strjs.Append(" }");
                if (dt.Rows.IndexOf(dr) != dt.Rows.Count - 1)
                {
                    strjs.Append(",");
                }
                strjs.Append("\r\n");
            }
            strjs.Append("];\r\n\r\n");
            return strjs.ToString();
        }
        #region 获取西药、中成药
        public static DataSet Drug_name(ref string tableName)
        {
            string[] tablename =  {"Drug_name"};
            string[] fields = {"  DrugCode,DrugName,SerialNo,DrugSTDCode,ManufacturerID,PhoneticCode,WangCode,HospitalID"            };
           
            // This lower-case name differs from the database table Drug_name that is queried.
            tableName = "drug_name";
            return DBSelect.SeletMutDS(tablename, fields, null, null, true);
        }
        #endregion

        #region 诊断
        /// <summary>
        /// 诊断
        /// </summary>
        /// <returns></returns>
        public static DataSet diagnosis(ref string tableName)
        {
            string[] tablename ={ "G_S_Diagnosis" };
            tableName = "diagnosis";
            string[] fields ={ "DiagnosisCode,DiagnosisName,PhoneticCode,WangCode" };
            return DBSelect.SeletMutDS(tablename, fields, null, null, true);
        }
        #endregion

    }
}
