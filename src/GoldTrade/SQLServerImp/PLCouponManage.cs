using System;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class PLCouponManage
    {
        public bool Add(PLCouponInfo _info)
        {
            return Table.Insert(_info);
        }

        public bool Delete(Guid _guid)
        {
            return Table.Delete<PLCouponInfo>(_guid);
        }

        public PLCouponInfo Get(Guid _guid)
        {
            return Table.Select<PLCouponInfo>(_guid);
        }

        /// <summary>
        /// The coupon with the query's code (or Guid), limited to its site, game, type and Guid where they are
        /// set; null when there is none.
        /// </summary>
        public PLCouponInfo GetCouponInfo(PLCouponQuery _query)
        {
            if (string.IsNullOrEmpty(_query.CouponCode) && _query.Guid == Guid.Empty) return null;
            Dictionary<string, object> where = new Dictionary<string, object>();
            where["CouponCode"] = _query.CouponCode;
            where["WebSiteMark"] = _query.Websitemark;
            where["GameCode"] = _query.GameCode;
            if (_query.Coupontype != 0) where["CouponType"] = _query.Coupontype;
            if (_query.Guid != Guid.Empty) where["Guid"] = _query.Guid;
            List<PLCouponInfo> list = Table.Rows<PLCouponInfo>(Table.List<PLCouponInfo>(where).Tables[0]);
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>
        /// Code and site are LIKE patterns; the start and end times bound the coupon's validity from
        /// inside (CouponTimeStart &gt;= start, CouponTimeEnd &lt;= end); the others are equal to.
        /// </summary>
        public DataTable Search(Dictionary<PLCouponInfo.Member, object> _tmpDic)
        {
            List<object> args = new List<object>();
            List<string> terms = new List<string>();
            foreach (KeyValuePair<PLCouponInfo.Member, object> e in _tmpDic)
            {
                string op = "=";
                if (e.Key == PLCouponInfo.Member.CouponCode || e.Key == PLCouponInfo.Member.WebSiteMark) op = "LIKE";
                else if (e.Key == PLCouponInfo.Member.CouponTimeStart) op = ">=";
                else if (e.Key == PLCouponInfo.Member.CouponTimeEnd) op = "<=";
                terms.Add("[" + e.Key + "] " + op + " @p" + args.Count);
                args.Add(e.Value);
            }
            return Connection.Query("SELECT * FROM PLCouponInfo" + (terms.Count > 0 ? " WHERE " + string.Join(" AND ", terms) : "")
                + " ORDER BY CreateTime", args.ToArray()).Tables[0];
        }

        public bool Update(PLCouponInfo _info)
        {
            return Table.Update(_info);
        }
    }
}
