/*
 * Writes the full exception to the log first, then shows only its message in a modal error box.
 */
using System;
using System.Windows.Forms;

namespace CommonLib
{
    /// <summary>
    /// 异常处理：记入日志并提示用户
    /// </summary>
    public class clsManageException
    {
        public static void ManageException(Exception e)
        {
            clsLog.WriteLog(e);
            MessageBox.Show(e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
