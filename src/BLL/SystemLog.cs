/*
 * Writes system and data-change log rows to the database using SQL built by string concatenation
 * with single-quote escaping. WriteSystemLog inserts into LOG_System_Temp and, if that fails,
 * writes the statement to a text file. WriteTableLog inserts into Log_Info_Temp and discards any
 * failure.
 */
using System;
using System.Text;

namespace BLL
{
    public class SystemLog
    {
        /// <summary>
        /// 将系统错误信息记录到数据库。
        /// </summary>
        public static void WriteSystemLog(string Type, string Value, string Memo, string HospitalID)
        {
            // The short overload records zero for both step counters.
            WriteSystemLog(Type, Value, Memo, HospitalID, 0, 0);
        }
        public static void WriteSystemLog(string Type, string Value, string Memo, string HospitalID, int StepCurrent, int StepLength)
        {
            string sql = "";
            try
            {
                string errValue;
                // Value is escaped inline with the same quote doubling that SqlText applies.
                errValue = Value.Replace("'", "''");

                // The step counters are integers and are appended without quotes; getdate() stamps
                // the row with the database server's time.
                sql = "insert into LOG_System_Temp(LOGTYPE,LOGVALUE,MEMO,OperDate,HospitalID,StepCurrent,StepLength) values('" + SqlText(Type) + "','" + errValue + "','" + SqlText(Memo) + "',getdate(),'" + SqlText(HospitalID) + "'," + StepCurrent + "," + StepLength + ")";
                DAL.CBase.ExecuteNonQuery(sql);
            }
            catch
            {
                //如果写日志出错，继续写文件
                System.IO.StreamWriter sw = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "logError.txt", false, Encoding.GetEncoding("GB2312"));
                // The writer above opens with append set to false, so each failure overwrites
                // logError.txt in the application base directory and only the last failed
                // statement is kept.
                sw.WriteLine(sql);
                sw.Close();
            }
        }
        /// <summary>
        /// 将系统数据错误信息记录到数据库。
        /// </summary>
        /// <param name="HospitalID">医院ID</param>
        public static void WriteTableLog(string TableName, string LogType, string PatientID, string AdmissionID, string VisitNo, string PatientName
            , string OldValue, string NewValue, string Memo, string Operator, string OperClientIP, string HospitalID)
        {
            try
            {
                string insertSql;
                insertSql = "insert into Log_Info_Temp(PatientID,AdmissionID,VisitNo,Name,TableName,LogType,OldValue,NewValue,Memo,Operator,OperDate,ClientIP,HospitalID) values('"
                    + SqlText(PatientID) + "','" + SqlText(AdmissionID) + "','" + SqlText(VisitNo) + "','" + SqlText(PatientName) + "','" + SqlText(TableName) + "','" + SqlText(LogType) + "','" + SqlText(OldValue)
                    + "','" + SqlText(NewValue) + "','" + SqlText(Memo) + "','" + SqlText(Operator) + "',getdate(),'" + SqlText(OperClientIP) + "','" + SqlText(HospitalID) + "')";
                // Every argument passes through SqlText, so null values are stored as empty
                // strings; any failure is swallowed and the change goes unlogged.
                DAL.CBase.ExecuteNonQuery(insertSql);
            }
            catch { }
        }
        /// <summary>
        /// 转义SQL字符串中的单引号。
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes so the value stays within its quoted literal; null yields an
            // empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
