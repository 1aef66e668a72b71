/*
 * Maintains the order-status color settings stored through DAL.SysBase: it adds, edits and deletes
 * a single setting and reads settings back as OrderColorInfo models. Add and Edit first query for
 * settings with the same color, order type and site mark, so that no two settings share that
 * triple. Add refuses any match, and Edit refuses a match that belongs to a different record. The
 * two GetList overloads differ only in the filter sent to the query and map rows the same way,
 * turning DBNull into empty strings or zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Collections;
using DALFactory;
using static Model.ARule;

namespace BLL.Sys
{
    /// <summary>
    /// Static members only. No state is kept between calls.
    /// </summary>
    public class OrderColor
    {
        /// <summary>
        /// 加入一订单状态颜色
        /// </summary>
        /// <param name="m_OrderColorInfo">订单状态颜色信息</param>
        /// <returns></returns>
        public static bool Add(Model.OrderColorInfo m_OrderColorInfo)
        {
            //在添加的时候验证是否有重复颜色:

            Hashtable Parameter = new Hashtable();
            // Color, type and site mark together form the uniqueness key, so a color may repeat
            // across different types or sites.
            Parameter.Add(OrderColorInfo.OrderColor, m_OrderColorInfo.OrderColor);
            Parameter.Add(OrderColorInfo.OrderType, m_OrderColorInfo.OrderType);
            Parameter.Add(OrderColorInfo.SiteWebMark, m_OrderColorInfo.SiteWebMark);
            DataSet ds = DAL.SysBase.SelectOrderColorInfoList(Parameter);
            //有相同颜色则返回
            if (ds != null && ds.Tables.Count > 0)
            {
                // A single matching row is enough to stop the insert and return false. With no
                // rows or no table the insert goes ahead.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    return false;
                }
            }
            return DAL.SysBase.InsertOrderColorInfo(m_OrderColorInfo);
        }

        /// <summary>
        /// 修改一订单状态颜色
        /// </summary>
        /// <param name="info">订单状态颜色实体</param>
        /// <returns></returns>
        public static bool Edit(Model.OrderColorInfo info)
        {

            Hashtable ht_Parameter = new Hashtable();
            ht_Parameter.Add(OrderColorInfo.OrderColor, info.OrderColor);
            ht_Parameter.Add(OrderColorInfo.OrderType, info.OrderType);
            ht_Parameter.Add(OrderColorInfo.SiteWebMark, info.SiteWebMark);
            DataSet ds = DAL.SysBase.SelectOrderColorInfoList(ht_Parameter);
            //有相同颜色则返回
            if (ds != null && ds.Tables.Count > 0)
            {
                // Matches are allowed only if every one of them is the record being edited. For
                // example, if record A holds red, type 1, site X, editing record B to red, type 1,
                // site X returns false, while saving A again with the same values passes the
                // check.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    //说明不是编辑对象的编辑操作
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if ((Guid)ds.Tables[0].Rows[i]["Guid"] != info.Guid)
                            return false;
                    }
                }
            }
            Hashtable ht_Update = new Hashtable();
            // An empty GameServerCode is left out of the update table rather than written.
            if (info.GameServerCode != string.Empty)
            {
                ht_Update.Add(OrderColorInfo.GameServerCode, info.GameServerCode);
            }
            ht_Update.Add(OrderColorInfo.OrderColor, info.OrderColor);
            ht_Update.Add(OrderColorInfo.OrderSign, info.OrderSign);
            ht_Update.Add(OrderColorInfo.OrderSort, info.OrderSort);
            // An OrderStatus of -99 leaves the status out of this update. Any other value is
            // written.
            if (info.OrderStatus != -99)
            {
                ht_Update.Add(OrderColorInfo.OrderStatus, info.OrderStatus);
            }
            ht_Update.Add(OrderColorInfo.OrderType, info.OrderType);
            ht_Update.Add(OrderColorInfo.SiteWebMark, info.SiteWebMark);
            // The update table holds the column values, and info.Guid selects the row. The Guid
            // itself is not in the table.
            return DAL.SysBase.UpdateOrderColorInfo(ht_Update, info.Guid);
        }

        /// <summary>
        /// 删除订单状态颜色
        /// </summary>
        /// <param name="ordercolorguid"></param>
        /// <returns></returns>
        public static bool Delete(Guid ordercolorguid)
        {
            // Passes the Guid straight to the data layer with no existence check. The bool is
            // whatever the data layer returns.
            return DAL.SysBase.DeleteOrderColorInfo(ordercolorguid);
        }


        /// <summary>
        /// 获得订单状态颜色列表
        /// </summary>
        /// <returns></returns>
        public static IList<Model.OrderColorInfo> GetList()
        {
            IList<Model.OrderColorInfo> reslta = new List<Model.OrderColorInfo>();

            // An empty parameter table sends no filter to the query.
            Hashtable ht_Parameter = new Hashtable();

            DataSet ds = DAL.SysBase.SelectOrderColorInfoList(ht_Parameter);
            if (ds == null || ds.Tables.Count <= 0)
                return reslta;
            // Only the first table is mapped. An empty table gives an empty list, never null.
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.OrderColorInfo m_OrderColorInfo = new Model.OrderColorInfo();
                m_OrderColorInfo.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                m_OrderColorInfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                m_OrderColorInfo.OrderColor = dt.Rows[i]["OrderColor"] != DBNull.Value ? dt.Rows[i]["OrderColor"].ToString() : "";
                m_OrderColorInfo.OrderItem = dt.Rows[i]["OrderItem"] != DBNull.Value ? dt.Rows[i]["OrderItem"].ToString() : "";
                // OrderSign is binary. When it is null SetOrderSign is not called and the model
                // keeps its default sign.
                if (dt.Rows[i]["OrderSign"] != DBNull.Value)
                    m_OrderColorInfo.SetOrderSign((byte[])dt.Rows[i]["OrderSign"]);
                // Integer columns are cast straight to int and become 0 when null.
                m_OrderColorInfo.OrderSort = dt.Rows[i]["OrderSort"] != DBNull.Value ? (int)dt.Rows[i]["OrderSort"] : 0;
                m_OrderColorInfo.OrderStatus = dt.Rows[i]["OrderStatus"] != DBNull.Value ? (int)dt.Rows[i]["OrderStatus"] : 0;
                m_OrderColorInfo.OrderType = dt.Rows[i]["OrderType"] != DBNull.Value ? (int)dt.Rows[i]["OrderType"] : 0;
                m_OrderColorInfo.SiteWebMark = dt.Rows[i]["SiteWebMark"] != DBNull.Value ? dt.Rows[i]["SiteWebMark"].ToString() : "";
                reslta.Add(m_OrderColorInfo);
            }
            dt.Dispose();
            ds.Dispose();
            return reslta;
        }


        /// <summary>
        /// 获取类型列表
        /// </summary>
        /// <param name="OrderColorType">0:信用卡订单状态 1:其它和订单状态</param>
        /// <returns></returns>
        public static IList<Model.OrderColorInfo> GetList(int OrderColorType)
        {
            IList<Model.OrderColorInfo> reslta = new List<Model.OrderColorInfo>();

            Hashtable ht_Parameter = new Hashtable();
            // Filters by OrderType only. Rows are mapped exactly as in the parameterless overload.
            ht_Parameter.Add(Model.ARule.OrderColorInfo.OrderType, OrderColorType);

            DataSet ds = DAL.SysBase.SelectOrderColorInfoList(ht_Parameter);
            if (ds == null || ds.Tables.Count <= 0)
                return reslta;
            DataTable dt = ds.Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Model.OrderColorInfo m_OrderColorInfo = new Model.OrderColorInfo();
                m_OrderColorInfo.GameServerCode = dt.Rows[i]["GameServerCode"] != DBNull.Value ? dt.Rows[i]["GameServerCode"].ToString() : "";
                m_OrderColorInfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                m_OrderColorInfo.OrderColor = dt.Rows[i]["OrderColor"] != DBNull.Value ? dt.Rows[i]["OrderColor"].ToString() : "";
                m_OrderColorInfo.OrderItem = dt.Rows[i]["OrderItem"] != DBNull.Value ? dt.Rows[i]["OrderItem"].ToString() : "";
                if (dt.Rows[i]["OrderSign"] != DBNull.Value)
                    m_OrderColorInfo.SetOrderSign((byte[])dt.Rows[i]["OrderSign"]);
                m_OrderColorInfo.OrderSort = dt.Rows[i]["OrderSort"] != DBNull.Value ? (int)dt.Rows[i]["OrderSort"] : 0;
                m_OrderColorInfo.OrderStatus = dt.Rows[i]["OrderStatus"] != DBNull.Value ? (int)dt.Rows[i]["OrderStatus"] : 0;
                m_OrderColorInfo.OrderType = dt.Rows[i]["OrderType"] != DBNull.Value ? (int)dt.Rows[i]["OrderType"] : 0;
                m_OrderColorInfo.SiteWebMark = dt.Rows[i]["SiteWebMark"] != DBNull.Value ? dt.Rows[i]["SiteWebMark"].ToString() : "";
                reslta.Add(m_OrderColorInfo);
            }
            // The DataTable and DataSet are disposed only after every row has been copied.
            dt.Dispose();
            ds.Dispose();
            return reslta;
        }
    }

}
