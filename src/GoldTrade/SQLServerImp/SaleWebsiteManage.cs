using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Entity;
using Model;

namespace SQLServerImp
{
    public class SaleWebsiteManage
    {
        public bool DeleteWebSiteVoteInfo(Guid voteguid)
        {
            return Table.Delete<WebSiteVoteInfo>(voteguid);
        }

        public bool DeleteWebSiteVoteInfoAndResult(Guid m_Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public bool DeleteWebSiteVoteResult(Guid resultguid)
        {
            return Table.Delete<WebSiteVoteResult>(resultguid);
        }

        public bool InsertWebSiteFeedback(WebSiteFeedback feedbackinfo)
        {
            return Table.Insert(feedbackinfo);
        }

        public bool InsertWebSiteVoteInfo(Vote vote)
        {
            return Table.Insert(vote);
        }
        public bool InsertWebSiteVoteInfo(WebSiteVoteInfo vote)
        {
            return Table.Insert(vote);
        }

        public bool InsertWebSiteVoteInfoAndResult(Vote m_WebSiteVoteInfo)
        {
            return Table.Insert(m_WebSiteVoteInfo);
        }

        public bool InsertWebSiteVoteResult(WebSiteVoteResult resultinfo)
        {
            return Table.Insert(resultinfo);
        }

        public DataSet SelectWebSiteFeedbackList(Hashtable m_Hashtable, Guid GuidUserWeb)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }

        public DataSet SelectWebSiteFeedbackList(Hashtable htArgs)
        {
            return Table.List<WebSiteFeedback>(htArgs);
        }

        public DataTable SelectWebSiteVoteInfoList(Hashtable m_Hashtable)
        {
            return Table.List<WebSiteVoteInfo>(m_Hashtable).Tables[0];
        }

        public WebSiteVoteResult SelectWebSiteVoteResult(Guid guid)
        {
            return Table.Select<WebSiteVoteResult>(guid);
        }

        public DataSet SelectWebSiteVoteResultList(Hashtable m_Hashtable2)
        {
            return Table.List<WebSiteVoteResult>(m_Hashtable2);
        }

        public bool UpdateWebSiteFeedback(Hashtable m_Hashtable, Guid m_Guid)
        {
            return Table.Update<WebSiteFeedback>(m_Hashtable, m_Guid);
        }

        public bool UpdateWebSiteVoteInfo(Hashtable ht, Guid Guid)
        {
            return Table.Update<WebSiteVoteInfo>(ht, Guid);
        }

        public bool UpdateWebSiteVoteInfoAndResult(Hashtable m_Hashtable, Guid Guid, IList<WebSiteVoteResult> m_ResultList)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
    }
}
