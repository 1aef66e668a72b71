using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Arguments.CRM;
using DAL.Database;
using DAL.Database.SqlServe;
using IDAL;
using Model;

namespace SQLServerImp
{
    public class CRMOrderInfoManage : ICRMOrderInfoManage
    {
        /// <summary>
        /// The lock and owner columns, written as given (null releases them).
        /// </summary>
        private static readonly string[] Locks = { "LockUserCode", "LockUserName", "Owner" };

        public bool Add(CRMOrderInfo info)
        {
            return Table.Insert(Crypt(info, BLL.Common.DESEnCode));
        }

        /// <summary>
        /// Each entry gives an order (its Guid as text) to an owner.
        /// </summary>
        public bool AllocationOrder(Dictionary<string, object> dic)
        {
            return dic.All(e => Connection.Execute("UPDATE CRMOrderInfo SET Owner = @p0 WHERE Guid = @p1", e.Value, new Guid(e.Key)) > 0);
        }

        public bool CheckIsCrm(Guid Guid)
        {
            return Convert.ToInt64(Connection.Scalar("SELECT COUNT(*) FROM CRMOrderInfo WHERE Guid = @p0", Guid)) > 0;
        }

        /// <summary>
        /// The manager's CRM orders placed on another site than the one of their player.
        /// </summary>
        public DataSet CrmChangeWebSiteOrderSearch(Dictionary<string, object> dic)
        {
            return CRMManage.Report(dic, "c", "c.GuidManage = {0} AND c.WebSiteMark <> (SELECT WebSiteMark FROM PlayerInfo WHERE Guid = c.GuidPlayer)").Query("SELECT c.* FROM CRMOrderInfo c", "ORDER BY c.CreateTime");
        }

        /// <summary>
        /// One page of the orders; query.RecordCount takes the number of all matching orders.
        /// </summary>
        public DataTable CrmOrderPageSearch(CRMOrderQuery query)
        {
            int count;
            DataTable page = Search(query).Page("SELECT c.*", "FROM CRMOrderInfo c", "c.CreateTime DESC", query.PageSize, query.PageIndex - 1, out count).Tables[0];
            query.RecordCount = count;
            return page;
        }

        public DataSet CrmOrderSearch(CRMOrderQuery query)
        {
            return Search(query).Query("SELECT c.* FROM CRMOrderInfo c", "ORDER BY c.CreateTime DESC");
        }

        /// <summary>
        /// The manager's CRM orders; "type" is the order type.
        /// </summary>
        public DataSet CrmSaleOrderAnalysis(Dictionary<string, object> dic)
        {
            Sql q = CRMManage.Report(dic, "c", "c.GuidManage = {0}");
            if (dic["type"] + string.Empty != string.Empty) q.And("c.OrderType = {0}", Convert.ToInt32(dic["type"]));
            return q.Query("SELECT c.* FROM CRMOrderInfo c", "ORDER BY c.CreateTime");
        }

        public DataTable GetCRMUserOrder(string username)
        {
            return Connection.Query("SELECT * FROM CRMOrderInfo WHERE Owner = @p0 ORDER BY CreateTime DESC", username).Tables[0];
        }

        /// <summary>
        /// The buyer's e-mail and the payment e-mail of the sale order.
        /// </summary>
        public void GetEmails(Guid Guid, ref string email, ref string priceEmail)
        {
            DataTable order = Connection.Query("SELECT Email, (SELECT PriceEmail FROM PaymentPaypal WHERE GuidOrder = s.Guid LIMIT 1) FROM SaleOrderInfo s WHERE Guid = @p0", Guid).Tables[0];
            if (order.Rows.Count == 0) return;
            email = order.Rows[0][0] + string.Empty;
            priceEmail = order.Rows[0][1] + string.Empty;
        }

        public CRMOrderInfo GetInfo(Guid orderguid)
        {
            CRMOrderInfo info = Table.Select<CRMOrderInfo>(orderguid);
            return info == null ? null : Crypt(info, BLL.Common.DESDeCode);
        }

        /// <summary>
        /// Writes the status and the other fields that are set.
        /// </summary>
        public bool Operate(CRMOrderInfo info)
        {
            return Set(info, "Status");
        }

        /// <summary>
        /// Writes the lock holder and owner as given, and the other fields that are set.
        /// </summary>
        public bool Update(CRMOrderInfo info)
        {
            return Set(info, Locks);
        }

        /// <summary>
        /// The player's sale orders by code.
        /// </summary>
        public Dictionary<string, object> PlayerOlderOrderGet(Guid playerguid)
        {
            DataTable orders = Connection.Query("SELECT s.* FROM SaleOrderInfo s JOIN PlayerInfo p ON p.Email = s.Email WHERE p.Guid = @p0 ORDER BY s.CreateTime", playerguid).Tables[0];
            Dictionary<string, object> dic = new Dictionary<string, object>();
            foreach (SaleOrderInfo order in Table.Rows<SaleOrderInfo>(orders)) dic[order.Code] = order;
            return dic;
        }

        private static Sql Search(CRMOrderQuery query)
        {
            Sql q = new Sql();
            if (query.StartTime != DateTime.MinValue) q.And("c.CreateTime >= {0}", query.StartTime);
            if (query.EndTime != DateTime.MinValue) q.And("c.CreateTime <= {0}", query.EndTime);
            if (query.Status != null) q.And("c.Status = {0}", query.Status);
            if (!string.IsNullOrEmpty(query.Owner)) q.And("c.Owner = {0}", query.Owner);
            return q;
        }

        /// <summary>
        /// Updates the given columns and every other column holding a value.
        /// </summary>
        private static bool Set(CRMOrderInfo info, params string[] always)
        {
            CRMOrderInfo row = Crypt(info, BLL.Common.DESEnCode);
            Dictionary<string, object> columns = new Dictionary<string, object>();
            foreach (System.Reflection.PropertyInfo p in typeof(CRMOrderInfo).GetProperties())
            {
                object value = p.GetValue(row, null);
                if (p.Name != "Guid" && (always.Contains(p.Name) || (value != null && !value.Equals(p.PropertyType.IsValueType ? Activator.CreateInstance(p.PropertyType) : null))))
                    columns[p.Name] = value;
            }
            return Table.Update<CRMOrderInfo>(columns, info.Guid);
        }

        /// <summary>
        /// A copy of the order whose e-mails are passed through DES with Tool.EmailKey: they are
        /// kept encrypted in the table.
        /// </summary>
        private static CRMOrderInfo Crypt(CRMOrderInfo info, Func<string, string, string> des)
        {
            CRMOrderInfo copy = new CRMOrderInfo();
            Table.Copy(info, copy);
            if (!string.IsNullOrEmpty(copy.Email)) copy.Email = des(copy.Email, Tool.EmailKey);
            if (!string.IsNullOrEmpty(copy.PriceEmail)) copy.PriceEmail = des(copy.PriceEmail, Tool.EmailKey);
            return copy;
        }
    }
}
