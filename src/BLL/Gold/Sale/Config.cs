/*
 * Reads and writes the sale configuration for one website and game server pair. Both methods look
 * the record up by GameServerCode and WebSiteMark. Set inserts the whole record when no row
 * matches; otherwise it updates only SaleStatus on the first matching row, found by that row's
 * Guid. Get maps the first matching row, or returns null when there is none.
 */
using System;
using System.Collections;
using System.Data;
using Model;

namespace BLL.Gold.Sale
{
	[Serializable]
	public class Config
	{
        public static bool Set(Model.SaleConfig info)
        {
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SaleConfig.GameServerCode, info.GameServerCode);
            ht.Add(Model.ARule.SaleConfig.WebSiteMark, info.WebSiteMark);
            DataSet ds = DAL.SaleProductPrice.SelectSaleConfigList(ht);
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0)
                return DAL.SaleProductPrice.InsertSaleConfig(info);
            else
            {
                DataTable dt = ds.Tables[0];
                // Only the first row is used if several rows match.
                Guid guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;
                // A matching row with a NULL Guid cannot be targeted, so Set reports false.
                if (guid == Guid.Empty) return false;
                // The filter Hashtable is reused; clearing it keeps the lookup keys out of the
                // update values.
                ht.Clear();
                ht.Add(Model.ARule.SaleConfig.SaleStatus, info.SaleStatus);
                // Only SaleStatus is written; the caller's other fields are ignored when a row
                // already exists.
                return DAL.SaleProductPrice.UpdateSaleConfig(ht, guid);
            }
        }

        public static Model.SaleConfig Get(string websitemark, string gameservercode)
        {
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SaleConfig.GameServerCode, gameservercode);
            ht.Add(Model.ARule.SaleConfig.WebSiteMark, websitemark);
            DataSet ds = DAL.SaleProductPrice.SelectSaleConfigList(ht);
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0)
                return null;
            else
            {
                DataTable dt = ds.Tables[0];
                Model.SaleConfig info = new Model.SaleConfig();
                info.GameServerCode = dt.Rows[0]["GameServerCode"] != DBNull.Value ? dt.Rows[0]["GameServerCode"].ToString() : string.Empty;
                info.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;
                // A NULL SaleStatus reads as 0.
                info.SaleStatus = dt.Rows[0]["SaleStatus"] != DBNull.Value ? (int)dt.Rows[0]["SaleStatus"] : 0;
                info.WebSiteMark = dt.Rows[0]["WebSiteMark"] != DBNull.Value ? dt.Rows[0]["WebSiteMark"].ToString() : string.Empty;
                dt.Dispose();
                ds.Dispose();
                return info;
            }
        }
	}
}
