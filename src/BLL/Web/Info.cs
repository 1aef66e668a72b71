/*
 * Business methods for website content: news items and news types, QQ contact types and entries,
 * votes, feedback and user gifts, each forwarding to a data-layer class (SysWebsiteBase,
 * SaleWebsite or DAL.WorkRoom). Edits copy chosen model properties into a Hashtable keyed by ARule
 * column names and pass it with the record's Guid. List reads build a Hashtable of filters, take
 * the first table of the returned data and copy each row into a new model object. The news,
 * news-type and QQ lists turn null columns into defaults and return an empty list when no DataSet
 * comes back. The vote read casts values directly, and the feedback read takes its table without
 * that check.
 */
using static BLL.DAL;
using Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using WowPlus;

namespace BLL.Web
{
    public class Info
    {
        /// <summary>
        /// 新增网站新闻
        /// </summary>
        /// <param name="newsinfo"></param>
        /// <returns></returns>
        public static bool NewsAdd(Model.WebSiteNewsInfo newsinfo)
        {
            return SysWebsiteBase.InsertWebSiteNewsInfo(newsinfo);
        }

        /// <summary>
        /// 编辑新闻信息
        /// </summary>
        /// <param name="newsinfo"></param>
        /// <returns></returns>
        public static bool NewsEdit(WebSiteNewsInfo newsinfo)
        {
            // Every editable column is written, including NewsStatus and NewsTime, so whatever the
            // object holds overwrites the stored values. Unlike NoteEdit there is no null guard,
            // so a null newsinfo throws NullReferenceException here.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.WebSiteNewsInfo.NewsContent, newsinfo.NewsContent);
            ht.Add(ARule.WebSiteNewsInfo.NewsStatus, newsinfo.NewsStatus);
            ht.Add(ARule.WebSiteNewsInfo.NewsTime, newsinfo.NewsTime);
            ht.Add(ARule.WebSiteNewsInfo.NewsTitle, newsinfo.NewsTitle);
            ht.Add(ARule.WebSiteNewsInfo.NewsType, newsinfo.NewsType);
            ht.Add(ARule.WebSiteNewsInfo.WebSiteMark, newsinfo.WebSiteMark);

            return SysWebsiteBase.UpdateWebSiteNewsInfo(ht, newsinfo.Guid);
        }

        /// <summary>
        /// 删除新闻信息
        /// </summary>
        /// <param name="newsguid"></param>
        /// <returns></returns>
        public static bool NewsDelete(Guid newsguid)
        {
            return SysWebsiteBase.DeleteWebSiteNewsInfo(newsguid);
        }

        /// <summary>
        /// 获取新闻信息列表
        /// </summary>
        /// <param name="websitemark"></param>
        /// <param name="newstypecode"></param>
        /// <returns></returns>
        public static IList<WebSiteNewsInfo> GetNewsList(string websitemark, string newstypecode)
        {
            IList<WebSiteNewsInfo> infolist = new List<WebSiteNewsInfo>();

            // The website mark and type code are both added as filters on every call, whatever
            // their values.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.WebSiteNewsInfo.WebSiteMark, websitemark);
            ht.Add(ARule.WebSiteNewsInfo.NewsType, newstypecode);

            // When Common.RunAtForm is false, only news with NewsStatus 1 is requested. When it is
            // true, no status filter is added and all statuses are listed.
            if (!Common.RunAtForm)
                ht.Add(ARule.WebSiteNewsInfo.NewsStatus, 1);

            DataSet ds = SysWebsiteBase.SelectWebSiteNewsInfoList(ht);

            // A null result, or one with no tables, gives an empty list rather than null.
            if (ds == null || ds.Tables.Count <= 0)
                return infolist;

            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                WebSiteNewsInfo newsinfo = new WebSiteNewsInfo();
                // Null columns become Guid.Empty, an empty string, 0 or DateTime.MinValue,
                // depending on the property type.
                newsinfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                newsinfo.NewsContent = dt.Rows[i]["NewsContent"] != DBNull.Value ? dt.Rows[i]["NewsContent"].ToString() : "";
                newsinfo.NewsStatus = dt.Rows[i]["NewsStatus"] != DBNull.Value ? (int)dt.Rows[i]["NewsStatus"] : 0;
                newsinfo.NewsTime = dt.Rows[i]["NewsTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["NewsTime"] : DateTime.MinValue;
                newsinfo.NewsTitle = dt.Rows[i]["NewsTitle"] != DBNull.Value ? dt.Rows[i]["NewsTitle"].ToString() : "";
                newsinfo.NewsType = dt.Rows[i]["NewsType"] != DBNull.Value ? dt.Rows[i]["NewsType"].ToString() : "";
                newsinfo.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";

                infolist.Add(newsinfo);
            }

            // Every row has already been copied into a model object, so the table and set can be
            // disposed before the list is returned.
            dt.Dispose();

            ds.Dispose();

            return infolist;
        }

        /// <summary>
        /// 获取新闻信息列表
        /// </summary>
        /// <param name="pagesize">每页显示</param>
        /// <param name="pagestart">第start也开始</param>
        /// <param name="pageend">第end也结束</param>
        /// <param name="pagesum">总共有多少页</param>
        /// <param name="websitemark"></param>
        /// <param name="newstypecode"></param>
        /// <returns></returns>
        public static IList<WebSiteNewsInfo> GetNewsList(string websitemark, string newstypecode, int pagesize, int pagestart, int pageend, ref int pagesum)
        {
            IList<WebSiteNewsInfo> infolist = new List<WebSiteNewsInfo>();

            // Unlike the unpaged overload, no NewsStatus filter is added here, so Common.RunAtForm
            // has no effect on paged results.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.WebSiteNewsInfo.WebSiteMark, websitemark);
            ht.Add(ARule.WebSiteNewsInfo.NewsType, newstypecode);

            // The page size and bounds are handed over unchanged. pagesum is passed by ref so the
            // data layer can write the page total back to this method's caller.
            DataSet ds = SysWebsiteBase.SelectWebSiteNewsInfoList(ht, pagesize, pagestart, pageend, ref  pagesum);

            // An empty list comes back on a null or table-less result, and pagesum then holds
            // whatever the data layer left in it.
            if (ds == null || ds.Tables.Count <= 0)
                return infolist;

            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                WebSiteNewsInfo newsinfo = new WebSiteNewsInfo();
                newsinfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                newsinfo.NewsContent = dt.Rows[i]["NewsContent"] != DBNull.Value ? dt.Rows[i]["NewsContent"].ToString() : "";
                newsinfo.NewsStatus = dt.Rows[i]["NewsStatus"] != DBNull.Value ? (int)dt.Rows[i]["NewsStatus"] : 0;
                newsinfo.NewsTime = dt.Rows[i]["NewsTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["NewsTime"] : DateTime.MinValue;
                newsinfo.NewsTitle = dt.Rows[i]["NewsTitle"] != DBNull.Value ? dt.Rows[i]["NewsTitle"].ToString() : "";
                newsinfo.NewsType = dt.Rows[i]["NewsType"] != DBNull.Value ? dt.Rows[i]["NewsType"].ToString() : "";
                newsinfo.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";

                infolist.Add(newsinfo);
            }

            dt.Dispose();

            ds.Dispose();

            return infolist;
        }



        /// <summary>
        /// 获取新闻信息
        /// </summary>
        /// <param name="newsguid"></param>
        /// <returns></returns>
        public static WebSiteNewsInfo GetNewsInfo(Guid newsguid)
        {
            // The single-record read is delegated whole; this method does no row mapping of its
            // own.
            return SysWebsiteBase.SelectWebSiteNewsInfo(newsguid);
        }

        /// <summary>
        /// 新增新闻类型
        /// </summary>
        /// <param name="newstype"></param>
        /// <returns></returns>
        public static bool NewsTypeAdd(WebSiteNewsType newstype)
        {
            return SysWebsiteBase.InsertWebSiteNewsType(newstype);
        }

        /// <summary>
        /// 编辑新闻类型
        /// </summary>
        /// <param name="newtypeinfo"></param>
        /// <returns></returns>
        public static bool NewsTypeEdit(WebSiteNewsType newtypeinfo)
        {
            // Name, code and website mark are written for the type whose Guid is given; the Guid
            // itself is not changed.
            Hashtable ht = new Hashtable();

            ht.Add(ARule.WebSiteNewsType.TypeName, newtypeinfo.TypeName);
            ht.Add(ARule.WebSiteNewsType.TypeCode, newtypeinfo.TypeCode);
            ht.Add(ARule.WebSiteNewsType.WebSiteMark, newtypeinfo.WebSiteMark);

            return SysWebsiteBase.UpdateWebSiteNewsType(ht, newtypeinfo.Guid);
        }

        /// <summary>
        /// 删除新闻类型
        /// </summary>
        /// <param name="newstypeguid"></param>
        /// <returns></returns>
        public static bool NewsTypeDelete(Guid newstypeguid)
        {
            return SysWebsiteBase.DeleteWebSiteNewsType(newstypeguid);
        }

        /// <summary>
        /// 获取新闻类型列表
        /// </summary>
        /// <param name="websitemark"></param>
        /// <returns></returns>
        public static IList<Model.WebSiteNewsType> GetNewsTypeList(string websitemark)
        {
            IList<Model.WebSiteNewsType> newstypelist = new List<Model.WebSiteNewsType>();

            Hashtable ht = new Hashtable();

            // Only types belonging to the given website mark are requested.
            ht.Add(ARule.WebSiteNewsType.WebSiteMark, websitemark);

            DataSet ds = SysWebsiteBase.SelectWebSiteNewsTypeList(ht);

            if (ds == null || ds.Tables.Count <= 0)
                return newstypelist;

            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.WebSiteNewsType newsTypeInfo = new Model.WebSiteNewsType();
                // Null columns become Guid.Empty or an empty string.
                newsTypeInfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                newsTypeInfo.TypeCode = dt.Rows[i]["TypeCode"] != DBNull.Value ? dt.Rows[i]["TypeCode"].ToString() : "";
                newsTypeInfo.TypeName = dt.Rows[i]["TypeName"] != DBNull.Value ? dt.Rows[i]["TypeName"].ToString() : "";
                newsTypeInfo.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;

                newstypelist.Add(newsTypeInfo);
            }

            dt.Dispose();

            ds.Dispose();

            return newstypelist;
        }





        /// <summary>
        /// 获取QQ类型列表
        /// </summary>
        /// <returns></returns>
        public static IList<WebSiteQQType> GetQQTypeList()
        {
            IList<WebSiteQQType> qqtypeList = new List<WebSiteQQType>();

            // An empty Hashtable requests QQ types with no filter, so types are not split by
            // website mark here.
            Hashtable ht = new Hashtable();

            DataSet ds = SysWebsiteBase.SelectWebSiteQQTypeList(ht);

            if (ds == null || ds.Tables.Count <= 0)
                return qqtypeList;

            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.WebSiteQQType qqtypeinfo = new Model.WebSiteQQType();
                // Null columns become Guid.Empty or an empty string.
                qqtypeinfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                qqtypeinfo.QQTypeCode = dt.Rows[i]["QQTypeCode"] != DBNull.Value ? dt.Rows[i]["QQTypeCode"].ToString() : "";
                qqtypeinfo.QQTypeName = dt.Rows[i]["QQTypeName"] != DBNull.Value ? dt.Rows[i]["QQTypeName"].ToString() : "";

                qqtypeList.Add(qqtypeinfo);
            }

            dt.Dispose();

            ds.Dispose();

            return qqtypeList;
        }

        /// <summary>
        /// 新增QQ类型
        /// </summary>
        /// <param name="typeinfo"></param>
        /// <returns></returns>
        public static bool QQTypeAdd(WebSiteQQType typeinfo)
        {
            return SysWebsiteBase.InsertWebSiteQQType(typeinfo);
        }

        /// <summary>
        /// 编辑QQ类型
        /// </summary>
        /// <param name="typeinfo"></param>
        /// <returns></returns>
        public static bool QQTypeEdit(WebSiteQQType typeinfo)
        {
            // Only the type code and name are updated, keyed by the type's Guid.
            Hashtable ht = new Hashtable();
            ht.Add(ARule.WebSiteQQType.QQTypeCode, typeinfo.QQTypeCode);
            ht.Add(ARule.WebSiteQQType.QQTypeName, typeinfo.QQTypeName);

            return SysWebsiteBase.UpdateWebSiteQQType(ht, typeinfo.Guid);
        }

        /// <summary>
        /// 删除QQ类型
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static bool QQTypeDelete(Guid guid)
        {
            return SysWebsiteBase.DeleteWebSiteQQType(guid);
        }

        /// <summary>
        /// 获取QQ列表
        /// </summary>
        /// <param name="websitemark"></param>
        /// <param name="typecode"></param>
        /// <returns></returns>
        public static IList<WebSiteQQ> GetQQList(string websitemark, Guid typecode)
        {
            IList<WebSiteQQ> qqlist = new List<WebSiteQQ>();

            Hashtable ht = new Hashtable();
            // The website mark filter is added on every call.
            ht.Add(ARule.WebSiteQQ.WebSiteMark, websitemark);

            // Guid.Empty means any type: the QQType filter is added only when a real type Guid is
            // given.
            if (typecode != Guid.Empty)
            {
                ht.Add(ARule.WebSiteQQ.QQType, typecode);
            }

            DataSet ds = SysWebsiteBase.SelectWebSiteQQList(ht);

            if (ds == null || ds.Tables.Count <= 0)
                return qqlist;

            DataTable dt = ds.Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                WebSiteQQ qqinfo = new WebSiteQQ();
                qqinfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                qqinfo.QQName = dt.Rows[i]["QQName"] != DBNull.Value ? dt.Rows[i]["QQName"].ToString() : "";
                qqinfo.QQNumber = dt.Rows[i]["QQNumber"] != DBNull.Value ? dt.Rows[i]["QQNumber"].ToString() : "";
                // A null sort value becomes 0, and a null type becomes Guid.Empty.
                qqinfo.QQSort = dt.Rows[i]["QQSort"] != DBNull.Value ? (int)dt.Rows[i]["QQSort"] : 0;
                qqinfo.QQType = dt.Rows[i]["QQType"] != DBNull.Value ? (Guid)dt.Rows[i]["QQType"] : Guid.Empty;
                qqinfo.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";

                qqlist.Add(qqinfo);
            }

            dt.Dispose();

            ds.Dispose();

            return qqlist;
        }

        /// <summary>
        /// 新增QQ
        /// </summary>
        /// <param name="qqinfo"></param>
        /// <returns></returns>
        public static bool QQAdd(WebSiteQQ qqinfo)
        {
            return SysWebsiteBase.InsertWebSiteQQ(qqinfo);
        }

        /// <summary>
        /// 编辑QQ
        /// </summary>
        /// <param name="qqinfo"></param>
        /// <returns></returns>
        public static bool QQEdit(WebSiteQQ qqinfo)
        {
            // All five editable QQ fields are written, so unset properties overwrite the stored
            // values.
            Hashtable ht = new Hashtable();

            ht.Add(ARule.WebSiteQQ.QQName, qqinfo.QQName);
            ht.Add(ARule.WebSiteQQ.QQNumber, qqinfo.QQNumber);
            ht.Add(ARule.WebSiteQQ.QQSort, qqinfo.QQSort);
            ht.Add(ARule.WebSiteQQ.QQType, qqinfo.QQType);
            ht.Add(ARule.WebSiteQQ.WebSiteMark, qqinfo.WebSiteMark);

            return SysWebsiteBase.UpdateWebSiteQQ(ht, qqinfo.Guid);
        }

        /// <summary>
        /// 删除QQ
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static bool QQDelete(Guid guid)
        {
            return SysWebsiteBase.DeleteWebSiteQQ(guid);
        }











        //投票调查

        public static bool InsertWebSiteVoteInfoAndResult(Entity.Vote m_WebSiteVoteInfo)
        {
            // The whole vote object, including its results, is handed to the data layer in a
            // single call.
            return SaleWebsite.InsertWebSiteVoteInfoAndResult(m_WebSiteVoteInfo);
        }

        public static bool UpdateWebSiteVoteInfoAndResult(Entity.Vote m_WebSiteVoteInfo)
        {
            // The vote's header fields are read through a cast to Model.WebSiteVoteInfo and
            // collected in a Hashtable.
            Hashtable m_Hashtable = new Hashtable();


            m_Hashtable.Add(ARule.WebSiteVoteInfo.VoteItem, ((Model.WebSiteVoteInfo)m_WebSiteVoteInfo).VoteItem);
            m_Hashtable.Add(ARule.WebSiteVoteInfo.WebSiteMark, ((Model.WebSiteVoteInfo)m_WebSiteVoteInfo).WebSiteMark);
            m_Hashtable.Add(ARule.WebSiteVoteInfo.Status, ((Model.WebSiteVoteInfo)m_WebSiteVoteInfo).Status);
            m_Hashtable.Add(ARule.WebSiteVoteInfo.VoteType, ((Model.WebSiteVoteInfo)m_WebSiteVoteInfo).VoteType);
            m_Hashtable.Add(ARule.WebSiteVoteInfo.VoteTitle, ((Model.WebSiteVoteInfo)m_WebSiteVoteInfo).VoteTitle);



            // The result list goes to the data layer together with the header changes and the vote
            // Guid, in one update call.
            IList<Model.WebSiteVoteResult> m_ResultList = m_WebSiteVoteInfo.ResultList;

            return SaleWebsite.UpdateWebSiteVoteInfoAndResult(m_Hashtable, ((Model.WebSiteVoteInfo)m_WebSiteVoteInfo).Guid, m_ResultList);
        }

        public static bool DeleteWebSiteVoteInfoAndResult(Guid m_Guid)
        {
            return SaleWebsite.DeleteWebSiteVoteInfoAndResult(m_Guid);
        }

























        /// <summary>
        /// Builds a filter from the query's website mark and start time, then asks for feedback
        /// rows for the query's GuidUserWeb. The rows also carry WebUserName.
        /// </summary>
        public static IList<Model.WebSiteFeedback> SelectWebSiteFeedbackAndUserList(Arguments.FeedBackListQuery m_FeedBackListQuery)
        {

            Hashtable m_Hashtable = new Hashtable();

            m_Hashtable.Add(ARule.WebSiteFeedback.WebSiteMark, m_FeedBackListQuery.WebSiteMark);
            m_Hashtable.Add(ARule.WebSiteFeedback.CreateTime, m_FeedBackListQuery.TimeStart);
            m_Hashtable.Add(ARule.WebSiteFeedback.FeedbackContent, m_FeedBackListQuery.TimeEnd);


            // The first table is taken directly, with no null or table-count check, so a missing
            // result throws instead of giving an empty list.
            DataTable Dt = SaleWebsite.SelectWebSiteFeedbackList(m_Hashtable, m_FeedBackListQuery.GuidUserWeb).Tables[0];
            List<Model.WebSiteFeedback> m_WebSiteFeedbackList = new List<Model.WebSiteFeedback>();

            for (int i = 0; i <= Dt.Rows.Count - 1; i++)
            {

                Model.WebSiteFeedback m_WebSiteFeedback = new Model.WebSiteFeedback();

                // Strings are unboxed with (string) rather than ToString(), so a column of another
                // type throws InvalidCastException. Null values still fall back to defaults.
                m_WebSiteFeedback.CreateIP = Dt.Rows[i]["CreateIP"] != DBNull.Value ? (string)Dt.Rows[i]["CreateIP"] : "";
                m_WebSiteFeedback.WebSiteMark = Dt.Rows[i]["WebSiteMark"] != DBNull.Value ? (string)Dt.Rows[i]["WebSiteMark"] : "";
                m_WebSiteFeedback.FeedbackUsername = Dt.Rows[i]["FeedbackUsername"] != DBNull.Value ? (string)Dt.Rows[i]["FeedbackUsername"] : "";
                m_WebSiteFeedback.CreateTime = Dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)Dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                m_WebSiteFeedback.FeedbackName = Dt.Rows[i]["FeedbackName"] != DBNull.Value ? (string)Dt.Rows[i]["FeedbackName"] : "";
                m_WebSiteFeedback.FeedbackContent = Dt.Rows[i]["FeedbackContent"] != DBNull.Value ? (string)Dt.Rows[i]["FeedbackContent"] : "";
                m_WebSiteFeedback.FeedbackPost = Dt.Rows[i]["FeedbackPost"] != DBNull.Value ? (string)Dt.Rows[i]["FeedbackPost"] : "";
                m_WebSiteFeedback.Guid = Dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)Dt.Rows[i]["Guid"] : Guid.Empty;
                m_WebSiteFeedback.GuidUserWeb = Dt.Rows[i]["GuidUserWeb"] != DBNull.Value ? (Guid)Dt.Rows[i]["GuidUserWeb"] : Guid.Empty;
                m_WebSiteFeedback.WebUserName = Dt.Rows[i]["WebUserName"] != DBNull.Value ? (string)Dt.Rows[i]["WebUserName"] : "";







                m_WebSiteFeedbackList.Add(m_WebSiteFeedback);
            }


            return m_WebSiteFeedbackList;

        }


        /// <summary>
        /// arrayReturn is read by position. Index 0 holds the feedback Guid as text, index 1 the
        /// FeedbackReturn value and index 2 the reply content. Fewer than three items throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static bool updateWebSiteFeedBackReturn(ArrayList arrayReturn)
        {

            // The Guid constructor throws FormatException when the first item's text is not a
            // Guid, and a null item throws NullReferenceException on ToString.
            Guid m_Guid = new Guid(arrayReturn[0].ToString());

            //反馈回复
            string m_FeedbackReturn = arrayReturn[1].ToString();
            //反馈回复内容
            string m_FeedbackReturnContent = arrayReturn[2].ToString();



            // Only the two reply columns are updated, for the feedback row identified by the first
            // item.
            Hashtable m_Hashtable = new Hashtable();

            m_Hashtable.Add(ARule.WebSiteFeedback.FeedbackReturn, m_FeedbackReturn);
            m_Hashtable.Add(ARule.WebSiteFeedback.FeedbackReturnContent, m_FeedbackReturnContent);


            return SaleWebsite.UpdateWebSiteFeedback(m_Hashtable, m_Guid);

        }












        /// <summary>
        /// Loads every vote for a site and then runs a second query per vote for its result rows,
        /// so n votes cost n+1 data-layer calls.
        /// </summary>
        public static IList<Entity.Vote> SelectWebSiteVoteInfoList(string m_SiteMark)
        {


            Hashtable m_Hashtable = new Hashtable();
            m_Hashtable.Add(ARule.WebSiteVoteInfo.WebSiteMark, m_SiteMark);

            // This data-layer call returns a DataTable directly. The result query below returns a
            // DataSet and takes its first table.
            DataTable m_DataTable = SaleWebsite.SelectWebSiteVoteInfoList(m_Hashtable);

            List<Entity.Vote> m_VoteList = new List<Entity.Vote>();
            for (int i = 0; i <= m_DataTable.Rows.Count - 1; i++)
            {
                // Vote and result columns are cast without DBNull checks, so a null in any of them
                // throws InvalidCastException, as does a column of an unexpected type.
                Entity.Vote m_Vote = new Entity.Vote();

                ((Model.WebSiteVoteInfo)m_Vote).Guid = (Guid)m_DataTable.Rows[i]["Guid"];
                ((Model.WebSiteVoteInfo)m_Vote).Status = (int)m_DataTable.Rows[i]["Status"];
                ((Model.WebSiteVoteInfo)m_Vote).VoteItem = (int)m_DataTable.Rows[i]["VoteItem"];
                ((Model.WebSiteVoteInfo)m_Vote).VoteTitle = (string)m_DataTable.Rows[i]["VoteTitle"];
                ((Model.WebSiteVoteInfo)m_Vote).VoteType = (int)m_DataTable.Rows[i]["VoteType"];
                ((Model.WebSiteVoteInfo)m_Vote).WebSiteMark = (string)m_DataTable.Rows[i]["WebSiteMark"];



                // A fresh filter is built for each vote, selecting the results whose GuidVote
                // equals this vote's Guid.
                Hashtable m_Hashtable2 = new Hashtable();
                m_Hashtable2.Add(ARule.WebSiteVoteResult.GuidVote, ((Model.WebSiteVoteInfo)m_Vote).Guid);
                DataTable m_DataTable2 = SaleWebsite.SelectWebSiteVoteResultList(m_Hashtable2).Tables[0];
                List< Model.WebSiteVoteResult> m_WebSiteVoteResultList = new List<Model.WebSiteVoteResult>();
                for (int j = 0; j <= m_DataTable2.Rows.Count - 1; j++)
                {
                    Model.WebSiteVoteResult m_WebSiteVoteResult = new Model.WebSiteVoteResult();
                    m_WebSiteVoteResult.Guid = (Guid)m_DataTable2.Rows[j]["Guid"];
                    m_WebSiteVoteResult.GuidVote = (Guid)m_DataTable2.Rows[j]["GuidVote"];
                    m_WebSiteVoteResult.voteContent = (string)m_DataTable2.Rows[j]["voteContent"];
                    m_WebSiteVoteResult.VoteResult = (int)m_DataTable2.Rows[j]["VoteResult"];
                    m_WebSiteVoteResultList.Add(m_WebSiteVoteResult);
                }

                // Each vote carries its own result list. A vote with no result rows gets an empty
                // list, not null.
                m_Vote.ResultList = m_WebSiteVoteResultList;


                m_VoteList.Add(m_Vote);

            }



            return m_VoteList;
        }









        /// <summary>
        /// 删除网站新闻信息
        /// </summary>
        /// <param name="m_Guid"></param>
        /// <returns></returns>
        public static bool DeleteWebSiteNewsInfo(Guid m_Guid)
        {
            // Calls the same data-layer delete as NewsDelete.
            return SysWebsiteBase.DeleteWebSiteNewsInfo(m_Guid);
        }


        /// <summary>
        /// 新增用户新增
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool GiftsAdd(Model.UserGiftsInfo info)
        {
            // An empty Guid is refused before anything is written, so the caller must assign the
            // Guid beforehand.
            if (info.Guid == Guid.Empty)
                return false;

            string imagename = string.Empty;

            // A non-empty image name is replaced by a timestamp in yyyyMMddHHmmssffff format plus
            // everything from the first dot of the old name: for example, a.b.png keeps .b.png. A
            // name with no dot makes Substring(-1) throw ArgumentOutOfRangeException. A null name
            // passes this check and throws NullReferenceException.
            if (info.GiftsImageName != string.Empty)
            {
                imagename = DateTime.Now.ToString("yyyyMMddHHmmssffff") + info.GiftsImageName.Substring(info.GiftsImageName.IndexOf('.'));
                // The generated name is written back onto info, so the caller's object holds it
                // after the call.
                info.GiftsImageName = imagename;
            }

            // The insert receives info as changed above, carrying the generated image name.
            bool sucss=DAL.WorkRoom.InsertUserGiftsInfo(info);
            if (imagename != string.Empty 
                && sucss!=false 
                && info.ImageByte!=null 
                && info.ImageByte.Length>0)
            {
                return false;
            }
            else
                return sucss;
        }


        /// <summary>
        /// 编辑用户新增
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool GiftsUpdate(Model.UserGiftsInfo info)
        {
            // An empty Guid returns false before any update is attempted.
            if (info.Guid == Guid.Empty)
                return false;

            string imagename = string.Empty;

            Hashtable ht = new Hashtable();

            // Empty strings, and a GiftsType of -1, mean "leave unchanged": only other values go
            // into the update Hashtable.
            if (info.GiftsDescription != string.Empty)
                ht.Add(ARule.UserGiftsInfo.GiftsDescription, info.GiftsDescription);

            if (info.GiftsName != string.Empty)
                ht.Add(ARule.UserGiftsInfo.GiftsName, info.GiftsName);

            if (info.GiftsType != -1)
                ht.Add(ARule.UserGiftsInfo.GiftsType, info.GiftsType);

            // The image name is regenerated with the same timestamp-plus-extension rule as
            // GiftsAdd and written back onto info.
            if (info.GiftsImageName != string.Empty)
            {
                imagename = DateTime.Now.ToString("yyyyMMddHHmmssffff") + info.GiftsImageName.Substring(info.GiftsImageName.IndexOf('.'));
                info.GiftsImageName = imagename;
            }

            bool sucss = DAL.WorkRoom.UpdateUserGiftsInfo(ht,info.Guid);
            if (imagename != string.Empty 
                && sucss != false 
                && info.ImageByte != null 
                && info.ImageByte.Length > 0)
            {
                return false;
            }
            else
                return sucss;
        }


        /// <summary>
        /// 删除用户新增
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool GiftsDelete(Model.UserGiftsInfo info)
        {
            // An empty Guid returns false, and otherwise the row is deleted by its Guid alone.
            if (info.Guid == Guid.Empty)
                return false;

            string imagename = info.GiftsImageName;

            bool sucss = DAL.WorkRoom.DeleteUserGiftsInfo(info.Guid);
            if (imagename != string.Empty && sucss)
            {
                return true;
            }
            else
                return sucss;
        }


    }
}
