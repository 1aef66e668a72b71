/*
 * Static business-layer wrapper around DAL.PLCouponManage for coupon records. Each method first
 * rejects a null argument or an empty Guid, returning false or null without reaching the data
 * layer, and otherwise forwards the call. Search turns a query object into a dictionary of column
 * filters, skipping fields left at their unset values, then maps each row of the returned
 * DataTable into a PLCouponInfo, replacing database nulls with defaults. No state is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using Model;
using Arguments;
using System.Data;
using System.Collections;
using System.Collections.Concurrent;

namespace BLL.PL
{
    public class PLCoupon
    {
        public static bool AddCoupon(Model.PLCouponInfo _info)
        {
            // An empty Guid is treated as no key, so the record is refused before the data layer
            // sees it; Update, Delete and Get apply the same guard.
            if (_info == null || _info.Guid == Guid.Empty) return false;
            return DAL.PLCouponManage.Add(_info);
        }
        public static bool UpdateCoupon(Model.PLCouponInfo _info)
        {
            if (_info == null || _info.Guid == Guid.Empty) return false;
            return DAL.PLCouponManage.Update(_info);
        }
        public static bool DeleteCoupon(Guid _guid)
        {
            if (_guid == Guid.Empty) return false;
            return DAL.PLCouponManage.Delete(_guid);
        }
        public static Model.PLCouponInfo GetCoupon(Guid _guid)
        {            
            if (_guid == Guid.Empty) return null;
            return DAL.PLCouponManage.Get(_guid);
        }
        public static IList<Model.PLCouponInfo> Search(Arguments.PLCouponQuery _query)
        {
            // Both a null query here and an empty result below give null rather than an empty
            // list, so callers must check for null.
            if (_query == null) return null;
            Dictionary<Model.PLCouponInfo.Member,object> _tmpDic =new Dictionary<PLCouponInfo.Member,object>();
            // CouponCode and Websitemark are wrapped in % wildcards for substring matching, so
            // "AB" becomes "%AB%"; only CouponCode is trimmed first.
            if (!string.IsNullOrEmpty(_query.CouponCode)) _tmpDic.Add(Model.PLCouponInfo.Member.CouponCode, "%" + _query.CouponCode.Trim()+"%");
            // A type of 0, like a DateTime.MinValue time or an empty Guid below, counts as unset
            // and adds no filter.
            if (_query.Coupontype != 0)  _tmpDic.Add(Model.PLCouponInfo.Member.CouponType, _query.Coupontype);
            if (_query.EndTime != DateTime.MinValue)  _tmpDic.Add(Model.PLCouponInfo.Member.CouponTimeEnd, _query.EndTime);
            if (_query.StartTime != DateTime.MinValue) _tmpDic.Add(Model.PLCouponInfo.Member.CouponTimeStart, _query.StartTime);             
            if (!string.IsNullOrEmpty(_query.Websitemark)) _tmpDic.Add(Model.PLCouponInfo.Member.WebSiteMark, "%" + _query.Websitemark + "%");
            if (_query.Guid != Guid.Empty) _tmpDic.Add(Model.PLCouponInfo.Member.Guid, _query.Guid);
            // GameCode is passed as given, without wildcards.
            if (_query.GameCode != string.Empty && _query.GameCode != null) _tmpDic.Add(Model.PLCouponInfo.Member.GameCode, _query.GameCode);
            
            DataTable dt = DAL.PLCouponManage.Search(_tmpDic);
            if (dt == null || dt.Rows.Count == 0) return null;
            IList<Model.PLCouponInfo> _rult = new List<Model.PLCouponInfo>();
            Model.PLCouponInfo _linfo;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                _linfo = new PLCouponInfo();
                _linfo.CouponCode = dt.Rows[i]["CouponCode"] != DBNull.Value ? dt.Rows[i]["CouponCode"].ToString() : string.Empty;
                // Null columns default to -1 for int flags, 0 for the percent, DateTime.MinValue
                // for times, Guid.Empty and empty strings; the direct casts throw
                // InvalidCastException if a column holds another type.
                _linfo.CouponEnable = dt.Rows[i]["CouponEnable"] != DBNull.Value ? (int)dt.Rows[i]["CouponEnable"] : -1;
                _linfo.CouponPercent = dt.Rows[i]["CouponPercent"] != DBNull.Value ? (decimal)dt.Rows[i]["CouponPercent"] : 0;
                _linfo.CouponTimeStart = dt.Rows[i]["CouponTimeStart"] != DBNull.Value ? (DateTime)dt.Rows[i]["CouponTimeStart"] : DateTime.MinValue;
                _linfo.CouponTimeEnd = dt.Rows[i]["CouponTimeEnd"] != DBNull.Value ? (DateTime)dt.Rows[i]["CouponTimeEnd"] : DateTime.MinValue;
                _linfo.CouponType = dt.Rows[i]["CouponType"] != DBNull.Value ? (int)dt.Rows[i]["CouponType"] : -1;
                _linfo.CreateTime = dt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)dt.Rows[i]["CreateTime"] : DateTime.MinValue;
                _linfo.GameCode = dt.Rows[i]["GameCode"] != DBNull.Value ? dt.Rows[i]["GameCode"].ToString() : string.Empty;
                _linfo.Guid = dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)dt.Rows[i]["Guid"] : Guid.Empty;
                _linfo.IsUsed = dt.Rows[i]["IsUsed"] != DBNull.Value ? (int)dt.Rows[i]["IsUsed"] : -1;
                _linfo.RateType = dt.Rows[i]["RateType"] != DBNull.Value ? (int)dt.Rows[i]["RateType"] : -1;
                _linfo.WebSiteMark = dt.Rows[i]["WebSiteMark"] != DBNull.Value ? dt.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                _rult.Add(_linfo);
            }
            return _rult;
        }
        public static Model.PLCouponInfo GetCouponInfo(Arguments.PLCouponQuery _query)
        {
            if (_query == null) return null;
            // Unlike Search, the whole query object is handed to the data layer unchanged.
            return DAL.PLCouponManage.GetCouponInfo(_query);
        }
    }
}
