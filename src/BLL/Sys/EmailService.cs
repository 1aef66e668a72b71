/*
 * Mail server settings are added, updated, deleted, read by Guid or by site mark, and listed, with
 * every call passed straight to DAL.EmailService and its result returned unchanged; the int
 * results are whatever that store layer returns.
 */
using System;
using Model;
using DAL;
using System.Collections.Generic;
using PickGold.Database;
using Common.IP138;

namespace BLL.Sys
{
    public class EmailService
    {
        #region 邮件服务器设置

        public static int AddEmailService(EmailServices model)
        {
            return DAL.EmailService.AddEmailService(model);
        }

        public static int UpdateEmailService(EmailServices model)
        {
            return DAL.EmailService.UpdateEmailService(model);
        }

        public static int DeleteEmailService(Guid Eguid)
        {
            return DAL.EmailService.DeleteEmailService(Eguid);
        }

        public static EmailServices GetModel(Guid Eguid)
        {
            return DAL.EmailService.GetModel(Eguid);
        }

        /// <summary>
        /// This overload selects the setting by site mark instead of by Guid.
        /// </summary>
        public static EmailServices GetModel(string websitemark)
        {
            return DAL.EmailService.GetModel(websitemark);
        }

        public static List<EmailServices> GetServiceList()
        { 
            return DAL.EmailService.GetServiceList();
        }

        #endregion
    }
}
