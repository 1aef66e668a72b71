/*
 * Comment handles website surveys, their answer options and user feedback through SysWebsite.
 * Writes build hashtables keyed by ARule constants or pass entity objects straight to insert
 * calls. Reads turn DataTable or DataSet rows into entities, replacing DBNull with defaults and
 * returning an empty list when no table comes back. DoVote reads each chosen option, adds one to
 * its count and writes it back through ResultEdit, so ResultEdit decides which fields a vote
 * rewrites.
 */
using System;
using System.Data;
using System.Collections.Generic;
using static BLL.DAL;
using Model;
using System.Collections;
using Arguments;
using Entity;

namespace BLL.Web
{
    /// <summary>
    /// 留言信息逻辑处理接口
    /// </summary>
    public class Comment
    {
        //调查API
        //添加
        /// <summary>
        /// 添加调查信息
        /// </summary>
        /// <param name="vote">调查类实体对象</param>
        /// <returns>bool|true成功|false失败</returns>
        public static bool VoteAdd(Vote vote)
        {
            //插入WebSiteVoteInfo表
            if (SysWebsite.InsertWebSiteVoteInfo(vote))
            {
                // &= evaluates every insert even after one fails, so all options are attempted;
                // e.g. three options with the second failing still inserts the other two and
                // returns false, while the survey record stays inserted.
                bool boo = true;
                // vote.ResultList must be non-null; an empty list leaves boo true after the survey
                // record is inserted.
                for (int i = 0; i < vote.ResultList.Count; i++)
                {
                    //插入WebSiteVoteResult表
                    boo &= SysWebsite.InsertWebSiteVoteResult(vote.ResultList[i]);
                }
                return boo;
            }
            else
                return false;
        }
        /// <summary>
        /// 添加调查信息
        /// </summary>
        public static bool VoteAdd(WebSiteVoteInfo voteinfo)
        {
            // Inserts only the survey record; its options must be added separately through
            // ResultAdd.
            return SysWebsite.InsertWebSiteVoteInfo(voteinfo);//插入WebSiteVoteInfo表
        }
        //Edit
        /// <summary>
        /// 编辑调查信息
        /// </summary>
        public static bool VoteEdit(WebSiteVoteInfo voteinfo)
        {

            // Only item, title, type and site mark are sent, so Status is not changed by an edit;
            // voteinfo.Guid selects the row.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.WebSiteVoteInfo.VoteItem, voteinfo.VoteItem);
            ht.Add(ARule.WebSiteVoteInfo.VoteTitle, voteinfo.VoteTitle);
            ht.Add(ARule.WebSiteVoteInfo.VoteType, voteinfo.VoteType);
            ht.Add(ARule.WebSiteVoteInfo.WebSiteMark, voteinfo.WebSiteMark);

            return SysWebsite.UpdateWebSiteVoteInfo(ht, voteinfo.Guid);
        }
        //Del
        public static bool VoteDel(Guid voteguid)
        {
            // Passes the survey Guid straight to SysWebsite.DeleteWebSiteVoteInfo.
            return SysWebsite.DeleteWebSiteVoteInfo(voteguid);
        }
        //获取调查信息
        /// <summary>
        /// 获取调查信息list
        /// </summary>
        /// <param name="websitemark">网站标识</param>
        public static IList<WebSiteVoteInfo> GetVoteList(string websitemark, int status)
        {
            IList<WebSiteVoteInfo> list = new List<WebSiteVoteInfo>();

            Hashtable htArgs = new Hashtable();
            // Only WebSiteMark is sent as a filter; the status parameter is applied to the rows
            // read back below.
            htArgs.Add(ARule.WebSiteVoteInfo.WebSiteMark, websitemark);

            // The table is used without a null check, so the select must return a table.
            DataTable dt = SysWebsite.SelectWebSiteVoteInfoList(htArgs);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                WebSiteVoteInfo item = new WebSiteVoteInfo();
                item.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                item.Status = dt.Rows[i]["Status"] != DBNull.Value ? (int)dt.Rows[i]["Status"] : 0;
                item.VoteItem = dt.Rows[i]["VoteItem"] != DBNull.Value ? (int)dt.Rows[i]["VoteItem"] : 0;
                item.VoteTitle = dt.Rows[i]["VoteTitle"] != DBNull.Value ? dt.Rows[i]["VoteTitle"].ToString() : "";
                item.VoteType = dt.Rows[i]["VoteType"] != DBNull.Value ? (int)dt.Rows[i]["VoteType"] : 0;
                item.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";

                // A DBNull Status reads as 0, so asking for status 0 also returns rows whose
                // Status is null.
                if (item.Status == status)
                    list.Add(item);
            }
            // Values are already copied into the items, so the table can be disposed.
            dt.Dispose();
            return list;
        }

        //调查结果API
        //添加
        public static bool ResultAdd(WebSiteVoteResult resultinfo)
        {
            // Passes the entity straight to SysWebsite.InsertWebSiteVoteResult.
            return SysWebsite.InsertWebSiteVoteResult(resultinfo);
        }
        //Edit
        /// <summary>
        /// 编辑结果
        /// </summary>
        public static bool ResultEdit(WebSiteVoteResult resultinfo)
        {
            //编辑
            Hashtable ht = new Hashtable();
            // These three values, keyed by ARule.WebSiteVoteResult, are sent with resultinfo.Guid
            // as the row key, and the update's bool is returned.
            ht.Add(ARule.WebSiteVoteResult.GuidVote, resultinfo.GuidVote);
            ht.Add(ARule.WebSiteVoteResult.voteContent, resultinfo.voteContent);
            ht.Add(ARule.WebSiteVoteResult.VoteResult, resultinfo.VoteResult);

            return SysWebsite.UpdateWebSiteVoteInfo(ht, resultinfo.Guid);
        }
        //Del
        /// <summary>
        /// del
        /// </summary>
        public static bool ResultDel(Guid resultguid)
        {
            // Passes the option Guid straight to SysWebsite.DeleteWebSiteVoteResult.
            return SysWebsite.DeleteWebSiteVoteResult(resultguid);
        }

        //获取结果byvoteguid
        /// <summary>
        /// 获取某个调查信息的结果
        /// </summary>
        public static IList<WebSiteVoteResult> GetResultList(Guid voteguid)
        {
            IList<WebSiteVoteResult> list = new List<WebSiteVoteResult>();

            Hashtable htArgs = new Hashtable();
            // The filter holds only the survey Guid, so every option of that survey is returned.
            htArgs.Add(ARule.WebSiteVoteResult.GuidVote, voteguid);

            DataSet ds = SysWebsite.SelectWebSiteVoteResultList(htArgs);

            // A null dataset or one with no tables gives an empty list rather than null.
            if (ds == null || ds.Tables.Count <= 0)
                return list;

            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                WebSiteVoteResult item = new WebSiteVoteResult();
                item.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                item.GuidVote = dt.Rows[i]["GuidVote"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidVote"] : Guid.Empty;
                item.voteContent = dt.Rows[i]["voteContent"] != DBNull.Value ? dt.Rows[i]["voteContent"].ToString() : "";
                // VoteResult holds the vote count that DoVote increments.
                item.VoteResult = dt.Rows[i]["VoteResult"] != DBNull.Value ? (int)dt.Rows[i]["VoteResult"] : 0;

                list.Add(item);
            }

            dt.Dispose();
            ds.Dispose();
            return list;
        }
        //参与调查
        /// <summary>
        /// 根据结果guid(结果选项)，参与调查
        /// </summary>
        public static bool DoVote(IList<Guid> votedguid)
        {
            // Each Guid costs one read and one write; a Guid listed twice is read and incremented
            // twice, so it gains two votes when both writes succeed.
            for (int i = 0; i < votedguid.Count; i++)
            {
                // Unknown Guids come back null and are skipped without affecting the result.
                WebSiteVoteResult resultinfo = SysWebsite.SelectWebSiteVoteResult(votedguid[i]);
                //检测
                if (resultinfo == null)
                    continue;

                //加分
                resultinfo.VoteResult += 1;

                // The bool from ResultEdit is not checked, so DoVote returns true for every input,
                // including an empty list.
                ResultEdit(resultinfo);
            }
            return true;
        }
        //意见箱API
        /// <summary>
        /// 添加意见反馈
        /// </summary>
        /// <param name="feedbackinfo">意见反馈实体</param>
        /// <returns>bool</returns>
        public static bool FeedbackAdd(WebSiteFeedback feedbackinfo)
        {
            // Passes the entity straight to SysWebsite.InsertWebSiteFeedback.
            return SysWebsite.InsertWebSiteFeedback(feedbackinfo);
        }
        /// <summary>
        /// 意见反馈列表查询,用户自定义查询
        /// </summary> 
        /// <param name="args">意见反馈Search参数Args</param>
        /// <returns>list(意见反馈实体)</returns>
        public static IList<WebSiteFeedback> GetFeedbackList(FeedBackListQuery args)
        {
            IList<WebSiteFeedback> list = new List<WebSiteFeedback>();

            //合成参数
            Hashtable htArgs = new Hashtable();
            // Each criterion is added only when set: a non-empty GuidUserWeb, times other than
            // DateTime.MinValue, a non-empty Username; e.g. only Username "abc" set gives a
            // one-key filter.
            if (args.GuidUserWeb != Guid.Empty)
                htArgs.Add(ARule.WebSiteFeedback.GuidUserWeb, args.GuidUserWeb);

            if (args.TimeEnd != DateTime.MinValue)
                htArgs.Add(ARule.WebSiteFeedback.TimeEnd, args.TimeEnd);

            if (args.TimeStart != DateTime.MinValue)
                htArgs.Add(ARule.WebSiteFeedback.TimeStart, args.TimeStart);

            if (args.Username != null && args.Username != "")
                htArgs.Add(ARule.WebSiteFeedback.Username, args.Username);

            // Unlike Username, WebSiteMark is added whenever it is non-null, so an empty string is
            // still sent as a filter.
            if (args.WebSiteMark != null)
                htArgs.Add(ARule.WebSiteFeedback.WebSiteMark, args.WebSiteMark);

            DataSet ds = SysWebsite.SelectWebSiteFeedbackList(htArgs);
            // A null dataset or one with no tables gives an empty list.
            if (ds == null || ds.Tables.Count <= 0)
                return list;

            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                WebSiteFeedback item = new WebSiteFeedback();
                item.CreateIP = dt.Rows[i]["CreateIP"] != DBNull.Value ? dt.Rows[i]["CreateIP"].ToString() : "";
                item.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                item.FeedbackContent = dt.Rows[i]["FeedbackContent"] != DBNull.Value ? dt.Rows[i]["FeedbackContent"].ToString() : "";
                item.FeedbackName = dt.Rows[i]["FeedbackName"] != DBNull.Value ? dt.Rows[i]["FeedbackName"].ToString() : "";
                item.FeedbackPost = dt.Rows[i]["FeedbackPost"] != DBNull.Value ? dt.Rows[i]["FeedbackPost"].ToString() : "";
                item.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                item.GuidUserWeb = dt.Rows[i]["GuidUserWeb"] != DBNull.Value ? (Guid)dt.Rows[i]["GuidUserWeb"] : Guid.Empty;
                item.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                item.WebUserName = dt.Rows[i]["WebUserName"] != DBNull.Value ? dt.Rows[i]["WebUserName"].ToString() : "";
                item.FeedbackUsername = dt.Rows[i]["FeedbackUsername"] != DBNull.Value ? dt.Rows[i]["FeedbackUsername"].ToString() : "";
                list.Add(item);
            }
            dt.Dispose();
            ds.Dispose();
            return list;
        }
        /// <summary>
        /// 意见反馈回复
        /// </summary> 
        /// <param name="feedbackguid">意见GUID</param>
        /// <param name="postcontent">回复内容</param>
        /// <param name="operater">操作者(Username)</param>
        /// <returns>bool</returns>
        public static bool FeedbackPost(Guid feedbackguid, string postcontent, SysUser operater)
        {
            // The reply text and the operator's Username are written to the feedback row; operater
            // must be non-null or this line throws.
            Hashtable htems = new Hashtable();
            htems.Add(ARule.WebSiteFeedback.FeedbackPost, postcontent);
            htems.Add(ARule.WebSiteFeedback.Username, operater.Username);

            // feedbackguid selects the row to update, and the update's bool is returned.
            return SysWebsite.UpdateWebSiteFeedback(htems, feedbackguid);
        }
    }
}
