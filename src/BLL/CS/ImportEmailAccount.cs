/*
 * Saves imported email account rows by calling the ImportAccountInfo_sp stored procedure once per
 * data row, mapping fixed column positions to procedure parameters. A failing row does not stop
 * the import: its exception message is written into column 18 of that row, and the same table, now
 * annotated, is returned to the caller.
 */
using System;
using System.Data;
using Websharp.Base;

namespace BLL.CS
{
    public class ImportEmailAccount : ImportDataCheck
    {
        public ImportEmailAccount()
        {
        }

        public DataTable SaveEmailAccount(DataTable dt, string pLasteditBy)
        {
                // Starts at index 1, so row 0 is never sent to the procedure; with zero or one row
                // the table is returned untouched.
                for (int i = 1; i < dt.Rows.Count; i++)
                {
                    try
                    {
                        // A new parameter collection per row keeps values from one row out of the
                        // next call.
                        QueryParameterCollection param = new QueryParameterCollection();
                        param.Add("@trantype", "EMAIL");
                        param.Add("@empno", dt.Rows[i][3].ToString());
                        param.Add("@empname", dt.Rows[i][2].ToString());
                        param.Add("@area", dt.Rows[i][14].ToString());
                        param.Add("@factory", dt.Rows[i][15].ToString());
                        param.Add("@bg", dt.Rows[i][9].ToString());
                        param.Add("@bu", null);//BU不用导入 参考需求的邮件列表情况
                        param.Add("@department", dt.Rows[i][10].ToString());
                        param.Add("@feecode", dt.Rows[i][11].ToString());
                        param.Add("@bucode", dt.Rows[i][12].ToString());
                        param.Add("@duty", dt.Rows[i][6].ToString());
                        param.Add("@longevity", dt.Rows[i][5].ToString());
                        param.Add("@email", dt.Rows[i][8].ToString());
                        param.Add("@ext", dt.Rows[i][4].ToString());
                        param.Add("@mobilephone", null);
                        param.Add("@remark", dt.Rows[i][17].ToString());
                        param.Add("@createby", pLasteditBy);
                        param.Add("@lasteditby", pLasteditBy);
                        // Column 8 feeds both @email and @emailid, so the two parameters always
                        // carry the same text.
                        param.Add("@emailid", dt.Rows[i][8].ToString());
                        param.Add("@notesid", dt.Rows[i][7].ToString());
                        param.Add("@status",dt.Rows[i][16].ToString());
                        param.Add("@applydate", dt.Rows[i][1].ToString());
                        param.Add("@approveby", dt.Rows[i][13].ToString());
                        // The connection is closed even if the procedure throws, so the next
                        // iteration's Open runs on a closed connection.
                        DBConn.Open();
                        try
                        {
                            DBConn.ExecuteNonQuery(CommandType.StoredProcedure, "ImportAccountInfo_sp", param);
                        }
                        finally
                        {
                            DBConn.Close();
                        }
                    }
                    catch (Exception eee)
                    {
                        // The error lands in the same row's column 18, so the table needs at least
                        // 19 columns; otherwise this assignment throws and ends the whole import.
                        dt.Rows[i][18] = eee.Message;
                    }
                }
            return dt;
        }
    }
}
