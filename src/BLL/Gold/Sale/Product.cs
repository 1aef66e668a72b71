/*
 * Provides static pass-through operations over DAL.SaleProductPrice for three record kinds: sale
 * products, special price entries and product bonus entries. Write methods either hand a model
 * object straight to the DAL, or build a Hashtable keyed by Model.ARule column-name constants and
 * pass it with the row's Guid to an update call. Read methods send a Hashtable of filters to a
 * select call, take the first table of the returned DataSet and map each row into a model object.
 * Most readers turn DBNull into an empty string, zero or Guid.Empty, but the two ServerBonusList
 * overloads cast columns directly. No state is kept between calls, so the methods can be called in
 * any order.
 */
using System;
using System.Collections.Generic;
using Model;
using System.Collections;
using System.Data;
namespace BLL.Gold.Sale
{
    /// <summary>
    /// ЗўЮёЦЎ
    /// </summary>
    public class Product
    {
        #region ЕЅЦЗЪ§ОнЙмРэ
        /// <summary>
        /// ЗўЮёЦЎЕЅЦЗаТді
        /// </summary>
        /// <param name="productinfo"></param>
        /// <returns></returns>
        public static bool Add(SaleProductInfo productinfo)
        {
            // The bool is whatever the DAL insert reports; nothing is checked here, so a null
            // productinfo reaches the DAL unchanged.
            return DAL.SaleProductPrice.InsertSaleProductInfo(productinfo);
        }
        /// <summary>
        /// ХњСПаТдіЩЬЦЗ
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static bool AddGoldProductAndPrice(Dictionary<string, object> dic)
        {
            // Both lists start as null, and a missing dictionary key leaves its list null when it
            // is passed to the DAL insert.
            IList<SaleProductInfo> _productlist = null;
            IList<SalePrice> _pricelist = null;
            if (dic == null) return false;
            // Keys are matched case-sensitively by the default Dictionary comparer, so the
            // camel-case "productList" and the all-lowercase "productpricelist" must be spelled
            // exactly. A value of another type makes the cast throw InvalidCastException instead
            // of returning false.
            if (dic.ContainsKey("productList")) _productlist = (IList<SaleProductInfo>)dic["productList"];
            if (dic.ContainsKey("productpricelist")) _pricelist = (IList<SalePrice>)dic["productpricelist"];
            return DAL.SaleProductPrice.InsertGoldProductAndPrice(_productlist, _pricelist);
        }
        /// <summary>
        /// ЗўЮёЦЎЕЅЦЗРоИФ
        /// </summary>
        /// <param name="productinfo"></param>
        /// <returns></returns>
        public static bool Edit(SaleProductInfo productinfo)
        {
            // A null product returns false before any Hashtable is built or the DAL is called.
            if (productinfo == null) return false;
            // All eight columns are written on every call, so a property left at its default on
            // productinfo overwrites the stored value. Guid is not in the table; it goes to the
            // DAL separately as the row key.
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SaleProductInfo.GameCode, productinfo.GameCode);
            ht.Add(Model.ARule.SaleProductInfo.ProductIndex, productinfo.ProductIndex);
            ht.Add(Model.ARule.SaleProductInfo.ProductName, productinfo.ProductName);
            ht.Add(Model.ARule.SaleProductInfo.ProductRatio, productinfo.ProductRatio);
            ht.Add(Model.ARule.SaleProductInfo.ProductStatus, productinfo.ProductStatus);
            ht.Add(Model.ARule.SaleProductInfo.ProductValue, productinfo.ProductValue);
            ht.Add(Model.ARule.SaleProductInfo.WebSiteMark, productinfo.WebSiteMark);
            ht.Add(Model.ARule.SaleProductInfo.ServerBonusGuid, productinfo.ServerBonusGuid);
            return DAL.SaleProductPrice.UpdateSaleProductInfo(ht, productinfo.Guid);
        }
        /// <summary>
        /// ЗўЮёЦЎЕЅЦЗРоИФ
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static bool Edit(Dictionary<string, object> d)
        {
            // Both keys must be present or the method returns false. A null dictionary throws
            // NullReferenceException on ContainsKey rather than returning false.
            if (!d.ContainsKey("ProductGuid") || !d.ContainsKey("BonusGuid")) return false;
            Hashtable ht = new Hashtable();
            // Only ServerBonusGuid is updated. The values must be boxed Guid instances; a Guid
            // stored as a string makes the unboxing cast throw InvalidCastException.
            ht.Add(Model.ARule.SaleProductInfo.ServerBonusGuid, (Guid)d["BonusGuid"]);
            return DAL.SaleProductPrice.UpdateSaleProductInfo(ht, (Guid)d["ProductGuid"]);
        }

        /// <summary>
        /// ЗўЮёЦЎЕЅЦЗЩОГ§
        /// </summary>
        /// <param name="productguid"></param>
        /// <returns></returns>
        public static bool Delete(Guid productguid)
        {
            return DAL.SaleProductPrice.DeleteSaleProductInfo(productguid);
        }

        /// <summary>
        /// ЕУЕНЯрЙиЕЅЦЗаХЯЂ
        /// </summary>
        /// <param name="websitemark"></param>
        /// <returns></returns>
        public static IList<SaleProductInfo> GetList(string websitemark, string gamecode)
        {
            // The list is created first so that a null DataSet or one with no tables gives the
            // caller an empty list, not null.
            IList<SaleProductInfo> list = new List<SaleProductInfo>();
            Hashtable ht = new Hashtable();
            // Both filters are always added, even when empty or null, so their handling is left
            // entirely to the DAL select.
            ht.Add(Model.ARule.SaleProductInfo.WebSiteMark, websitemark);
            ht.Add(Model.ARule.SaleProductInfo.GameCode, gamecode);
            DataSet ds = DAL.SaleProductPrice.SelectSaleProductInfoList(ht);

            if (ds == null)
            {
                return list;
            }
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    SaleProductInfo info = new SaleProductInfo();
                    info.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : "";
                    // Each column is checked against DBNull before conversion, with fallbacks of
                    // an empty string, Guid.Empty or 0.
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    // The (int) cast unboxes, so the column must come back as Int32; any other
                    // numeric type throws InvalidCastException.
                    info.ProductIndex = dt.Rows[i]["ProductIndex"] != DBNull.Value ? (int)dt.Rows[i]["ProductIndex"] : 0;
                    info.ProductName = dt.Rows[i]["ProductName"] != DBNull.Value ? dt.Rows[i]["ProductName"].ToString() : "";
                    // Decimals go through ToString and then Convert.ToDecimal. Both steps use the
                    // current culture, so a value such as 1.5 is formatted and parsed back under
                    // the same rules.
                    info.ProductRatio = dt.Rows[i]["ProductRatio"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ProductRatio"].ToString()) : 0;
                    info.ProductStatus = dt.Rows[i]["ProductStatus"] != DBNull.Value ? (int)dt.Rows[i]["ProductStatus"] : 0;
                    info.ProductValue = dt.Rows[i]["ProductValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ProductValue"].ToString()) : 0;
                    info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                    info.ServerBonusGuid = dt.Rows[i]["ServerBonusGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ServerBonusGuid"] : Guid.Empty;
                    list.Add(info);
                }
                // The table and DataSet are disposed only inside this branch. A DataSet that has
                // no tables is returned from without being disposed.
                dt.Dispose();
                ds.Dispose();
            }
            return list;
        }

        /// <summary>
        /// ЗўЮёЦЎЕЅЦЗЗП
        /// </summary>
        /// <param name="websitemark"></param>
        /// <returns></returns>
        public static IList<SaleProductInfo> GetList(string websitemark)
        {
            // Same mapping as the two-argument overload, but filtered by site only, so products of
            // every GameCode for that site are returned.
            IList<Model.SaleProductInfo> list = new List<Model.SaleProductInfo>();
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SaleProductInfo.WebSiteMark, websitemark);
            DataSet ds = DAL.SaleProductPrice.SelectSaleProductInfoList(ht);

            if (ds == null)
            {
                return list;
            }
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    SaleProductInfo info = new SaleProductInfo();
                    info.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : "";
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    info.ProductIndex = dt.Rows[i]["ProductIndex"] != DBNull.Value ? (int)dt.Rows[i]["ProductIndex"] : 0;
                    info.ProductName = dt.Rows[i]["ProductName"] != DBNull.Value ? dt.Rows[i]["ProductName"].ToString() : "";
                    info.ProductRatio = dt.Rows[i]["ProductRatio"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ProductRatio"].ToString()) : 0;
                    info.ProductStatus = dt.Rows[i]["ProductStatus"] != DBNull.Value ? (int)dt.Rows[i]["ProductStatus"] : 0;
                    info.ProductValue = dt.Rows[i]["ProductValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["ProductValue"].ToString()) : 0;
                    info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                    info.ServerBonusGuid = dt.Rows[i]["ServerBonusGuid"] != DBNull.Value ? (Guid)dt.Rows[i]["ServerBonusGuid"] : Guid.Empty;
                    list.Add(info);
                }
                dt.Dispose();
                ds.Dispose();
            }
            return list;
        }
        #endregion

        #region ЛљДЁДї
        /// <summary>
        /// ЫЂdgbЕљSalePriceSpecialTableЪ§ОнПтЭЈгУ
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool SpecialProductAdd(SalePriceSpecial info)
        {
            // Pass-through insert; the result is the DAL's bool.
            return DAL.SaleProductPrice.InsertSalePriceSpecial(info);
        }

        /// <summary>
        /// ЕЅЦЗЯргУгэЩЬаХЯЂаоИФ
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool SpecialProductEdit(SalePriceSpecial info)
        {
            // Five columns are always overwritten from info. A null info throws
            // NullReferenceException on the first property read.
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SalePriceSpecial.GameServerCode, info.GameServerCode);
            ht.Add(Model.ARule.SalePriceSpecial.WebSiteMark, info.WebSiteMark);
            ht.Add(Model.ARule.SalePriceSpecial.SpecialPrice, info.SpecialPrice);
            ht.Add(Model.ARule.SalePriceSpecial.SpecialStatus, info.SpecialStatus);
            ht.Add(Model.ARule.SalePriceSpecial.SpecialValue, info.SpecialValue);
            return DAL.SaleProductPrice.UpdateSalePriceSpecial(ht, info.Guid);
        }
        /// <summary>
        /// ЕЅЦЗЯргУгэЩЬаХЯЂЩОГ§
        /// </summary>
        /// <param name="infoguid"></param>
        /// <returns></returns>
        public static bool SpecialProductDelete(Guid infoguid)
        {
            return DAL.SaleProductPrice.DeleteSalePriceSpecial(infoguid);
        }

        /// <summary>
        /// ЕЅЦЗЯргУгэЩЬаХЯЂСаБэ
        /// </summary>
        /// <param name="sitemark"></param>
        /// <param name="gameservercode"></param>
        /// <returns></returns>
        public static IList<SalePriceSpecial> GetSpecialProductList(string sitemark, string gameservercode)
        {
            IList<SalePriceSpecial> list = new List<SalePriceSpecial>();
            Hashtable ht = new Hashtable();
            // An empty string skips that filter, so passing two empty strings selects every row.
            // Null is not equal to string.Empty, so a null argument is added as a filter with a
            // null value.
            if (sitemark != string.Empty) ht.Add(Model.ARule.SalePriceSpecial.WebSiteMark, sitemark);
            // The gameservercode argument is stored under the SalePriceSpecial.GameCode key, not
            // under GameServerCode as in GetSpecialInfo.
            if (gameservercode != string.Empty) ht.Add(Model.ARule.SalePriceSpecial.GameCode, gameservercode);
            DataSet ds = DAL.SaleProductPrice.SelectSalePriceSpecialList(ht);

            if (ds == null)
            {
                return list;
            }
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    SalePriceSpecial info = new SalePriceSpecial();
                    info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                    info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                    // SpecialPrice and SpecialValue use the same ToString/Convert.ToDecimal round
                    // trip as the product readers; SpecialStatus must unbox as Int32.
                    info.SpecialPrice = dt.Rows[i]["SpecialPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SpecialPrice"].ToString()) : 0;
                    info.SpecialStatus = dt.Rows[i]["SpecialStatus"] != DBNull.Value ? (int)dt.Rows[i]["SpecialStatus"] : 0;
                    info.SpecialValue = dt.Rows[i]["SpecialValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["SpecialValue"].ToString()) : 0;
                    info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : "";
                    list.Add(info);
                }
                dt.Dispose();
                ds.Dispose();
            }
            return list;
        }

        /// <summary>
        /// ЕЅЦЗЯргУгэЩЬаХЯЂ
        /// </summary>
        /// <param name="sitemark"></param>
        /// <param name="gameservercode"></param>
        /// <returns></returns>
        public static SalePriceSpecial GetSpecialInfo(string sitemark, string gameservercode)
        {
            // Unlike GetSpecialProductList, both arguments are added unconditionally, even when
            // empty.
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SalePriceSpecial.WebSiteMark, sitemark);
            ht.Add(Model.ARule.SalePriceSpecial.GameServerCode, gameservercode);
            // The fixed values SpecialStatus = 1 and NextOrLast = 0 are sent along with the two
            // keys; how NextOrLast is applied is up to the DAL.
            ht.Add(Model.ARule.SalePriceSpecial.SpecialStatus, 1);
            ht.Add(Model.ARule.SalePriceSpecial.NextOrLast, 0);
            DataSet ds = DAL.SaleProductPrice.SelectSalePriceSpecialList(ht);

            if (ds == null) return null;
            // Null is returned both for a null DataSet and for a result with no tables or no rows,
            // so callers must null-check.
            if (ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0) return null;

            // Only the first row is mapped and any further rows are ignored, so which entry wins
            // depends on the order the DAL returns them in.
            DataTable dt = ds.Tables[0];
            SalePriceSpecial info = new SalePriceSpecial();
            info.GameServerCode = dt.Rows[0]["GameServerCode"] != DBNull.Value ? dt.Rows[0]["GameServerCode"].ToString() : "";
            info.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;
            info.SpecialPrice = dt.Rows[0]["SpecialPrice"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["SpecialPrice"].ToString()) : 0;
            info.SpecialStatus = dt.Rows[0]["SpecialStatus"] != DBNull.Value ? (int)dt.Rows[0]["SpecialStatus"] : 0;
            info.SpecialValue = dt.Rows[0]["SpecialValue"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[0]["SpecialValue"].ToString()) : 0;
            info.WebSiteMark = dt.Rows[0]["WebSiteMark"] != DBNull.Value ? dt.Rows[0]["WebSiteMark"].ToString() : "";
            dt.Dispose();
            ds.Dispose();
            return info;
        }
        #endregion

        #region ЗўЮёЦЎЫЂДїећКЯ

        /// <summary>
        /// ЗўЮёЦЎЫЂДїећКЯаТдівГУц
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool ServerBonusAdd(SaleProductBonus info)
        {
            return DAL.SaleProductPrice.InsertSaleProductBonus(info);
        }

        /// <summary>
        /// ЗўЮёЦЎЫЂДїећКЯаоИФвГУц
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool ServerBonusUpdata(SaleProductBonus info)
        {
            // An empty Guid is rejected with false before any DAL call. A null info throws
            // NullReferenceException here.
            if (info.Guid == Guid.Empty) return false;
            return DAL.SaleProductPrice.UpdateSaleProductBonus(info);
        }
        /// <summary>
        ///  ЗўЮёЦЎЫЂДїећКЯЩОГ§вГУц
        /// </summary>
        /// <param name="infoguid"></param>
        /// <returns></returns>
        public static bool ServerBonusDelete(Guid infoguid)
        {
            // Pass-through delete by Guid; the result is the DAL's bool.
            return DAL.SaleProductPrice.DeleteSaleProductBonus(infoguid);
        }
        /// <summary>
        /// ЗўЮёЦЎЫЂДїећКЯЙиЯЕСаБэ
        /// </summary>
        /// <param name="sitemark"></param>
        /// <returns></returns>
        public static List<SaleProductBonus> ServerBonusList(string sitemark)
        {
            // An empty sitemark adds no filter and selects every bonus row. A null sitemark is not
            // equal to string.Empty, so it is added as a filter with a null value.
            Hashtable ht = new Hashtable();
            if (sitemark != string.Empty)
            {
                ht.Add(Model.ARule.SaleProductBonus.WebSiteMark, sitemark);
            }
            //ФЌШЯађЩ§
            DataTable dt = DAL.SaleProductPrice.SelectSaleProductBonusList(ht).Tables[0];
            // The check runs only after Tables[0] has been read. A null DataSet throws
            // NullReferenceException, and a DataSet with no tables throws
            // IndexOutOfRangeException, before this point.
            if (dt == null)
            {
                return null;
            }
            List<SaleProductBonus> list = new List<SaleProductBonus>();
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                SaleProductBonus info = new SaleProductBonus();
                // These are direct casts. A DBNull in any of these seven columns throws
                // InvalidCastException, and BaseValues and BonusValues must come back as decimal.
                info.Guid = (Guid)dt.Rows[i]["Guid"];
                info.WebSiteMark = (string)dt.Rows[i]["WebSiteMark"];
                info.GameServerCode = (string)dt.Rows[i]["GameServerCode"];
                info.BaseValues = (decimal)dt.Rows[i]["BaseValues"];
                info.BonusValues = (decimal)dt.Rows[i]["BonusValues"];
                info.State = (int)dt.Rows[i]["State"];
                info.BonusType = (int)dt.Rows[i]["BonusType"];
                // BonusProduct is the only column allowed to be DBNull. When it is, the property
                // keeps whatever default SaleProductBonus gives it.
                if (dt.Rows[i]["BonusProduct"] != null && dt.Rows[i]["BonusProduct"] != DBNull.Value)
                {
                    info.BonusProduct = (string)dt.Rows[i]["BonusProduct"];
                }
                list.Add(info);
            }
            return list;
        }
        /// <summary>
        /// ЗўЮёЦЎЫЂДїећКЯ
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public static List<SaleProductBonus> ServerBonusList(Hashtable where)
        {
            // The Hashtable goes to the DAL exactly as supplied; @where is just the identifier
            // where written verbatim. Nothing is disposed afterwards.
            DataSet ds = DAL.SaleProductPrice.SelectSaleProductBonusList(@where);
            // Null is returned for a null DataSet or one with no tables, but zero rows give an
            // empty list. This differs from GetBonusList, which returns null for zero rows.
            if (ds == null || ds.Tables.Count <= 0) return null;

            DataTable dt = ds.Tables[0];
            List<SaleProductBonus> list = new List<SaleProductBonus>();
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                SaleProductBonus info = new SaleProductBonus();
                // The same strict casts apply as in the string overload: DBNull in any column
                // other than BonusProduct throws.
                info.Guid = (Guid)dt.Rows[i]["Guid"];
                info.WebSiteMark = (string)dt.Rows[i]["WebSiteMark"];
                info.GameServerCode = (string)dt.Rows[i]["GameServerCode"];
                info.BaseValues = (decimal)dt.Rows[i]["BaseValues"];
                info.BonusValues = (decimal)dt.Rows[i]["BonusValues"];
                info.State = (int)dt.Rows[i]["State"];
                info.BonusType = (int)dt.Rows[i]["BonusType"];
                if (dt.Rows[i]["BonusProduct"] != null && dt.Rows[i]["BonusProduct"] != DBNull.Value)
                {
                    info.BonusProduct = (string)dt.Rows[i]["BonusProduct"];
                }
                list.Add(info);
            }
            return list;
        }


        /// <summary>
        /// ЕУЕНЗўЮёЦЎЫЂДїећКЯЗНАИ
        /// </summary>
        /// <param name="websitemark"></param>
        /// <param name="gameservercode"></param>
        /// <returns></returns>
        public static List<SaleProductBonus> GetBonusList(string websitemark, string gameservercode)
        {
            // Both arguments are always added as filters, even when empty.
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.SaleProductBonus.WebSiteMark, websitemark);
            ht.Add(Model.ARule.SaleProductBonus.GameServerCode, gameservercode);
            // A fixed NextOrLast value of 1 is sent with the filters, the opposite of the 0 used
            // in GetSpecialInfo; its effect is decided by the DAL.
            ht.Add(Model.ARule.SaleProductBonus.NextOrLast, 1);
            DataSet ds = DAL.SaleProductPrice.SelectSaleProductBonusList(ht);

            if (ds == null) return null;
            // Returns null, not an empty list, when there are no tables or no rows.
            if (ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0) return null;

            DataTable dt = ds.Tables[0];
            List<SaleProductBonus> list = new List<SaleProductBonus>();
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                SaleProductBonus info = new SaleProductBonus();
                info.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                info.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                info.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : string.Empty;
                // Unlike ServerBonusList, every column is guarded against DBNull, and decimals use
                // the ToString/Convert.ToDecimal round trip, so numeric columns of other types are
                // accepted.
                info.BaseValues = dt.Rows[i]["BaseValues"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["BaseValues"].ToString()) : 0;
                info.BonusValues = dt.Rows[i]["BonusValues"] != DBNull.Value ? Convert.ToDecimal(dt.Rows[i]["BonusValues"].ToString()) : 0;
                info.State = dt.Rows[i]["State"] != DBNull.Value ? (int)dt.Rows[i]["State"] : 0;
                info.BonusType = dt.Rows[i]["BonusType"] != DBNull.Value ? (int)dt.Rows[i]["BonusType"] : 0;
                // A DBNull BonusProduct becomes string.Empty here, whereas ServerBonusList leaves
                // the property unset.
                info.BonusProduct = dt.Rows[i]["BonusProduct"] != DBNull.Value ? (string)dt.Rows[i]["BonusProduct"] : string.Empty;
                list.Add(info);
            }
            // The table and DataSet are disposed after mapping, unlike both ServerBonusList
            // overloads.
            dt.Dispose();
            ds.Dispose();
            return list;
        }
        #endregion
    }
}
