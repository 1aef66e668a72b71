using System.Data;
using Weldedor.Model;

namespace Weldedor.DAL
{
    /// <summary>
    /// The articles (table T_Article). A Msg array holds ClassID, Title, Author, Content, PicUrl
    /// (the photo; "" when none), IsIndex (on the home page), IsTop (recommended), Sort.
    /// </summary>
    public class D_Article : D_ArticleBase
    {
        public D_Article()
            : base("T_Article", new[] { "ClassID", "Title", "Author", "Content", "PicUrl", "IsIndex", "IsTop", "Sort" })
        {
        }

        public M_Article GetArticleObj(string articleID)
        {
            return SqlHelper.Fill<M_Article>(GetRow(articleID));
        }

        private const string Photo = "PicUrl is not null and PicUrl<>''";

        /// <summary>The newest top photos of the classes that are shown on the home page.</summary>
        public DataSet GetPhotoListindex(string top, string classID)
        {
            return SqlHelper.Set(Select(InClass(classID) + " and IsIndex=1 and " + Photo, "ArticleID desc", int.Parse(top), 0));
        }

        /// <summary>The first top photos of the classes in their sort order.</summary>
        public DataSet GetPhotoListsort(string top, string classID)
        {
            return SqlHelper.Set(Select(InClass(classID) + " and " + Photo, "Sort desc, ArticleID desc", int.Parse(top), 0));
        }

        /// <summary>The newest top articles of all classes shown on the home page.</summary>
        public DataSet GetindexTopDataSet(int top)
        {
            return SqlHelper.Set(Select("IsIndex=1", "ArticleID desc", top, 0));
        }

        /// <summary>The newest recommended article of the classes, null when there is none.</summary>
        public DataRow GetTopNews(string ClassID)
        {
            return SqlHelper.Row(Select(InClass(ClassID) + " and IsTop=1", "ArticleID desc", 1, 0));
        }

        /// <summary>Page CurrentPageIndex (from 0) of the articles that have a photo.</summary>
        public DataSet GetAllPhoto(int PageSize, int CurrentPageIndex)
        {
            return SqlHelper.Set(Select(Photo, "ArticleID desc", PageSize, PageSize * CurrentPageIndex));
        }

        public int GetAllPhotoCount()
        {
            return GetCountArticle(Photo);
        }
    }
}
