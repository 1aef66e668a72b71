/*
 * Business layer for site base information. It forwards get, add and update calls for
 * WebSitBaseInfo objects to a D_WebSitBaseInfoControler field and returns its results unchanged.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Weldedor.Model;
using Weldedor.DAL;
namespace Weldedor.Bll
{
    /// <summary>
    /// 网站基础信息————：通过调用DAL层完成基本功能
    /// 管理一类ＢＬＬ数据。
    /// </summary>
    public class B_WebSitBaseInfoControler
    {
        /// <summary>
        /// Created per instance and used by all three methods.
        /// </summary>
        D_WebSitBaseInfoControler dweb = new D_WebSitBaseInfoControler();
        #region 获取网站基础信息
        public List<WebSitBaseInfo> GetWebSitBaseInfo()
        {
            return dweb.GetWebSitBaseInfo();
        }
        #endregion
        #region 添加网站基础信息
        public bool AddWebSitBaseInfo(WebSitBaseInfo w)
        {
            return dweb.AddWebSitBaseInfo(w);
        }
        #endregion
        #region 更新网站基础信息
        public bool UpdateWebSitBaseInfo(WebSitBaseInfo w)
        {
            return dweb.UpdateWebSitBaseInfo(w);
        }
        #endregion
    }
}
