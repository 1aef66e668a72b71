using System;
using System.Data;

namespace Weldedor.DAL
{
    /// <summary>
    /// The list work shared by the articles and the FLV movies: a table keyed by ArticleID, with a
    /// class ClassID, a sort order Sort, a home-page flag IsIndex, hits and the time added. A ClassID
    /// argument may list several classes ("3,5,8", as B_aClass.GetClassID gives them).
    /// </summary>
    public abstract class D_ArticleBase
    {
        protected readonly string Table;
        private readonly string[] fields;

        /// <param name="fields">the columns that a Msg array fills, in its order</param>
        protected D_ArticleBase(string table, string[] fields)
        {
            Table = table;
            this.fields = fields;
        }

        protected string Select(string where, string order, int top, int skip)
        {
            return "select * from " + Table + SqlHelper.Where(where) + " order by " + order + " limit " + top + " offset " + skip;
        }

        protected string InClass(string ClassID)
        {
            return "ClassID in (" + SqlHelper.Ids(ClassID) + ")";
        }

        protected DataRow GetRow(string articleID)
        {
            return SqlHelper.Row("select * from " + Table + " where ArticleID=@p0", articleID);
        }

        public bool Create(string[] Msg)
        {
            object[] values = new object[fields.Length + 1];
            Array.Copy(Msg, values, fields.Length);
            values[fields.Length] = DateTime.Now;
            string marks = "@p0";
            for (int i = 1; i <= fields.Length; i++)
                marks += ",@p" + i;
            return SqlHelper.Execute("insert into " + Table + " (" + string.Join(",", fields) + ",AddTime) values (" + marks + ")", values) > 0;
        }

        public bool Update(string[] Msg, string articleID)
        {
            object[] values = new object[fields.Length + 1];
            Array.Copy(Msg, values, fields.Length);
            values[fields.Length] = articleID;
            string sets = "";
            for (int i = 0; i < fields.Length; i++)
                sets += (i == 0 ? "" : ",") + fields[i] + "=@p" + i;
            return SqlHelper.Execute("update " + Table + " set " + sets + " where ArticleID=@p" + fields.Length, values) > 0;
        }

        public bool DeleteRec(string articleID)
        {
            return SqlHelper.Execute("delete from " + Table + " where ArticleID=@p0", articleID) > 0;
        }

        /// <summary>One more hit.</summary>
        public bool UpDateRec(string articleID)
        {
            return SqlHelper.Execute("update " + Table + " set Hits=Hits+1 where ArticleID=@p0", articleID) > 0;
        }

        /// <summary>The rows of the where clause str (all when it is empty).</summary>
        public int GetCountArticle(string str)
        {
            return Convert.ToInt32(SqlHelper.Scalar("select count(*) from " + Table + SqlHelper.Where(str)));
        }

        /// <summary>Page CurrentPageIndex (from 0) of the rows of the where clause str, newest first.</summary>
        public DataSet GetArticle(int PageSize, int CurrentPageIndex, string str)
        {
            return SqlHelper.Set(Select(str, "ArticleID desc", PageSize, PageSize * CurrentPageIndex));
        }

        /// <summary>Deletes the rows of a list of ids ("3,5,8").</summary>
        public void Delete(string ArticleID)
        {
            SqlHelper.Execute("delete from " + Table + " where ArticleID in (" + SqlHelper.Ids(ArticleID) + ")");
        }

        public DataTable GetDataTable()
        {
            return SqlHelper.Table("select * from " + Table + " order by ArticleID desc");
        }

        /// <summary>The first Top rows of the classes in their sort order.</summary>
        public DataSet GetArticleRetDataSetByClassIDsort(string ClassID, int Top)
        {
            return SqlHelper.Set(Select(InClass(ClassID), "Sort desc, ArticleID desc", Top, 0));
        }

        /// <summary>The newest Top rows of the classes that are shown on the home page.</summary>
        public DataSet GetArticleRetDataSetByClassIDindex(string ClassID, int Top)
        {
            return SqlHelper.Set(Select(InClass(ClassID) + " and IsIndex=1", "ArticleID desc", Top, 0));
        }

        /// <summary>Page CurrentPageIndex (from 0) of the rows of the classes in their sort order.</summary>
        public DataSet GetArticleRetDataSetByClassID(int PageSize, int CurrentPageIndex, string ClassID)
        {
            return SqlHelper.Set(Select(InClass(ClassID), "Sort desc, ArticleID desc", PageSize, PageSize * CurrentPageIndex));
        }

        /// <summary>The class of a row ("" when there is no such row).</summary>
        public string GetClassID(string ArticleID)
        {
            return Convert.ToString(SqlHelper.Scalar("select ClassID from " + Table + " where ArticleID=@p0", ArticleID));
        }

        public int GetCountByClassID(string ClassID)
        {
            return Convert.ToInt32(SqlHelper.Scalar("select count(*) from " + Table + " where " + InClass(ClassID)));
        }
    }
}
