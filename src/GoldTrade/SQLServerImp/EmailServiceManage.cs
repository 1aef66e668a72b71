/*
 * Stores, reads and lists e-mail service settings, and reports insert, update and delete as 1 for
 * success and 0 for failure.
 */
using System;
using DAL.Database.SqlServe;
using System.Collections;
using System.Collections.Generic;
using Model;

namespace SQLServerImp
{
    public class EmailServiceManage
    {
        public int AddEmailService(EmailServices model)
        {
            return Table.Insert(model) ? 1 : 0;
        }

        public int DeleteEmailService(Guid Eguid)
        {
            return Table.Delete<EmailServices>(Eguid) ? 1 : 0;
        }

        public EmailServices GetModel(string websitemark)
        {
            // When several settings share the site, the first row returned is used; with none, the
            // result is null.
            List<EmailServices> list = Table.Rows<EmailServices>(Table.List<EmailServices>(new Hashtable { { "WebSiteMark", websitemark } }).Tables[0]);
            return list.Count == 0 ? null : list[0];
        }
        public EmailServices GetModel(Guid websitemark)
        {
            return Table.Select<EmailServices>(websitemark);
        }

        public List<EmailServices> GetServiceList()
        {
            return Table.Rows<EmailServices>(Table.List<EmailServices>(null).Tables[0]);
        }

        public int UpdateEmailService(EmailServices model)
        {
            return Table.Update(model) ? 1 : 0;
        }
    }
}
