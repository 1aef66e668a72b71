/*
 * Reads and writes the site's base-info rows through SqlHelper. The list loads every row in ID
 * order and maps each one to a WebSitBaseInfo by column name. Add and update bind the model's five
 * text fields as @p0 to @p4.
 */
using System.Collections.Generic;
using System.Data;
using Weldedor.Model;

namespace Weldedor.DAL
{
    /// <summary>The site's base info (table T_WebSitBaseInfo).</summary>
    public class D_WebSitBaseInfoControler
    {
        public List<WebSitBaseInfo> GetWebSitBaseInfo()
        {
            List<WebSitBaseInfo> list = new List<WebSitBaseInfo>();
            foreach (DataRow row in SqlHelper.Table("select * from T_WebSitBaseInfo order by ID").Rows)
                list.Add(SqlHelper.Fill<WebSitBaseInfo>(row));
            return list;
        }

        public bool AddWebSitBaseInfo(WebSitBaseInfo w)
        {
            return SqlHelper.Execute("insert into T_WebSitBaseInfo (SiteName, SiteUrl, Email, Tel, Copyright) values (@p0,@p1,@p2,@p3,@p4)",
                w.SiteName, w.SiteUrl, w.Email, w.Tel, w.Copyright) > 0;
        }

        public bool UpdateWebSitBaseInfo(WebSitBaseInfo w)
        {
            // The row is chosen by w.ID as @p5, and the result is true only if a row changed, so
            // an ID with no row gives false.
            return SqlHelper.Execute("update T_WebSitBaseInfo set SiteName=@p0, SiteUrl=@p1, Email=@p2, Tel=@p3, Copyright=@p4 where ID=@p5",
                w.SiteName, w.SiteUrl, w.Email, w.Tel, w.Copyright, w.ID) > 0;
        }
    }
}
