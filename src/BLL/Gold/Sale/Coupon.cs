/*
 * Manages sale coupons on top of the SaleProductPrice data methods: bulk insert, edit, delete and
 * lookup. Edit and Search both turn their input into a Hashtable keyed by ARule.SaleCouponInfo
 * column names before calling the data layer. Search also turns the rows of the first returned
 * table into SaleCouponInfo objects. Both GetInfo overloads accept a coupon only if it is enabled,
 * inside its start and end times, and its check code matches. The four-argument overload reads
 * candidates through Search and then tests each one's access mode against a website mark and a
 * game server code.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Model;
using static BLL.DAL;
using System.Data;
using static Arguments.Named;

namespace BLL.Gold.Sale
{
    public class Coupon
    {
        /// <summary>
        /// 批量添加优惠券
        /// </summary>
        /// <param name="list">优惠券对象集合</param>
        /// <returns>操作是否成功:
        ///     -0:操作失败
        ///     -1:操作成功
        /// </returns>
        public static bool Add(IList<SaleCouponInfo> list)
        {
            // The result starts as true, so an empty list returns true. The non-short-circuit &=
            // still inserts every item after a failure. For example, with three items where the
            // second insert fails, all three inserts are attempted and the method returns false.
            bool result = true;
            for (int i = 0; i < list.Count; i++)
                result &= SaleProductPrice.InsertSaleCouponInfo(list[i]);
            return result;
        }

        /// <summary>
        /// 修改优惠券
        /// </summary>
        /// <param name="datas">优惠券对象,键为info(SaleCouponInfo)，
        /// 指示优惠券码是否被修改键为changecode(bool)</param>
        /// <returns>操作是否成功:
        ///     -0:操作失败
        ///     -1:操作成功</returns>
        public static bool Edit(Dictionary<string, object> datas)
        {
            // A null dictionary or a missing "info" key returns false before any cast. The
            // "changecode" entry is unboxed straight to bool, so callers must always supply it as
            // a bool.
            if (datas == null || !datas.ContainsKey("info")) return false;

            SaleCouponInfo info = (SaleCouponInfo)datas["info"];

            bool code = (bool)datas["changecode"];

            // An empty coupon code is rejected before any duplicate lookup or update runs.
            if (info.CouponCode == string.Empty) return false;
            if (code)
            {
                //判断新优惠码是否存在,存在,报错
                SaleCouponInfo c = SaleProductPrice.SelectSaleCouponInfo(info.CouponCode);
                if (c != null)
                {
                    // An existing holder with AccessMode -1 or 4 blocks the new code on every
                    // website. Modes 1, 2 and 3 block it only when the WebSiteMark strings are
                    // identical. Any other mode lets the edit go ahead.
                    if (c.AccessMode == -1 || c.AccessMode == 4)
                        return false;
                    if ((c.AccessMode == 3 || c.AccessMode == 1 || c.AccessMode == 2) && c.WebSiteMark == info.WebSiteMark)
                        return false;
                }
            }
            //修改
            Hashtable h = new Hashtable();
            // Only these nine columns are written to the row identified by info.Guid. Fields such
            // as CouponValue, CouponPercent, CouponEnable and CouponCheckCode are left out and
            // keep their stored values. Each key is added once, since Hashtable.Add throws on a
            // duplicate key.
            h.Add(ARule.SaleCouponInfo.CouponCode, info.CouponCode);
            h.Add(ARule.SaleCouponInfo.CouponStatus, info.CouponStatus);
            h.Add(ARule.SaleCouponInfo.Used, info.Used);
            h.Add(ARule.SaleCouponInfo.CouponTimeStart, info.CouponTimeStart);
            h.Add(ARule.SaleCouponInfo.CouponTimeEnd, info.CouponTimeEnd);
            h.Add(ARule.SaleCouponInfo.WebSiteMark, info.WebSiteMark);
            h.Add(ARule.SaleCouponInfo.GameServerCode, info.GameServerCode);
            h.Add(ARule.SaleCouponInfo.AccessMode, info.AccessMode);
            h.Add(ARule.SaleCouponInfo.DiscountType, info.DiscountType);
            return SaleProductPrice.UpdateSaleCouponInfo(h, info.Guid);
           
        }

        /// <summary>
        /// 删除优惠券
        /// </summary>
        /// <param name="infoguid">优惠券的唯一Guid</param>
        /// <returns>操作是否成功:
        ///     -0:操作失败
        ///     -1:操作成功</returns>
        public static bool Delete(Guid infoguid)
        {
            // The data layer's delete result is passed back unchanged.
            return SaleProductPrice.DeleteSaleCouponInfo(infoguid);
        }


        /// <summary>
        /// 根据优惠码获取优惠券对象
        /// </summary>
        /// <param name="couponcode">优惠码</param>
        /// <param name="couponcheckcode">校验码</param>
        /// <returns>返回的优惠券对象,当未找到指示的优惠券时,将返回NULL</returns>
        public static SaleCouponInfo GetInfo(string couponcode, string couponcheckcode)
        {
            // The lookup uses the code alone. The coupon is then dropped if CouponEnable is zero
            // or less, or if the current time falls outside CouponTimeStart to CouponTimeEnd, both
            // ends inclusive.
            SaleCouponInfo info = SaleProductPrice.SelectSaleCouponInfo(couponcode);
            if(info == null || info.CouponEnable <= 0 || info.CouponTimeStart > DateTime.Now || info.CouponTimeEnd < DateTime.Now)
                return null;
            // A wrong check code gives the same null result as a missing or expired coupon, so
            // callers cannot tell these cases apart.
            if (!CheckCodeMatches(info, couponcheckcode))
                return null;
            return info;
        }

        private static bool CheckCodeMatches(SaleCouponInfo info, string checkcode)
        {
            // Null is treated as empty on both sides, so a stored null matches a caller's "" and
            // the reverse. The ordinal comparison is case-sensitive, so "ab" does not match "AB".
            return string.Equals(info.CouponCheckCode ?? string.Empty, checkcode ?? string.Empty, StringComparison.Ordinal);
        }

        /// <summary>
        /// 根据优惠码、网站编号和游戏大区编号获取优惠券对象
        /// </summary>
        /// <param name="code">优惠码</param>
        /// <param name="checkcode">校验码</param>
        /// <param name="websitemark">网站编号</param>
        /// <param name="gameservercode">游戏大区编号</param>
        /// <returns>返回的优惠券对象,当未找到指示的优惠券时,将返回NULL</returns>
        public static SaleCouponInfo GetInfo(string code, string checkcode, string websitemark, string gameservercode)
        {
            // Only the code is sent as a filter, through the site query (issite true). Website and
            // game filtering happen in memory in the loop below.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Code", code);

            IList<SaleCouponInfo> list = Search(parameters, true);



            if (list != null && (list.Count > 0))
            {

                int i = 0;
                SaleCouponInfo info = null;
                // Candidates are checked in the order the query returns them. The first one that
                // passes every check is returned, so when several coupons share a code, row order
                // decides which one wins.
                for (; i < list.Count; i++)
                {
                    info = list[i];

                    if (info.CouponEnable <= 0 || info.CouponTimeStart > DateTime.Now || info.CouponTimeEnd < DateTime.Now)
                        continue;

                    if (!CheckCodeMatches(info, checkcode))
                        continue;

                    // AccessMode is cast to the enum unchecked. A stored value with no matching
                    // case falls to the default branch and is rejected.
                    CouponAccessModeType type = (CouponAccessModeType)info.AccessMode;

                    bool result = false;
                    switch (type)
                    {

                        // This mode accepts the coupon for any website and game without looking at
                        // either.
                        case CouponAccessModeType.AllAccessDisability:
                            result = true;
                            break;
                        case CouponAccessModeType.AllAccessEnable:
                            // z counts one point for a website match and one for a game match, and
                            // both are needed (z == 2). The website must equal one comma-separated
                            // entry exactly. The game check compares only the first three
                            // characters. For example, stored "A01x/B02y" and caller "B02z" match,
                            // because "B02" equals "B02".
                            int z = 0;
                            if (info.WebSiteMark != null && info.GameServerCode != null)
                            {
                                if (info.WebSiteMark.Contains(","))
                                {
                                    string[] w = info.WebSiteMark.Split(',');
                                    for (int j = 0; j < w.Length; j++)
                                    {
                                        if (w[j]== websitemark)
                                        {
                                            z++;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    if (websitemark == info.WebSiteMark)
                                    {
                                        z++;
                                    }
                                    else
                                    {
                                        z = 0;
                                    }
                                }

                                if (info.GameServerCode.Contains("/"))
                                {
                                    string[] g = info.GameServerCode.Split('/');
                                    for (int j = 0; j < g.Length; j++)
                                    {
                                        // Substring(0, 3) needs every stored segment and the
                                        // caller's game code to have at least three characters; a
                                        // shorter string throws ArgumentOutOfRangeException.
                                        if (g[j].Substring(0, 3) == gameservercode.Substring(0,3))
                                        {
                                            z++;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    if (gameservercode.Substring(0,3) == info.GameServerCode.Substring(0,3))
                                    {
                                        z++;
                                    }
                                    else
                                    {
                                        // Resetting z here makes a game mismatch fail the coupon
                                        // even when the website already matched.
                                        z = 0;
                                    }
                                }

                                if (z == 2)
                                {
                                    result = true;
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                result = false;
                            }
                            break;

                        case CouponAccessModeType.WebSingleGameMulitDisability:
                            // This mode has the same two-point scheme as the branch above, counted
                            // in y. The difference is that the game code must equal a
                            // '/'-separated stored entry in full, not just its first three
                            // characters.
                            int y = 0;
                            if (info.WebSiteMark != null && info.GameServerCode != null)
                            {
                                if (info.WebSiteMark.Contains(","))
                                {
                                    string[] w = info.WebSiteMark.Split(',');
                                    for (int j = 0; j < w.Length; j++)
                                    {
                                        if (w[j] == websitemark)
                                        {
                                            y++;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    if (websitemark == info.WebSiteMark)
                                    {
                                        y++;
                                    }
                                    else
                                    {
                                        z = 0;
                                    }
                                }

                                if (info.GameServerCode.Contains("/"))
                                {
                                    string[] g = info.GameServerCode.Split('/');
                                    for (int j = 0; j < g.Length; j++)
                                    {
                                        if (g[j] == gameservercode)
                                        {
                                            y++;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    if (gameservercode == info.GameServerCode)
                                    {
                                        y++;
                                    }
                                    else
                                    {
                                        // A game mismatch resets y, so the website point alone can
                                        // never reach 2.
                                        y = 0;
                                    }
                                }

                                if (y == 2)
                                {
                                    result = true;
                                }
                                else
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                result = false;
                            }
                            break;
                        case CouponAccessModeType.WebSiteDisability:
                            // Only the website is checked in this mode; the game server code is
                            // ignored. The website must equal one comma-separated entry, or the
                            // whole single value, exactly. A null on either side fails.
                            if (info.WebSiteMark != null && websitemark != null)
                            {
                                if (info.WebSiteMark.Contains(","))
                                {
                                    string[] web = info.WebSiteMark.Split(',');
                                    for (int j = 0; j < web.Length; j++)
                                    {
                                        if (web[j] == websitemark)
                                        {
                                            result = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    if (info.WebSiteMark == websitemark)
                                    {
                                        result = true;
                                    }
                                }
                            }
                            else
                            {
                                result = false;
                            }
                            break;
                        case CouponAccessModeType.GameDisability:
                            // Only the game is checked in this mode. GameServerCode is read
                            // without a null test; coupons built by Search never hold null here,
                            // because a DBNull column becomes string.Empty.
                            if (info.GameServerCode.Contains("/"))
                            {
                                string[] game = info.GameServerCode.Split('/');
                                for (int j = 0; j < game.Length; j++)
                                {
                                    if (game[j].Substring(0, 3) == gameservercode.Substring(0, 3))
                                    {
                                        result = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // A single stored code is compared by its first three characters
                                // against the caller's first three, as for a '/' list.
                                if (info.GameServerCode.StartsWith(gameservercode.Substring(0, 3), StringComparison.Ordinal))
                                {
                                    result = true;
                                }
                            }
                            break;

                        default:
                            // Any mode not listed, including undefined values, rejects the coupon.
                            result = false;
                            break;
                    }

                    // A failing candidate does not end the search; the loop moves on to the next
                    // row with the same code.
                    if (result)
                        return info;

                }
                // null is returned when rows were found but none passed the enable, time, check
                // code and access mode tests.
                return null;
            }
            else
            {
                return null;
            }


        }

        /// <summary>
        /// 根据指定的查询条件查询优惠券
        /// </summary>
        /// <param name="couponData">查询条件:
        ///     StartTime(可选):表示查询起始时间
        ///     EndTime(可选):表示查询结束时间
        ///     CouponType(可选):表示优惠券的类型
        ///     Code(可选):优惠券码
        ///     SiteMark(可选):网站
        ///     GameCode(可选):大区
        ///     </param>
        /// <param name="issite">是否查询网站优惠券</param>
        /// <returns>指定查询条件的优惠券列表,未找到则返回空白列表</returns>
        public static IList<SaleCouponInfo> Search(Dictionary<string, object> couponData, bool issite)
        {
            Hashtable h = new Hashtable();
            // Each optional key adds one column filter. StartTime and EndTime map to CreateTime
            // and CreateTimeEnd, so they filter by creation time, not the coupon's validity
            // window. The casts require StartTime and EndTime to be boxed DateTime values and
            // CouponType a boxed int.
            if (couponData.ContainsKey("StartTime"))
            {
                h.Add(ARule.SaleCouponInfo.CreateTime, (DateTime)couponData["StartTime"]);
            }
            if (couponData.ContainsKey("EndTime"))
            {
                h.Add(ARule.SaleCouponInfo.CreateTimeEnd, (DateTime)couponData["EndTime"]);
            }
            if (couponData.ContainsKey("CouponType"))
            {
                h.Add(ARule.SaleCouponInfo.CouponStatus, (int)couponData["CouponType"]);
            }
            if (couponData.ContainsKey("Code"))
                h.Add(ARule.SaleCouponInfo.CouponCode, couponData["Code"].ToString());
            if (couponData.ContainsKey("SiteMark"))
                h.Add(ARule.SaleCouponInfo.WebSiteMark, couponData["SiteMark"].ToString());
            if (couponData.ContainsKey("GameCode"))
                h.Add(ARule.SaleCouponInfo.GameServerCode, couponData["GameCode"].ToString());
            DataSet set = new DataSet();
            // issite chooses between the plain list query and the site list query. The DataSet
            // created above is always replaced by the query's result.
            if (!issite)
                set = SaleProductPrice.SelectSaleCouponInfoList(h);
            else
                set = SaleProductPrice.SelectSiteSaleCouponInfoList(h);

            IList<SaleCouponInfo> infos = new List<SaleCouponInfo>();
            // A null set or one with no tables gives an empty list, so Search returns an empty
            // list rather than null in these cases.
            if (set == null || set.Tables.Count <= 0)
                return infos;
            DataTable table = set.Tables[0];
            int j = 0;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // j is reset for each row; 1 means the row is kept.
                j = 0;

                // When GameCode is given, it is checked again per row against GameServerCode in
                // three ways. If the stored value has '/' and the requested code has ',', a
                // segment must equal the whole requested string. If the stored value has '/' and
                // the requested code has no ',', a segment's first three characters must equal the
                // requested code. If the stored value has no '/', it is split on ',' and an entry
                // must match exactly. For example, stored "A01x/B02y" with requested "B02"
                // matches.
                if (couponData.ContainsKey("GameCode"))
                {
                    if (table.Rows[i]["GameServerCode"].ToString().Contains("/"))
                    {
                        string[] strarray = table.Rows[i]["GameServerCode"].ToString().Split('/');
                        if (couponData["GameCode"].ToString().Contains(","))
                        {
                            for (int k = 0; k < strarray.Length; k++)
                            {
                                string samestr = strarray[k];
                                if (samestr == couponData["GameCode"].ToString())
                                {
                                    j = 1;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int k = 0; k < strarray.Length; k++)
                            {
                                string samestr = strarray[k];
                                // A '/'-separated segment shorter than three characters makes
                                // Substring(0, 3) throw.
                                if (samestr.Substring(0, 3) == couponData["GameCode"].ToString())
                                {
                                    j = 1;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        string[] strarray = table.Rows[i]["GameServerCode"].ToString().Split(',');
                        for (int k = 0; k < strarray.Length; k++)
                        {
                            string samestr = strarray[k];
                            if (samestr == couponData["GameCode"].ToString())
                            {
                                j = 1;
                                break;
                            }
                        }
                    }
                }
                else
                    j = 1;

                if (j == 1)
                {
                    // Each DBNull column gets a default: "" or string.Empty for text, 0 for
                    // numbers, DateTime.MinValue for times, Guid.Empty for the key, and false for
                    // Used. The two decimal columns are parsed from their text form with
                    // Convert.ToDecimal, which uses the current culture.
                    SaleCouponInfo info = new SaleCouponInfo();
                    info.CouponCheckCode = table.Rows[i]["CouponCheckCode"] != DBNull.Value ? table.Rows[i]["CouponCheckCode"].ToString() : "";
                    info.CouponCode = table.Rows[i]["CouponCode"] != DBNull.Value ? table.Rows[i]["CouponCode"].ToString() : "";
                    // The (int), (DateTime), (Guid) and (bool) unboxing casts need the column to
                    // hold exactly that type; any other type throws InvalidCastException.
                    info.CouponEnable = table.Rows[i]["CouponEnable"] != DBNull.Value ? (int)table.Rows[i]["CouponEnable"] : 0;
                    info.CouponPercent = table.Rows[i]["CouponPercent"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["CouponPercent"].ToString()) : 0;
                    info.CouponStatus = table.Rows[i]["CouponStatus"] != DBNull.Value ? (int)table.Rows[i]["CouponStatus"] : 0;
                    info.CouponTimeEnd = table.Rows[i]["CouponTimeEnd"] != DBNull.Value ? (DateTime)table.Rows[i]["CouponTimeEnd"] : DateTime.MinValue;
                    info.CouponTimeStart = table.Rows[i]["CouponTimeStart"] != DBNull.Value ? (DateTime)table.Rows[i]["CouponTimeStart"] : DateTime.MinValue;
                    info.CouponValue = table.Rows[i]["CouponValue"] != DBNull.Value ? Convert.ToDecimal(table.Rows[i]["CouponValue"].ToString()) : 0;
                    info.CreateTime = table.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)table.Rows[i]["CreateTime"] : DateTime.MinValue;
                    info.Guid = table.Rows[i]["Guid"] != DBNull.Value ? (Guid)table.Rows[i]["Guid"] : Guid.Empty;
                    info.Used = table.Rows[i]["Used"] != DBNull.Value ? (bool)table.Rows[i]["Used"] : false;
                    info.AccessMode = table.Rows[i]["AccessMode"] != DBNull.Value ? (int)table.Rows[i]["AccessMode"] : 0;
                    info.WebSiteMark = table.Rows[i]["WebSiteMark"] != DBNull.Value ? table.Rows[i]["WebSiteMark"].ToString() : string.Empty;
                    info.GameServerCode = table.Rows[i]["GameServerCode"] != DBNull.Value ? table.Rows[i]["GameServerCode"].ToString() : string.Empty;
                    info.DiscountType = table.Rows[i]["DiscountType"] != DBNull.Value ? (int)table.Rows[i]["DiscountType"] : 0;
                    infos.Add(info);
                }
            }
            // The table and set are disposed after every row has been copied into plain objects,
            // so the returned list does not depend on them.
            table.Dispose();
            set.Dispose();
            return infos;
        }
    }
}
