/*
 * Stores daily visitor counts of each web site, along with their logs, and sets those counts next
 * to the sale orders of the same day. Visitor rows are matched to orders by site mark and by the
 * first ten characters of their dates. That match relies on both dates being stored as text that
 * begins with yyyy-MM-dd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class WebSiteGuestManage
    {
        public bool AddWebSiteGuest(WebSiteGuestInfo info)
        {
            return Table.Insert(info);
        }

        public void AddWebSiteGuestLog(WebSiteGuestLog log)
        {
            Table.Insert(log);
        }

        public bool DeleteWebSiteGuest(Guid guestguid)
        {
            return Table.Delete<WebSiteGuestInfo>(guestguid);
        }

        public DataTable GoldOrderAnalysis(WebSiteGuestQuery query)
        {
            // Each site's visitors by day next to its orders and completed orders of that day.
            List<object> args = new List<object> { query.StartTime, query.EndTime == DateTime.MinValue ? DateTime.MaxValue : query.EndTime, (int)Arguments.Named.SaleOrderStatus.Complete };
            // The site filter is added only when a site mark is given. The mark then becomes @p3,
            // after the three fixed arguments.
            string site = string.IsNullOrEmpty(query.WebSiteMark) ? string.Empty : " AND g.WebSiteMark = @p3";
            if (site != string.Empty) args.Add(query.WebSiteMark);
            string orders = "FROM SaleOrderInfo o WHERE o.WebSiteMark = g.WebSiteMark AND substr(o.CreateTime, 1, 10) = substr(g.Date, 1, 10)";
            // Both counts run once per visitor row. Completed orders reuse the same subquery with
            // the status test added.
            DataTable t = DAL.Database.Connection.Query("SELECT g.WebSiteMark, g.Date, g.VisitorsCount, g.VisitorsIPCount, (SELECT COUNT(*) " + orders + ") AS Orders,"
                + " (SELECT COUNT(*) " + orders + " AND o.Status = @p2) AS CompletedOrders FROM WebSiteGuestInfo g WHERE g.Date >= @p0 AND g.Date < @p1" + site + " ORDER BY g.Date, g.WebSiteMark", args.ToArray()).Tables[0];
            return Sql.Typed(t, typeof(int), "Orders", "CompletedOrders");
        }

        public IList<WebSiteGuestLog> SearchWebSiteGuestLog(Guid guestguid)
        {
            return Table.Rows<WebSiteGuestLog>(DAL.Database.Connection.Query("SELECT * FROM WebSiteGuestLog WHERE GuestGuid = @p0 ORDER BY CreateTime", guestguid).Tables[0]);
        }

        public bool UpdateWebSiteGuest(WebSiteGuestInfo info)
        {
            return Table.Update(info);
        }

        public WebSiteGuestInfo WebSiteGuestGet(Guid Guid)
        {
            return Table.Select<WebSiteGuestInfo>(Guid);
        }

        public List<Guid> WebSiteGuestListAdd(List<WebSiteGuestInfo> list)
        {
            // A site's day is counted once: records of a site and day already stored are not added.
            // The Guids of the records added come back.
            List<Guid> added = new List<Guid>();
            foreach (WebSiteGuestInfo info in list)
            {
                // Only the day part is compared, so a second record for the same site and day is
                // skipped even if its time differs.
                if (Convert.ToInt32(DAL.Database.Connection.Scalar("SELECT COUNT(*) FROM WebSiteGuestInfo WHERE WebSiteMark = @p0 AND substr(Date, 1, 10) = substr(@p1, 1, 10)", info.WebSiteMark, info.Date)) > 0)
                    continue;
                // A record without a Guid gets a new one, set on the caller's object, so the
                // returned Guid matches it. A failed insert is simply left out of the result.
                if (info.Guid == Guid.Empty) info.Guid = Guid.NewGuid();
                if (Table.Insert(info)) added.Add(info.Guid);
            }
            return added;
        }

        public DataTable WebSiteGuestSearch(Dictionary<WebSiteGuestInfo.Value, object> dic)
        {
            return new Sql().Equal(dic, "StartTime", "Date >= {0}", "EndTime", "Date < {0}", "WebSiteMark", "WebSiteMark IN ({0})").Query("SELECT * FROM WebSiteGuestInfo", "ORDER BY Date, WebSiteMark").Tables[0];
        }
    }
}
