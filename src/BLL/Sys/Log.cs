/*
 * System log service. Value lazily creates one shared instance. The static helpers insert and page
 * through operation logs held in the database through OperateLog, and the instance overload wraps
 * a page of results with its paging data. GetLogFileList lists log files on disk beside the
 * executing assembly, giving paths relative to that folder. GetLogFile takes such a relative path
 * back and reads that file, refusing any path that resolves outside the folder.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using IBusiness.Sys;
using Model;
using static BLL.DAL;
using Arguments.Returns;

namespace BLL.Sys
{
	[Serializable]
	public class Log : IBusiness.RemotingObject,ILog
	{
        public const string SERVER_LOG = "serverlog";  // 服务器程序运行产生的日志
        public const string REQUEST_LOG = "requestlog";  // 服务器程序请求日志
        private static Log _Value;
        public static Log Value
        {
            get
            {
                // Created on first access; later accesses return the same object.
                if (_Value == null) _Value = new Log();
                return _Value;
            }
        }

        /// <summary>
        /// 新增系统日志
        /// </summary>
        /// <param name="logHandleInfo"></param>
        public static bool AddSystemLog(LogHandleInfo logHandleInfo)
        {
            return OperateLog.InsertLogHandleInfo(logHandleInfo);
        }

        /// <summary>
        /// The static overload fills pageCount by reference from the data layer, and pagePrve is
        /// passed through as the page index.
        /// </summary>
        public PagedQueryArgs<IList<LogHandleInfo>> GetSystemLogList(System.Collections.Hashtable ht, int pageSize, int pagePrve)
        {
            int pageCount = 0;
            return new PagedQueryArgs<IList<LogHandleInfo>>()
            {
                Data = GetSystemLogList(ht, ref pageCount, pageSize, pagePrve),
                PageSize = pageSize,
                PageCount = pageCount,
                PageIndex = pagePrve
            };
        }
        public static IList<LogHandleInfo> GetSystemLogList(System.Collections.Hashtable ht,ref int pageCount, int pageSize, int pagePrve)
        {
            DataSet logds = OperateLog.SelectLogHandleInfoList(ht,ref pageCount,pageSize,pagePrve);
            // Null when no table comes back; an empty table gives an empty list rather than null.
            if (logds == null || logds.Tables.Count <= 0) return null;
            DataTable dt = logds.Tables[0];
            IList<LogHandleInfo> logs = new List<LogHandleInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                LogHandleInfo log = new LogHandleInfo();
                log.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                log.Command = dt.Rows[i]["Command"] != DBNull.Value ? dt.Rows[i]["Command"].ToString() : string.Empty;
                log.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                // LogContent holds raw bytes, so the column must be binary; a NULL becomes a null
                // array.
                log.LogContent = dt.Rows[i]["LogContent"] != DBNull.Value ? (byte[])dt.Rows[i]["LogContent"] : null;
                log.Username = dt.Rows[i]["Username"] != DBNull.Value ? dt.Rows[i]["Username"].ToString() : string.Empty;
                logs.Add(log);
            }
            return logs;
        }

        #region IFrame Members

        /// <summary>
        /// 文件列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetLogFileList()
        {
            // The result table is named after the assembly file without its extension, for example
            // "BLL" for "BLL.dll".
            System.String assemblyFileName = System.Reflection.Assembly.GetExecutingAssembly().Location;
            DataTable syslogfilelist 
                = new DataTable(System.IO.Path.GetFileNameWithoutExtension(assemblyFileName));
            syslogfilelist.Columns.Add("文件名");
            syslogfilelist.Columns.Add("大小");
            syslogfilelist.Columns.Add("创建时间");
            syslogfilelist.Columns.Add("修改时间");
            // From here the variable holds the assembly's directory, and every search and relative
            // path is based on it.
            assemblyFileName = System.IO.Path.GetDirectoryName(assemblyFileName);
            // Top-level *.log files are searched outside any try block, so a failure here throws
            // to the caller; the searches below ignore their failures.
            List<String> files = new List<String>(
                System.IO.Directory.GetFiles(assemblyFileName, "*.log", System.IO.SearchOption.TopDirectoryOnly));
            try
            {
                files.AddRange(System.IO.Directory.GetFiles(assemblyFileName, "*.e", System.IO.SearchOption.TopDirectoryOnly));
            }
            catch { }
            try
            {
                files.AddRange(System.IO.Directory.GetFiles(assemblyFileName, "*.err", System.IO.SearchOption.TopDirectoryOnly));
            }
            catch { }
            try
            {
                // The serverlog and requestlog subfolders are searched recursively for files of
                // any extension, but only if they exist.
                if (System.IO.Directory.Exists(System.IO.Path.Combine(assemblyFileName, BLL.Sys.Log.SERVER_LOG)))
                    files.AddRange(System.IO.Directory.GetFiles(Path.Combine(assemblyFileName, BLL.Sys.Log.SERVER_LOG), "*.*", SearchOption.AllDirectories));
            }
            catch { }
            try
            {
                if (System.IO.Directory.Exists(System.IO.Path.Combine(assemblyFileName, BLL.Sys.Log.REQUEST_LOG)))
                    files.AddRange(System.IO.Directory.GetFiles(Path.Combine(assemblyFileName, BLL.Sys.Log.REQUEST_LOG), "*.*", SearchOption.AllDirectories));
            }
            catch { }
            DataRow row;
            System.IO.FileInfo fileInfo;
            // A file that vanishes or cannot be read is skipped, and the remaining files are still
            // listed.
            foreach (String file in files)
            {
                try
                {
                    row = syslogfilelist.NewRow();
                    fileInfo = new FileInfo(file);
                    // Cutting off the directory length leaves a path that begins with a separator:
                    // "C:\app\serverlog\a.txt" under "C:\app" becomes "\serverlog\a.txt", the form
                    // GetLogFile expects.
                    row[0] = fileInfo.FullName.Substring(assemblyFileName.Length);
                    row[1] = fileInfo.Length;
                    row[2] = fileInfo.CreationTime;
                    row[3] = fileInfo.LastWriteTime;
                    syslogfilelist.Rows.Add(row);
                    syslogfilelist.AcceptChanges();
                }
                catch
                {}
            }
            return syslogfilelist;
        }

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public String GetLogFile(String file)
        {
            string baseDirectory = System.IO.Path.GetDirectoryName(
                System.Reflection.Assembly.GetExecutingAssembly().Location);
            // The path is joined by plain concatenation, so it must begin with a separator as
            // GetLogFileList produces; GetFullPath also resolves any ".." segments.
            file = System.IO.Path.GetFullPath(baseDirectory + file);
            // The root is given exactly one trailing separator so that a sibling folder such as
            // "C:\app2" does not pass the prefix test for "C:\app".
            string root = System.IO.Path.GetFullPath(baseDirectory)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                + System.IO.Path.DirectorySeparatorChar;
            // A resolved path outside the assembly folder throws ArgumentException; the comparison
            // ignores case.
            if (!file.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("file");
            // The whole file is read into memory as one string.
            return System.IO.File.ReadAllText(file);
        }
        #endregion
    }
}
