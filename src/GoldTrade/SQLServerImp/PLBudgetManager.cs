using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Arguments;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class PLBudgetManager
    {
        public bool AddPLBudgetInfo(PLBudgetInfo plbudgetinfo)
        {
            return Table.Insert(plbudgetinfo);
        }

        public bool DeletePLBudgetInfo(Guid budgetguid)
        {
            return Table.Delete<PLBudgetInfo>(budgetguid);
        }

        /// <summary>
        /// The sites' client orders of orders made between StartTime and EndTime with the given
        /// status and game codes (the order's GameServerCode is its game): "orderList" all of them,
        /// "guidList" those cancelled or made invalid, whose cost does not count, and "payList" the
        /// orders' payments. GameCode comes as ''A'',''B''.
        /// </summary>
        public Dictionary<string, DataTable> GetPLSaleClientReport(Dictionary<string, object> bParameters, List<string> WebSiteList)
        {
            List<object> args = new List<object> { bParameters["StartTime"], bParameters["EndTime"], bParameters["Status"] };
            string[] games = bParameters["GameCode"].ToString().Split(',').Select(g => g.Trim('\'')).ToArray();
            string orders = "FROM PLOrderInfo o" + new Sql(args).And("o.CreateTime >= @p0 AND o.CreateTime <= @p1 AND o.Status = @p2").In("o.WebSiteMark", WebSiteList).In("o.GameServerCode", games).Where;
            string clients = "SELECT o.GameServerCode AS GameCode, o.Guid, c.Guid AS GuidClientOrder, c.GuidOrder, c.ClientUserName, c.ClientPrice, c.OtherPrice, c.Status "
                + orders.Replace("FROM PLOrderInfo o", "FROM PLOrderInfo o JOIN PLOrderClient c ON c.GuidOrder = o.Guid");
            object[] values = args.ToArray();
            Dictionary<string, DataTable> result = new Dictionary<string, DataTable>();
            result["orderList"] = Connection.Query(clients, values).Tables[0];
            result["guidList"] = Connection.Query(clients + " AND c.Status IN (" + (int)Named.PLClientOrderStatus.Cancelled + ", "
                + (int)Named.PLClientOrderStatus.invalid + ")", values).Tables[0];
            result["payList"] = Connection.Query("SELECT p.GuidOrder, p.RealAmount FROM PaymentPaypal p WHERE p.GuidOrder IN (SELECT o.Guid "
                + orders + ")", values).Tables[0];
            return result;
        }

        /// <summary>
        /// The budgets whose period overlaps the query's; an unset bound leaves that side open.
        /// </summary>
        public IList<PLBudgetInfo> SelectPLBudgetInfoList(GoldBudgetQuery query)
        {
            return Table.Rows<PLBudgetInfo>(Overlapping("*", query.StartTime, query.EndTime));
        }

        /// <summary>
        /// The sums of the budgets whose period overlaps StartTime..EndTime; null when there is none.
        /// </summary>
        public PLBudgetInfo TotalUpBudget(DateTime StartTime, DateTime EndTime)
        {
            DataTable table = Overlapping("COUNT(*) AS Number, SUM(Accrual) AS Accrual, SUM(AdRate) AS AdRate, SUM(InCome) AS InCome, SUM(Proffer) AS Proffer", StartTime, EndTime);
            if (Convert.ToInt32(table.Rows[0]["Number"]) == 0) return null;
            return Table.Fill(new PLBudgetInfo { StartTime = StartTime, EndTime = EndTime }, table.Rows[0]);
        }

        private static DataTable Overlapping(string columns, DateTime start, DateTime end)
        {
            return Connection.Query("SELECT " + columns + " FROM PLBudgetInfo WHERE (@p0 = @p2 OR EndTime >= @p0) AND (@p1 = @p2 OR StartTime <= @p1)",
                start, end, DateTime.MinValue).Tables[0];
        }

        public bool UpdatePLBudgetInfo(PLBudgetInfo budgetinfo)
        {
            return Table.Update(budgetinfo);
        }
    }
}
