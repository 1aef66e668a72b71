/*
 * Handles site feedback and votes. A vote is a WebSiteVoteInfo row with WebSiteVoteResult rows
 * tied to it by GuidVote; every write of a vote together with its results goes through
 * InsertResults, which stamps each result with the vote's key before inserting it. Deleting or
 * replacing a vote's results removes them by GuidVote. Feedback is inserted, listed under two
 * filter schemes, and answered by storing the replying operator's name.
 */
using System;
using DAL.Database;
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
            // Results are removed by their vote key before the vote itself; DeleteWebSiteVoteInfo
            // removes only the vote row.
            Connection.Execute("DELETE FROM WebSiteVoteResult WHERE GuidVote = @p0", m_Guid);
            return Table.Delete<WebSiteVoteInfo>(m_Guid);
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
            // the vote's own columns go to WebSiteVoteInfo
            WebSiteVoteInfo info = new WebSiteVoteInfo();
            Table.Copy(vote, info);
            return Table.Insert(info);
        }
        public bool InsertWebSiteVoteInfo(WebSiteVoteInfo vote)
        {
            return Table.Insert(vote);
        }

        public bool InsertWebSiteVoteInfoAndResult(Vote m_WebSiteVoteInfo)
        {
            // The && inserts the results only when the vote was inserted, under the vote's Guid,
            // which nothing here assigns.
            return InsertWebSiteVoteInfo(m_WebSiteVoteInfo) && InsertResults(m_WebSiteVoteInfo.Guid, m_WebSiteVoteInfo.ResultList);
        }

        public bool InsertWebSiteVoteResult(WebSiteVoteResult resultinfo)
        {
            return Table.Insert(resultinfo);
        }

        /// <summary>
        /// An empty GuidUserWeb becomes null, so it is passed to AndIf just as an absent Hashtable
        /// value would be; the user name falls back to the one stored on the feedback when no login
        /// row matches.
        /// </summary>
        public DataSet SelectWebSiteFeedbackList(Hashtable m_Hashtable, Guid GuidUserWeb)
        {
            // the caller sends the time range under CreateTime (start) and FeedbackContent (end); the
            // web user's name comes from his login
            return new Sql().AndIf("f.WebSiteMark = {0}", m_Hashtable[ARule.WebSiteFeedback.WebSiteMark])
                .AndIf("f.CreateTime >= {0}", m_Hashtable[ARule.WebSiteFeedback.CreateTime]).AndIf("f.CreateTime <= {0}", m_Hashtable[ARule.WebSiteFeedback.FeedbackContent])
                .AndIf("f.GuidUserWeb = {0}", GuidUserWeb == Guid.Empty ? null : (object)GuidUserWeb)
                .Set("SELECT f.CreateIP, f.WebSiteMark, f.FeedbackUsername, f.CreateTime, f.FeedbackName, f.FeedbackContent, f.FeedbackPost, f.Guid, f.GuidUserWeb,"
                + " IFNULL(l.Username, f.WebUserName) AS WebUserName FROM WebSiteFeedback f LEFT JOIN UserWebLogin l ON l.Guid = f.GuidUserWeb", "ORDER BY f.CreateTime DESC");
        }

        public DataSet SelectWebSiteFeedbackList(Hashtable htArgs)
        {
            // TimeStart and TimeEnd bound CreateTime; Username is the replying operator
            Hashtable where = (Hashtable)htArgs.Clone();
            where.Remove(ARule.WebSiteFeedback.TimeStart);
            where.Remove(ARule.WebSiteFeedback.TimeEnd);
            // The time keys are taken out of a clone, so the caller's Hashtable keeps them and
            // Equal does not compare them; they are applied as a range instead.
            return new Sql().Equal(where, "Username", "FeedbackUsername = {0}").AndIf("CreateTime >= {0}", htArgs[ARule.WebSiteFeedback.TimeStart])
                .AndIf("CreateTime <= {0}", htArgs[ARule.WebSiteFeedback.TimeEnd]).Set("SELECT * FROM WebSiteFeedback");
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
            // the replying operator (Username) is kept as FeedbackUsername, which the lists read
            return Table.Update<WebSiteFeedback>(Sql.Columns(m_Hashtable, "Username", "FeedbackUsername"), m_Guid);
        }

        public bool UpdateWebSiteVoteInfo(Hashtable ht, Guid Guid)
        {
            // the keys' ARule type names the table: a vote's results are counted through here too
            foreach (object key in ht.Keys)
                if (key is ARule.WebSiteVoteResult) return Table.Update<WebSiteVoteResult>(ht, Guid);
            // When no key is of the result rule type, the vote's own row is updated.
            return Table.Update<WebSiteVoteInfo>(ht, Guid);
        }

        public bool UpdateWebSiteVoteInfoAndResult(Hashtable m_Hashtable, Guid Guid, IList<WebSiteVoteResult> m_ResultList)
        {
            // the vote's columns, and the list (when given) replaces its results
            if (!Table.Update<WebSiteVoteInfo>(m_Hashtable, Guid)) return false;
            // A null list keeps the stored results; an empty list deletes them all and inserts
            // none.
            if (m_ResultList == null) return true;
            Connection.Execute("DELETE FROM WebSiteVoteResult WHERE GuidVote = @p0", Guid);
            return InsertResults(Guid, m_ResultList);
        }

        private static bool InsertResults(Guid vote, IList<WebSiteVoteResult> results)
        {
            // A null list counts as empty; the first failed insert returns false and leaves the
            // results already inserted.
            if (results != null)
                foreach (WebSiteVoteResult result in results)
                {
                    // The key is set on the caller's result objects.
                    result.GuidVote = vote;
                    if (!Table.Insert(result)) return false;
                }
            return true;
        }
    }
}
