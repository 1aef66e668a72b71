using System;
using Model;
using DAL;

namespace BLL.Sys
{
    /// <summary>
    /// Mail发送类
    /// </summary>
    public class Mail
    {
        #region 邮件任务
        //添加
        /// <summary>
        /// 添加邮件任务
        /// </summary>
        /// <param name="mailmission">邮件任务,实体类型</param>
        /// <returns>bool</returns>
        public static bool MissionAdd(EmailOrderStatus mailmission)
        {
            // Always returns true without doing any work.
            return true;
        }
        //编辑
        /// <summary>
        /// 编辑邮件任务
        /// </summary>
        /// <param name="mailmission">邮件任务,实体类型</param>
        /// <returns>bool</returns>
        public static bool MissionEdit(EmailOrderStatus mailmission)
        {
           
            // Always returns true without doing any work.
            return true;
        }
        //删除
        /// <summary>
        /// 删除邮件任务
        /// </summary>
        /// <param name="mailmissionguid">邮件任务Guid</param>
        /// <returns>bool</returns>
        public static bool MissionDelete(Guid mailmissionguid)
        {
            // Always returns true without doing any work.
            return true;
        }
        #endregion
    }
}
