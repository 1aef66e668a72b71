/*
 * Acts as a thin validation layer over DAL.CrmSaleDataAnalysis for adjustment records. Each method
 * rejects obviously invalid input and returns false or null before the data layer is called.
 * Otherwise it passes the input through and returns the data layer's result unchanged.
 */
using System.Collections.Generic;
using System.Collections;
using Model;

namespace BLL.Gold.Sale
{
    public class CRMSaleDataAnalysisBll
    {
        /// <summary>
        /// 添加修正记录
        /// </summary>
        public static bool AddAdjustedInfo(AdjustedDataInfo info)
        {
            // A null record or one whose Guid is empty returns false without touching the
            // database.
            if (info == null || info.Guid == System.Guid.Empty) return false;
            return DAL.CrmSaleDataAnalysis.AddAdjustedInfo(info);
        }

        /// <summary>
        /// 修改修正记录
        /// </summary>
        public static bool UpdateAdjustedInfo(AdjustedDataInfo info)
        {
            if (info == null || info.Guid == System.Guid.Empty) return false;
            return DAL.CrmSaleDataAnalysis.UpdateAdjustedInfo(info);
        }

        /// <summary>
        /// 删除修正记录
        /// </summary>
        public static bool DeleteAdjustedInfo(System.Guid guid)
        {
            if (guid == System.Guid.Empty) return false;
            return DAL.CrmSaleDataAnalysis.DeleteAdjustedInfo(guid);
        }

        /// <summary>
        /// 查询修正记录
        /// </summary>
        public static AdjustedDataInfo GetAdjustedInfo(System.Guid guid)
        {
            // An empty Guid returns null, the same result a caller sees for "not found".
            if (guid == System.Guid.Empty) return null;
            return DAL.CrmSaleDataAnalysis.GetAdjustedInfo(guid);
        }

        /// <summary>
        /// 按条件查询修正记录
        /// </summary>
        /// <param name="ht">查询条件</param>
        public static IList<Entity.CRMAdjustedEntity> SearchAdjustedList(Hashtable ht)
        {
            // All three keys must be present or the method returns null. Only the presence of
            // WebSiteMark is checked, not its value. A null table throws NullReferenceException at
            // this point.
            if (!ht.Contains(AdjustedDataInfo.AdjustedDataInfos.BeginTime) || !ht.Contains(AdjustedDataInfo.AdjustedDataInfos.EndTime) || !ht.Contains(AdjustedDataInfo.AdjustedDataInfos.WebSiteMark)) return null;
            // The stored values must be DateTime, or the cast throws InvalidCastException.
            var beginTime = (System.DateTime)ht[AdjustedDataInfo.AdjustedDataInfos.BeginTime];
            var endTime = (System.DateTime)ht[AdjustedDataInfo.AdjustedDataInfos.EndTime];
            // The range must be strictly increasing. Equal begin and end times also return null.
            if (beginTime >= endTime) return null;
            return DAL.CrmSaleDataAnalysis.SearchAdjustedList(ht);
        }
    }
}
