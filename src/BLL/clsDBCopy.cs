/*
 * Backs up a database in one of three ways, each reporting success as a boolean and logging errors
 * instead of throwing. SQL Server backups are delegated to OleDataAcc. MySQL backups write a
 * temporary batch file that runs mysqldump and redirects its output. Access backups are plain file
 * copies that force an .mdb extension.
 */
using System;
using System.Windows.Forms;
using DataAcc;
using CommonLib;
using System.Diagnostics;
using System.IO;
namespace BLL
{
	/// <summary>
	/// 数据库备份
	/// </summary>
    public class clsDBCopy
	{
		public clsDBCopy()
		{
		}

        /// <summary>
        /// 数据库备份
        /// </summary>
        /// <param name="sFileName">文件存放的路劲</param>
        /// <param name="sDBName">数据库名称</param>
        /// <returns></returns>
        public  bool  BackUpMSSQL( string sFileName, string sDBName)
        {
             OleDataAcc da=null;

            da = new OleDataAcc(ConstString.p_sConn);
            // The backup runs inside OleDataAcc. Its return value is passed back even when error
            // text was logged.
            bool b = da.BackUpDataBaseForSQLServer(sFileName, sDBName, true);
            if (da.ErroMessage.Trim() != "")
            {
                clsLog.WriteLog(da);
            }
           
            da.Dispose();
            da = null;

            return b;
        }



        /// <summary>
        /// 数据库备份
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="sDBName"></param>
        /// <returns></returns>
        public bool BackUpMySQL(string sFileName, string sDBName, string mysqldumpPath, string sHost, string sUID, string sPWD)
        {

            ProcessStartInfo processStartInfo = null;
            Process process = null;
            string sBatPath = "";
            try
            {
                // The mysqldump arguments fix the port at 3308, and the shell redirects output
                // into sFileName. Only the tool path and the output file name are quoted.
                string v_sSql = " --add-locks --add-drop-table --allow-keywords -c -C --port=3308 -e --user=" + sUID
                      + " --password=" + sPWD + " --host=" + sHost + " " + sDBName + " > \"" + sFileName + "\"";

                // The batch file has a fixed name in the application start-up folder and is
                // overwritten on each call.
                sBatPath = Path.Combine(Application.StartupPath, "mysqlDBBackup.bat");
                using (Stream stream = new FileStream(sBatPath, FileMode.Create, FileAccess.ReadWrite)) //写临时批处理文件
                {
                    using (StreamWriter streamWriter = new StreamWriter(stream))
                    {
                        streamWriter.WriteLine("\"" + mysqldumpPath + "\"" + v_sSql);
                    }
                }
                processStartInfo = new ProcessStartInfo();
                process = new Process();

                processStartInfo.FileName = sBatPath;//执行的cmd命令。也可以通过cmd.exe来进行命令操作
                process.StartInfo = processStartInfo;



                // WaitForExit blocks the caller until the batch file, and mysqldump with it, has
                // finished.
                process.Start();
                process.WaitForExit();

                // Success is judged only by a non-empty output file. If no file was created,
                // opening it throws and the catch returns false.
                using (Stream stream = new FileStream(sFileName, FileMode.Open, FileAccess.Read)) //判断是否有备份成功
                {
                    if (stream.Length == 0)
                    {
                        clsLog.WriteLog("备份mysql数据库失败，可能是用户名和密码有误，如多次提示该错误，请与开发商联系。");
                        return false;
                        
                    }
                }

            }
            catch (Exception err)
            {
                clsManageException.ManageException(err);
                return false;
            }
            finally
            {
                // Runs on every path, including the early returns. The batch file, which holds the
                // password as text, is overwritten with an empty line before it is deleted.
                if (File.Exists(sBatPath)) //删除临时批处理文件
                {
                    using (Stream streamw = new FileStream(sBatPath, FileMode.Create, FileAccess.ReadWrite))
                    {
                        using (StreamWriter streamWriterw = new StreamWriter(streamw))
                        {
                            streamWriterw.WriteLine("");
                        }
                    }
                    File.Delete(sBatPath);
                }
            }
            return true;
        }


        public bool BackUpMSAccess(string sSourceFile, string sdestFile)
        {
            try
            {
                // The destination is trimmed and lowercased, and .mdb is appended unless the name
                // already ends with it; "Backup" becomes "backup.mdb". A three-character name such
                // as "mdb" gives -1 on both sides and is left unchanged.
                sdestFile = sdestFile.Trim().ToLower();
                if (sdestFile.LastIndexOf(".mdb") != sdestFile.Length - 4)
                {
                    sdestFile += ".mdb";
                }
                // An existing destination is removed before copying. A failure in either step is
                // logged and returns false.
                if (File.Exists(sdestFile))
                {
                    File.Delete(sdestFile);
                }
                File.Copy(sSourceFile, sdestFile, true);
            }
            catch (Exception err)
            {
                clsLog.WriteLog(err);
                return false;
            }
            return true;
        
        }

    }
}
