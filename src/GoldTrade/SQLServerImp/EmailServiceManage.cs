using System;
using System.Collections.Generic;
using Model;

namespace SQLServerImp
{
    public class EmailServiceManage
    {
        public int AddEmailService(EmailServices model)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public int DeleteEmailService(Guid Eguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public EmailServices GetModel(string websitemark)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
        public EmailServices GetModel(Guid websitemark)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public List<EmailServices> GetServiceList()
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public int UpdateEmailService(EmailServices model)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
    }
}
