/*
 * Business layer for articles. Almost every method forwards its arguments unchanged to a D_Article
 * field and returns that result. They cover admin create/update/delete, click counting, paged
 * listing with a filter string, front-page lists by class or top count, photo lists and per-class
 * counts. DeleteFile is the only member with its own logic: it removes a generated .htm file and a
 * folder of the same name under the site's File directory.
 */
using Weldedor.DAL;
using System.Data;
using System.Web.UI.WebControls;
using Weldedor.Model;

namespace Weldedor.Bll
{
    /// <summary>
    /// 文章管理 通过调用DAL层完成基本功能
    /// 管理一类ＢＬＬ数据。
    /// </summary>
    public class B_Article
    {
        /// <summary>
        /// Created per B_Article instance and shared by all methods except DeleteFile.
        /// </summary>
        D_Article da = new D_Article();

        #region 增删改查

        /// <summary>
        /// 添加
        /// </summary>
        public bool Create(string[] Msg)
        {
            // Msg is forwarded as is; unlike B_Admin.CreateAdmin, no quotes are removed here.
            return da.Create(Msg);
        }
        /// <summary>
        /// 修改
        /// </summary>
        public bool update(string[] Msg, string articleID)
        {
            return da.Update(Msg, articleID);
        }
        /// <summary>
        /// 获得对象
        /// </summary>
        public M_Article GetArticleObj(string articleID)
        {
            return da.GetArticleObj(articleID);
        }
        /// <summary>
        /// 删除
        /// </summary>
        public bool DeleteRec(string articleID)
        {
            return da.DeleteRec(articleID);
        }

        /// <summary>
        /// 更新点击量
        /// </summary>
        public bool UpDateRec(string articleID)
        {
            return da.UpDateRec(articleID);
        }
        /// <summary>
        /// 删除文件夹和文件
        /// </summary>
        public void DeleteFile(string StrFolder)
        {
            // StrFolder is appended directly to the mapped File path with no separator added.
            // "news/abc" targets "news/abc.htm" and the folder "news/abc" under that directory.
            string MapFolder = System.Web.HttpContext.Current.Server.MapPath("~/File/") + StrFolder;
            // The file and the folder are checked separately, so either can be deleted without the
            // other. When neither exists, nothing happens.
            if (Common.FSO.FObject.IsExist(MapFolder + ".htm", Common.FSO.FsoMethod.File))
            {
                Common.FSO.FObject.Delete(MapFolder + ".htm", Common.FSO.FsoMethod.File);


            }
            // The folder is handled after the .htm file of the same name.
            if (Common.FSO.FObject.IsExist(MapFolder, Common.FSO.FsoMethod.Folder))
            {
                Common.FSO.FObject.Delete(MapFolder, Common.FSO.FsoMethod.Folder);
            }
        }
        #endregion


        #region 文章列表相关操作
        /// <summary>
        /// 获得记录条数
        /// </summary>
        public int GetCountArticle(string str)
        {
            // The filter string goes to the data layer unchanged.
            return da.GetCountArticle(str);
        }

        /// <summary>
        /// 获得所有文章
        /// </summary>
        public DataSet GetArticle(int PageSize, int CurrentPageIndex, string str)
        {
            // Paging values and filter pass straight through; page sizing is left to D_Article.
            return da.GetArticle(PageSize, CurrentPageIndex, str);
        }
        /// <summary>
        /// 删除文章列表
        /// </summary>
        public void Delete(string ArticleID)
        {
            // Returns nothing, unlike DeleteRec, so the caller cannot see whether anything was
            // removed.
            da.Delete(ArticleID);
        }
        /// <summary>
        /// 得到数据表
        /// </summary>
        public DataTable GetTaBle()
        {
            return da.GetDataTable();
        }


        #endregion


        #region 前台处理

        /// <summary>
        /// 获得文章列表通过类别排序
        /// </summary>
        public DataSet GetArticleRetDataSetByClassIDsort(string ClassID, int Top)
        {
            // The sort and index variants differ only in which D_Article method they call; Top is
            // passed on as the row limit argument.
            return da.GetArticleRetDataSetByClassIDsort(ClassID, Top);
        }/// <summary>
        /// 获得文章列表通过类别排序
        /// </summary>
        public DataSet GetArticleRetDataSetByClassIDindex(string ClassID, int Top)
        {
            return da.GetArticleRetDataSetByClassIDindex(ClassID, Top);
        }


        /// <summary>
        /// 前台获得文章列表通过类别排序
        /// </summary>
        public DataSet GetArticleRetDataSetByClassID(int PageSize, int CurrentPageIndex, string ClassID)
        {
            // Front-end paged list for one class, with the same paging argument order as
            // GetArticle.
            return da.GetArticleRetDataSetByClassID(PageSize, CurrentPageIndex, ClassID);
        }

        /// <summary>
        /// 获的图片列表
        /// </summary>
        public DataSet GetPhotoListindex(string top, string classID)
        {
            // top is a string here, unlike the int Top of the article list methods.
            return da.GetPhotoListindex(top, classID);
        }
        public DataSet GetPhotoList(string top, string classID)
        {
            // Delegates to the data layer's GetPhotoListsort, the counterpart of GetPhotoListindex
            // above.
            return da.GetPhotoListsort(top, classID);
        }
        public DataSet GetindexTopDataSet(int top)
        {
            return da.GetindexTopDataSet(top);
        }


        /// <summary>
        /// 获得一篇推荐文章
        /// </summary>
        public DataRow GetTopNews(string ClassID)
        {
            return da.GetTopNews(ClassID);
        }



        #endregion


        #region 统计
		
		
		/// <summary>
        /// 通过类别获得记录条数
        /// </summary>
        public int GetCountByClassID(string ClassID)
        {
            // ClassID is passed on unchanged; any quoting is left to D_Article.
            return da.GetCountByClassID(ClassID);
        }

        #endregion

		#region 高级搜索
        /// <summary>
        /// 得到所有图片
        /// </summary>
        public DataSet GetAllPhoto(int PageSize, int CurrentPageIndex)
        {
            // Paged photo list with no filter argument; GetAllPhotoCount gives its total.
            return da.GetAllPhoto(PageSize, CurrentPageIndex);
        }
        /// <summary>
        /// 获得图片个数
        /// </summary>
        public int GetAllPhotoCount()
        {
            return da.GetAllPhotoCount();
        }
		#endregion
		public string GetClassID(string ArticleID)
        {
            // Looks up the class of one article through D_Article.
            return da.GetClassID(ArticleID);
        }
    }
}
