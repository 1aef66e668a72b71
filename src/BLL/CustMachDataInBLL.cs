/*
 * Imports customer and machine records from an Excel sheet and checks values against the database.
 * ReadEXCELData reads the sheet 客户数据 from the workbook at ExcelFilePath. It finds the header cell
 * and copies the rows below it, by position, into a fixed 28-column string table. The DataCheck
 * methods report whether a value exists by returning the matched text or an empty string, and
 * GetCustomID resolves a customer name to its ID. Staging rows are saved, read and deleted through
 * CCustomerDataImport, and KPDataSetInfo loads one customer's rows of a basic table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using SQLDAL;
using ModelInfo;
using System.Windows.Forms;

namespace BLL
{
    public class CustMachDataInBLL
    {
        public static DataTable tempDataTable = new DataTable();
        /// <summary>
        /// Path of the workbook; ReadEXCELData concatenates it into the OLE DB connection string,
        /// so it must be set before that call.
        /// </summary>
        public static string ExcelFilePath = "";

        public CustMachDataInBLL()
        {

        }


        public static System.Data.DataSet ReadEXCELData()
        {
            // Target table with 28 string columns in the order the sheet's columns are expected;
            // cells are copied by position, not matched by header text.
            System.Data.DataTable tableResult = new DataTable();

            tableResult.Columns.Add("客户名称", typeof(string));
            tableResult.Columns.Add("客户简称", typeof(string));
            tableResult.Columns.Add("客户地址", typeof(string));
            tableResult.Columns.Add("客户编码", typeof(string));
            tableResult.Columns.Add("客户简拼", typeof(string));
            tableResult.Columns.Add("客户级别", typeof(string));
            tableResult.Columns.Add("客户类型", typeof(string));
            tableResult.Columns.Add("客户区域", typeof(string));
            tableResult.Columns.Add("传真", typeof(string));
            tableResult.Columns.Add("负责人姓名", typeof(string));
            tableResult.Columns.Add("负责人电话", typeof(string));
            tableResult.Columns.Add("负责人手机", typeof(string));
            tableResult.Columns.Add("负责人email", typeof(string));
            tableResult.Columns.Add("邮编", typeof(string));
            tableResult.Columns.Add("维修员", typeof(string));
            tableResult.Columns.Add("制造商", typeof(string));
            tableResult.Columns.Add("販买店", typeof(string));
            tableResult.Columns.Add("机型", typeof(string));
            tableResult.Columns.Add("机号", typeof(string));
            tableResult.Columns.Add("设置场所", typeof(string));
            tableResult.Columns.Add("花费请求场所", typeof(string));
            tableResult.Columns.Add("价格", typeof(string));
            tableResult.Columns.Add("购买时间", typeof(string));
            tableResult.Columns.Add("销售人员", typeof(string));
            tableResult.Columns.Add("保证期终了日期", typeof(string));
            tableResult.Columns.Add("安装日期", typeof(string));
            tableResult.Columns.Add("安装结果", typeof(string));
            tableResult.Columns.Add("是否合格", typeof(string));

            DataSet dsResult = new DataSet();

            // The Jet 4.0 provider with Excel 8.0 properties reads .xls workbooks and exposes each
            // worksheet as a table named by the sheet name followed by $.
            string strConn = " Provider = Microsoft.Jet.OLEDB.4.0 ; Data Source = " + ExcelFilePath.ToString() + ";Extended Properties=Excel 8.0";//数据源文件存放路径

            OleDbConnection myConnection = new OleDbConnection(strConn);

            try
            {
                string sqlStr = " SELECT * FROM [客户数据$] ";
                myConnection.Open();

                OleDbDataAdapter myCommand = new OleDbDataAdapter(sqlStr, myConnection);

                // The sheet's rows land in dsResult.Tables[0], which the header search below
                // scans.
                myCommand.Fill(dsResult, "客户数据");

                myConnection.Close();

            }
            catch (Exception myException)
            {
                string okErrorInfo = myException.ToString();

                // When the error text reports 客户数据$ as an invalid name, the workbook has no such
                // sheet, and the caller gets null instead of a DataSet.
                if (okErrorInfo.IndexOf("'客户数据$' 不是一个有效名称") > 0)
                {
                    return null;
                }
                else
                {

                 // On any other failure the empty target becomes Tables[0], so parsing finds no
                 // rows and the method returns a set holding only that empty table.
                 dsResult.Tables.Add(tableResult);
                }

            }




            int okFirstRowIndex = -1;

            int okFirstColumnIndex = 0;

            try
            {

                // Finds the header cell "客户名称". The inner break leaves only the column loop, so
                // the outer loop goes on and the last matching row wins. Without a match, data
                // starts at row 0, column 0.
                for (int r = 0; r < dsResult.Tables[0].Rows.Count; r++)
                {
                    for (int c = 0; c < dsResult.Tables[0].Columns.Count; c++)
                    {
                        if (dsResult.Tables[0].Rows[r][c].ToString().Trim().Equals("客户名称"))
                        {
                            okFirstRowIndex = r;
                            okFirstColumnIndex = c;
                            break;
                        }
                    }
                }

                /******************将表格内容录入到内存表*********************************/

                okFirstRowIndex = okFirstRowIndex + 1;

                // Data starts on the row after the header. Example: a header at row 2, column 1
                // reads rows 3 onward, copying cells 1 through 27 of each into columns 0 through
                // 26 of the target.
                for (int r = okFirstRowIndex; r < dsResult.Tables[0].Rows.Count; r++)
                {
                    System.Data.DataRow dr = tableResult.NewRow();

                    for (int c = okFirstColumnIndex; c < okFirstColumnIndex + 27; c++)
                    {
                        // If the sheet has fewer than okFirstColumnIndex + 27 columns this indexer
                        // throws. The empty catch then returns dsResult with the raw sheet still
                        // first and the partly filled target not added.
                        dr[c - okFirstColumnIndex] = dsResult.Tables[0].Rows[r][c].ToString();
                    }
                    tableResult.Rows.Add(dr);
                }

                // Replacing the raw sheet with the target makes Tables[0] the normalized table
                // that callers read.
                dsResult.Tables.Remove(dsResult.Tables[0]);

                dsResult.Tables.Add(tableResult);

            }
            catch (Exception)
            {
            }


            return dsResult;
        }

        /// <summary>
        /// 读取内存临时表数据
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataSet ReadTempData()
        {
            // Returns the set from CCustomerDataImport.GetDatas as it stands.
            DataSet dsResult = CCustomerDataImport.GetDatas();

            return dsResult;
        }

        /// <summary>
        /// 判断数据是否已经存在
        /// </summary>
        public static string DataCheckLine(string tableName, string keyName, string keyValue)
        {
            string dataCheckResult = "";
            // tableName and keyName go into the SQL text as given, so they must be valid table and
            // column names; only the value is bound as a parameter.
            string sql = "SELECT " + keyName + " FROM " + tableName + " WHERE " + keyName + " =@keyValue";

            SqlParameter keyParam = new SqlParameter("@keyValue", SqlDbType.NVarChar);
            // A null keyValue is sent as an empty string, so it matches rows whose key is empty.
            keyParam.Value = keyValue == null ? "" : keyValue;

            try
            {
                IDataReader reader = DBUtility.SqlHelper.ExecuteReader(CommandType.Text, sql, keyParam);

                // Each matching row overwrites the result, so with duplicates the last row read
                // wins; no match leaves the empty string.
                while (reader.Read())
                {
                    dataCheckResult = reader[0].ToString();
                }
                reader.Close();
            }
            catch (Exception)
            {

                // If the parameterized query throws, the whole key column is read and compared in
                // memory with ordinal string equality, and the first match is returned; keyValue
                // must not be null on this path because Equals is called on it.
                string readAllDataSql = "SELECT " + keyName + " FROM " + tableName;

                DataSet readAllData = DBUtility.SqlHelper.ExecuteDataset(CommandType.Text, readAllDataSql, null);

                for (int r = 0; r < readAllData.Tables[0].Rows.Count; r++)
                {
                    if (keyValue.Equals(readAllData.Tables[0].Rows[r][0].ToString()))
                    {
                        dataCheckResult = readAllData.Tables[0].Rows[r][0].ToString();
                        break;
                    }
                }
            }

            DBUtility.SqlHelper.Dispose();
            return dataCheckResult;
        }

        /// <summary>
        /// 维修人员已经存在判断
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public static string DataCheckWeiXiuYuan(string keyValue)
        {
            string dataCheckResult = "";
            // Same lookup as DataCheckLine, limited to staff rows whose isDimission is 0 or NULL;
            // a name found only on rows with another isDimission value yields an empty string.
            string sql = "SELECT servicePersName  FROM  t_servicePers  WHERE servicePersName =@keyValue and ( isDimission=0 or isDimission is null)";

            SqlParameter keyParam = new SqlParameter("@keyValue", SqlDbType.NVarChar);
            keyParam.Value = keyValue == null ? "" : keyValue;

            try
            {
                IDataReader reader = DBUtility.SqlHelper.ExecuteReader(CommandType.Text, sql, keyParam);

                while (reader.Read())
                {
                    dataCheckResult = reader[0].ToString();
                }
                reader.Close();
            }
            catch (Exception)
            {

                // The fallback applies the same isDimission filter, so both paths accept the same
                // rows.
                string readAllDataSql = "SELECT servicePersName FROM t_servicePers  where (isDimission=0 or isDimission is null)";

                DataSet readAllData = DBUtility.SqlHelper.ExecuteDataset(CommandType.Text, readAllDataSql, null);

                for (int r = 0; r < readAllData.Tables[0].Rows.Count; r++)
                {
                    if (keyValue.Equals(readAllData.Tables[0].Rows[r][0].ToString()))
                    {
                        dataCheckResult = readAllData.Tables[0].Rows[r][0].ToString();
                        break;
                    }
                }
            }

            DBUtility.SqlHelper.Dispose();
            return dataCheckResult;
        }


        /// <summary>
        /// Matches on selectName but returns the keyName value from that row; the same
        /// empty-on-no-match and last-row-wins rules apply.
        /// </summary>
        public static string DataCheckLine(string tableName, string keyName, string selectName, string keyValue)
        {
            string dataCheckResult = "";
            // The key is read from keyName while the filter is on selectName, so the two columns
            // may differ.
            string sql = "SELECT " + keyName + " FROM " + tableName + " WHERE " + selectName + " =@keyValue";

            SqlParameter keyParam = new SqlParameter("@keyValue", SqlDbType.NVarChar);
            keyParam.Value = keyValue == null ? "" : keyValue;

            try
            {
                IDataReader reader = DBUtility.SqlHelper.ExecuteReader(CommandType.Text, sql, keyParam);

                while (reader.Read())
                {
                    dataCheckResult = reader[0].ToString();
                }

                reader.Close();
            }
            catch (Exception)
            {
                // The fallback reads both columns: column 1 holds the selectName value used for
                // comparison, and column 0 the keyName value returned.
                string readAllDataSql = "SELECT " + keyName + "," + selectName + " FROM " + tableName;

                DataSet readAllData = DBUtility.SqlHelper.ExecuteDataset(CommandType.Text, readAllDataSql, null);

                for (int r = 0; r < readAllData.Tables[0].Rows.Count; r++)
                {
                    if (keyValue.Equals(readAllData.Tables[0].Rows[r][1].ToString()))
                    {
                        dataCheckResult = readAllData.Tables[0].Rows[r][0].ToString();
                        break;
                    }
                }
            }

            DBUtility.SqlHelper.Dispose();
            return dataCheckResult;
        }

        /// <summary>
        /// Passes the record straight to CCustomerDataImport.SaveDatas.
        /// </summary>
        public static void SaveTempData(CustomerDataPipeInInfo customerInfo)
        {
            CCustomerDataImport.SaveDatas(customerInfo);
        }

        /// <summary>
        /// 取基础资料数值(没有邮箱 手机 传真)
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="customID"></param>
        /// <returns></returns>
        public static DataSet KPDataSetInfo(string tableName, int customID)
        {
            // The SQL key comes from the upper-cased table name, so "d_area" reads
            // SqlSentence/BasicTable/SQL_SELECT_D_AREA, and each table needs its own entry;
            // customID binds to VcustomID.
            string sql = CXml.GetSQL("SqlSentence/BasicTable/SQL_SELECT_" + tableName.ToUpper());

            SqlParameter[] param;

            param = new SqlParameter[1];

            param[0] = new SqlParameter("VcustomID", SqlDbType.Int);

            param[0].Value = customID;

            DataSet dataResult = new DataSet();

            dataResult = DBUtility.SqlHelper.ExecuteDataset(CommandType.Text, sql, param);

            return dataResult;
        }

        public static void DelData(int customerDataPipeInID)
        {
            // Removes a staging row by its ID through CCustomerDataImport.
            CCustomerDataImport.DelData(customerDataPipeInID);
        }

        /// <summary>
        /// Binds the name to VCustomName and returns the first column of the last row read as text,
        /// or an empty string when no row matches.
        /// </summary>
        public static string GetCustomID(string CustomName)
        {
            string customID = "";

            string sql = CXml.GetSQL("SqlSentence/BasicTable/SQL_SELECT_GETCUSTOMID");

            SqlParameter[] param;

            param = new SqlParameter[1];

            param[0] = new SqlParameter("VCustomName", SqlDbType.VarChar);

            param[0].Value = CustomName;

            IDataReader reader = DBUtility.SqlHelper.ExecuteReader(CommandType.Text, sql, param);

            while (reader.Read())
            {
                customID = reader[0].ToString();
            }
            reader.Close();

            return customID;
        }



    }
}
