/*
 * Appends timestamped lines to log.txt in the program's base directory. Each call opens, writes
 * and closes the file, and creates it if it is missing. The other overloads send their text
 * through the string overload.
 */
using System;
using System.IO;
using DataAcc;

namespace CommonLib
{
    /// <summary>
    /// 日志：追加写入程序目录下的 log.txt
    /// </summary>
    public class clsLog
    {
        private static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");

        public static void WriteLog(string sMsg)
        {
            File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + sMsg + Environment.NewLine);
        }

        /// <summary>
        /// 记录数据访问的错误信息
        /// </summary>
        public static void WriteLog(OleDataAcc oDataAcc)
        {
            // Logs whatever the last failed operation left in ErroMessage; after a success this is
            // an empty string.
            WriteLog(oDataAcc.ErroMessage);
        }

        public static void WriteLog(Exception e)
        {
            WriteLog(e.ToString());
        }
    }
}
