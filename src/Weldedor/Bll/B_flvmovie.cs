/*
 * Business layer for flv video entries, laid out like B_Article but over a D_flvmovie field and
 * returning M_lfv objects. Nearly every method forwards its arguments unchanged and returns the
 * data layer's result. It adds a top-by-hits list. Its DeleteFile removes a single file given
 * relative to the site root, after normalising slashes.
 */
using System;
using Weldedor.DAL;
using System.Data;
using System.Web.UI.WebControls;
using Weldedor.Model;


namespace Weldedor.Bll
{
    /// <summary>
    /// 动态电影 通过调用DAL层完成基本功能
    /// 管理一类ＢＬＬ数据。
    /// </summary>
    public class B_flvmovie
    {
        /// <summary>
        /// Created per instance and shared by all methods except DeleteFile.
        /// </summary>
        D_flvmovie da = new D_flvmovie();

        #region 增删改查

        /// <summary>
        /// 添加
        /// </summary>
        public bool Create(string[] Msg)
        {
            // Msg is forwarded unchanged, with no quote handling.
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
        public M_lfv GetArticleObj(string articleID)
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
        /// 删除文件
        /// </summary>
        public void DeleteFile(string StrFolder)
        {
            // The path is joined to the mapped site root as given. Then "\/" collapses to "\" and
            // any remaining "/" becomes "\". "upload/a.flv" ends as "upload\a.flv" under the root.
            string MapFolder = System.Web.HttpContext.Current.Server.MapPath("~") + StrFolder;
            MapFolder = MapFolder.Replace(@"\/", @"\").Replace("/", @"\");

            // Only a file is checked, not a folder as in B_Article, and a missing file is ignored.
            if (Common.FSO.FObject.IsExist(MapFolder, Common.FSO.FsoMethod.File))
            {
                Common.FSO.FObject.Delete(MapFolder, Common.FSO.FsoMethod.File);
            }
        }
        #endregion


        #region 文章列表相关操作
        /// <summary>
        /// 获得记录条数
        /// </summary>
        public int GetCountArticle(string str)
        {
            return da.GetCountArticle(str);
        }

        /// <summary>
        /// 获得所有文章
        /// </summary>
        public DataSet GetArticle(int PageSize, int CurrentPageIndex, string str)
        {
            // Paging values and filter go straight to D_flvmovie.
            return da.GetArticle(PageSize, CurrentPageIndex, str);
        }
        /// <summary>
        /// 删除文章列表
        /// </summary>
        public void Delete(string ArticleID)
        {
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
            return da.GetArticleRetDataSetByClassIDsort(ClassID, Top);
        }/// <summary>
        /// 获得文章列表通过类别排序
        /// </summary>
        public DataSet GetArticleRetDataSetByClassIDindex(string ClassID, int Top)
        {
            return da.GetArticleRetDataSetByClassIDindex(ClassID, Top);
        }/// <summary>
        /// 获得文章列表通过类别点击数
        /// </summary>
        public DataSet GetArticleRetDataSetByClassIDhits(string ClassID, int Top)
        {
            // Hits variant with no counterpart in B_Article; Top is passed on unchanged.
            return da.GetArticleRetDataSetByClassIDhits(ClassID, Top);
        }


        /// <summary>
        /// 前台获得文章列表通过类别排序
        /// </summary>
        public DataSet GetArticleRetDataSetByClassID(int PageSize, int CurrentPageIndex, string ClassID)
        {
            // Front-end paged list for one class, with the same argument order as GetArticle.
            return da.GetArticleRetDataSetByClassID(PageSize, CurrentPageIndex, ClassID);
        }
        #endregion
        public string GetClassID(string ArticleID)
        {
            // Looks up the class of one entry through D_flvmovie.
            return da.GetClassID(ArticleID);
        }
        #region 统计


        /// <summary>
        /// 通过类别获得记录条数
        /// </summary>
        public int GetCountByClassID(string ClassID)
        {
            // ClassID is passed on unchanged.
            return da.GetCountByClassID(ClassID);
        }



        #endregion

    }
}
