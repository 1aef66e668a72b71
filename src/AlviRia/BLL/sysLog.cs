/*
 * Appends lines to a text log at a caller-given path and moves the file aside once it passes
 * 800000 bytes. log prefixes each line with the date and time, separated by tabs; xfjl writes the
 * message alone. Every exception is caught and discarded, so callers get no failure signal.
 */
using System;
using System.IO;

namespace AlviRia.BLL
{
	/// <summary>
	/// sysLog 的摘要说明。
	/// </summary>
	public class sysLog
	{
		public sysLog()
		{
		}
		public static void log(string sPath,string slog)
		{
			try
			{
				// OpenOrCreate keeps existing content, and seeking to the end makes the write
				// append.
				FileStream fs = new FileStream(sPath,FileMode.OpenOrCreate,FileAccess.ReadWrite);
				StreamWriter sw = new StreamWriter(fs);
				sw.BaseStream.Seek(0,SeekOrigin.End);
				sw.Write("{0}\t{1}\t{2}\r\n",System.DateTime.Now.ToShortDateString(),System.DateTime.Now.ToLongTimeString(),slog);
				sw.Flush();
				sw.Close();
				fs.Close();
				System.IO.FileInfo tfi = new System.IO.FileInfo(sPath);
				if(tfi.Length > 800000)
				{
					// The new name is relative, so the file moves into the process's current
					// directory. The date and time parts are written without zero padding.
					string t_sPath = string.Format("{0}{1}{2}{3}{4}{5}.txt",DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,DateTime.Now.Hour,DateTime.Now.Minute,DateTime.Now.Second);
					File.Move(sPath,t_sPath);
				}
			}
			catch(Exception e)
			{
				e.Message.ToString();
			}
		}
		/*
		 *消费记录
		 * 
		 */
		public static void xfjl(string sPath,string slog)
		{
			try
			{
				FileStream fs = new FileStream(sPath,FileMode.OpenOrCreate,FileAccess.ReadWrite);
				StreamWriter sw = new StreamWriter(fs);
				sw.BaseStream.Seek(0,SeekOrigin.End);
				sw.Write("{0}\r\n",slog);
				sw.Flush();
				sw.Close();
				fs.Close();
				System.IO.FileInfo tfi = new System.IO.FileInfo(sPath);
				if(tfi.Length > 800000)
				{
					string t_sPath = string.Format("xfjl{0}{1}{2}{3}{4}{5}.txt",DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,DateTime.Now.Hour,DateTime.Now.Minute,DateTime.Now.Second);
					File.Move(sPath,t_sPath);
				}
			}
			catch(Exception e)
			{
				e.Message.ToString();
			}
		}
	}
}
