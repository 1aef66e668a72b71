/*
 * Keeps a customer book apart from the shop's orders: customers, their characters and their orders
 * are stored and read by Guid, and can be imported from a gold sale order or a power-leveling
 * order. Each import first calls OrderCustomer, which reads the order with the OrderSources query
 * of its type and finds the customer by the order's e-mail. The customer import needs only the
 * order, while the character and order imports also need the customer. CharacterOf links a
 * character by customer, name and server, and SearchCustomer turns a dictionary of criteria into a
 * paged query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL.Database;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class CustomerManage
    {
        /// <summary>
        /// These texts are returned to callers as answers, and InportCustomerInfo compares
        /// OrderMissing by value, so the two texts must differ.
        /// </summary>
        private const string OrderMissing = "获取当前订单信息失败，请查证后再试！";
        private const string CustomerMissing = "该订单的客户信息尚未导入";

        // the orders a customer is imported from, by order type: 1 gold sale order, 2 power-leveling order
        private static readonly string[] OrderSources =
        {
            null,
            "SELECT Code, Email, Fullname AS FullName, PhoneOne AS Phone, Country, CharacterName, GameServerCode, WebSiteMark, PayMethod, CreateIP, CreateTime, SaleTotalPrice AS TotalPrice, SaleTotalValue AS ProductValue, '' AS ProductName FROM SaleOrderInfo WHERE Guid = @p0",
            "SELECT Code, Email, PlayerFullname AS FullName, PhoneNumber AS Phone, '' AS Country, CharacterName, GameServerCode, WebSiteMark, PayMethod, ClientIP AS CreateIP, CreateTime, TotalPrice, 0 AS ProductValue, OrderContent AS ProductName FROM PLOrderInfo WHERE Guid = @p0",
        };

        public bool AddCharacterInfo(CharacterInfo _info)
        {
            return Table.Insert(_info);
        }

        public bool AddCustemerList(IList<CustomerInfo> _list)
        {
            // All stops at the first insert that fails and returns false, and nothing here removes
            // the customers inserted before it. An empty list gives true.
            return _list.All(Table.Insert);
        }

        public bool AddCustomerInfo(CustomerInfo _info)
        {
            return Table.Insert(_info);
        }

        public bool AddCustomerOrder(CustomerOrder _order)
        {
            return Table.Insert(_order);
        }

        public bool DeleteCharacter(Guid _characterguid)
        {
            return Table.Delete<CharacterInfo>(_characterguid);
        }

        public bool DeleteCustomerInfo(Guid _customerguid)
        {
            return Table.Delete<CustomerInfo>(_customerguid);
        }

        public bool DeleteCustomerOrder(Guid _orderguid)
        {
            return Table.Delete<CustomerOrder>(_orderguid);
        }

        public DataTable GetCharacterByCustomer(Guid _customerguid)
        {
            return Connection.Query("SELECT * FROM CharacterInfo WHERE CustomerGuid = @p0 ORDER BY CharacterName", _customerguid).Tables[0];
        }

        public CharacterInfo GetCharacterInfo(Guid _characterguid)
        {
            return Table.Select<CharacterInfo>(_characterguid);
        }

        public CustomerInfo GetCustomer(Guid Guid)
        {
            return Table.Select<CustomerInfo>(Guid);
        }

        public CustomerOrder GetCustomerOrder(Guid _orderguid)
        {
            return Table.Select<CustomerOrder>(_orderguid);
        }

        /// <summary>The VIP level of the customer (found by e-mail) who placed the order.</summary>
        public string GetCustomerStatus(Guid _orderguid, int _ordertype)
        {
            DataRow order;
            CustomerInfo customer;
            // OrderCustomer returns null only after it has set customer, so the level is read only
            // when both the order and its customer were found. Otherwise the lookup's message is
            // returned in place of a level.
            return OrderCustomer(_orderguid, _ordertype, out order, out customer) ?? customer.UserLevel.ToString();
        }

        public DataTable GetOrderByCustomer(Guid _customerguid)
        {
            return Connection.Query("SELECT * FROM CustomerOrder WHERE CustomerGuid = @p0 ORDER BY OrderTime DESC", _customerguid).Tables[0];
        }

        /// <summary>Adds the order's character to its customer.</summary>
        public string InportCharacterInfo(Guid _orderguid, int _ordertype)
        {
            DataRow order;
            CustomerInfo customer;
            // A missing order or customer returns the lookup's message before anything is written.
            string missing = OrderCustomer(_orderguid, _ordertype, out order, out customer);
            if (missing != null)
                return missing;
            // A character already recorded for this customer with the same name and server is not
            // added twice.
            if (CharacterOf(customer.Guid, order) != Guid.Empty)
                return "角色信息已存在";
            // Name and server are taken from the order row, and every other text column is filled
            // with an empty string.
            CharacterInfo character = new CharacterInfo { Guid = Guid.NewGuid(), CustomerGuid = customer.Guid, CharacterName = order["CharacterName"].ToString(), GameServerInfo = order["GameServerCode"].ToString(), Account = string.Empty, PassWord = string.Empty, Remark = string.Empty, WowarmoryLink = string.Empty, Extend1 = string.Empty, Extend2 = string.Empty, Extend3 = string.Empty };
            return Table.Insert(character) ? "导入角色信息成功" : "导入角色信息失败";
        }

        /// <summary>Adds the customer of the order (by e-mail) unless known.</summary>
        public string InportCustomerInfo(Guid _orderguid, int _ordertype, string _username)
        {
            DataRow order;
            CustomerInfo customer;
            // Only a missing order stops this import; the customer-missing answer is the expected
            // case here, and customer is then null.
            if (OrderCustomer(_orderguid, _ordertype, out order, out customer) == OrderMissing)
                return OrderMissing;
            if (customer != null)
                return "客户信息已存在";
            // The order's e-mail is stored as both the contact and the payment e-mail, and it is
            // the column OrderCustomer later uses to find this customer.
            customer = new CustomerInfo { Guid = Guid.NewGuid(), Email = order["Email"].ToString(), PayEmail = order["Email"].ToString(), FullName = order["FullName"].ToString(), Phone = order["Phone"].ToString(), Country = order["Country"].ToString(), City = string.Empty, MSN = string.Empty, Remark = string.Empty, Extend1 = string.Empty, Extend2 = string.Empty, Extend3 = string.Empty, CreateUser = _username, CreateTime = DateTime.Now };
            return Table.Insert(customer) ? "导入客户信息成功" : "导入客户信息失败";
        }

        /// <summary>Adds the order to its customer's orders.</summary>
        public string InputOrderInfo(Guid _orderguid, int _ordertype)
        {
            DataRow order;
            CustomerInfo customer;
            string missing = OrderCustomer(_orderguid, _ordertype, out order, out customer);
            if (missing != null)
                return missing;
            // Orders are matched by code, not by Guid, so one order is imported once. The count is
            // compared as text with "0".
            if (Connection.Scalar("SELECT COUNT(*) FROM CustomerOrder WHERE OrderCode = @p0", order["Code"]).ToString() != "0")
                return "订单信息已存在";
            // CharacterGuid is Guid.Empty unless the character was imported first. ProductValue
            // and ProductName come from the OrderSources aliases, which are a fixed 0 or empty
            // text when a source lacks the column.
            CustomerOrder item = new CustomerOrder
            {
                Guid = Guid.NewGuid(), CustomerGuid = customer.Guid, CharacterGuid = CharacterOf(customer.Guid, order), CharacterName = order["CharacterName"].ToString(),
                OrderCode = order["Code"].ToString(), OrderType = _ordertype.ToString(), OrderTime = (DateTime)order["CreateTime"], CreateTime = DateTime.Now, CreateIp = order["CreateIP"].ToString(),
                GameServerCode = order["GameServerCode"].ToString(), WebSiteMark = order["WebSiteMark"].ToString(), PayMethod = order["PayMethod"].ToString(),
                ProductName = order["ProductName"].ToString(), ProductValue = Convert.ToDecimal(order["ProductValue"]), TotalPrice = Convert.ToDecimal(order["TotalPrice"]),
                Preferential = string.Empty, Extend1 = string.Empty, Extend2 = string.Empty, Extend3 = string.Empty,
            };
            return Table.Insert(item) ? "导入订单信息成功" : "导入订单信息失败";
        }

        /// <summary>The order and its customer (found by e-mail); what to answer when either is missing, else null.</summary>
        private static string OrderCustomer(Guid orderguid, int ordertype, out DataRow order, out CustomerInfo customer)
        {
            order = null;
            customer = null;
            // ordertype indexes OrderSources, where 1 and 2 pick a query. Type 0 (the null entry),
            // negative types and types past the array count as a missing order, and no query is
            // run.
            DataTable table = ordertype < 1 || ordertype >= OrderSources.Length ? null : Connection.Query(OrderSources[ordertype], orderguid).Tables[0];
            if (table == null || table.Rows.Count == 0)
                return OrderMissing;
            order = table.Rows[0];
            // When several customers share the e-mail, the first row returned is used.
            DataTable customers = Connection.Query("SELECT * FROM CustomerInfo WHERE Email = @p0", order["Email"].ToString()).Tables[0];
            if (customers.Rows.Count == 0)
                return CustomerMissing;
            customer = CustomerInfo.GetModel(customers.Rows[0]);
            return null;
        }

        /// <summary>
        /// Gives the Guid of the customer's character with the order's name and server code, the
        /// first one on duplicates, or Guid.Empty when there is none.
        /// </summary>
        private static Guid CharacterOf(Guid customer, DataRow order)
        {
            DataTable table = Connection.Query("SELECT Guid FROM CharacterInfo WHERE CustomerGuid = @p0 AND CharacterName = @p1 AND GameServerInfo = @p2", customer, order["CharacterName"].ToString(), order["GameServerCode"].ToString()).Tables[0];
            return table.Rows.Count == 0 ? Guid.Empty : (Guid)table.Rows[0][0];
        }

        /// <summary>One page of the customers that match _dic, and the count of all that match.</summary>
        public DataTable SearchCustomer(Dictionary<CustomerInfo.Member, object> _dic, int PageSize, out int _total, int PageIndex)
        {
            Sql filter = new Sql();
            foreach (KeyValuePair<CustomerInfo.Member, object> e in _dic)
            {
                // Creation times filter the customer row itself. Order times, server, site, type
                // and code require a matching CustomerOrder, and a character name requires a
                // matching CharacterInfo. Every other member is an equality on the customer column
                // of the same name.
                switch (e.Key)
                {
                    case CustomerInfo.Member.StartCreateTime: filter.Add("c.CreateTime", ">=", e.Value); break;
                    case CustomerInfo.Member.EndCreateTime: filter.Add("c.CreateTime", "<=", e.Value); break;
                    // Start and end order times are separate EXISTS tests, so a customer also
                    // passes when one order is after the start and a different one is before the
                    // end.
                    case CustomerInfo.Member.StartOrderTime: filter.And("EXISTS (SELECT 1 FROM CustomerOrder o WHERE o.CustomerGuid = c.Guid AND o.OrderTime >= {0})", e.Value); break;
                    case CustomerInfo.Member.EndOrderTime: filter.And("EXISTS (SELECT 1 FROM CustomerOrder o WHERE o.CustomerGuid = c.Guid AND o.OrderTime <= {0})", e.Value); break;
                    case CustomerInfo.Member.CharacterName: filter.And("EXISTS (SELECT 1 FROM CharacterInfo h WHERE h.CustomerGuid = c.Guid AND h.CharacterName = {0})", e.Value); break;
                    case CustomerInfo.Member.GameServerCode: case CustomerInfo.Member.WebSiteMark: case CustomerInfo.Member.OrderType: case CustomerInfo.Member.OrderCode:
                        // The member's name is written into the SQL as the CustomerOrder column
                        // name, so these members must match the column names.
                        filter.And("EXISTS (SELECT 1 FROM CustomerOrder o WHERE o.CustomerGuid = c.Guid AND o." + e.Key + " = {0})", e.Value); break;
                    default: filter.Add("c." + e.Key, "=", e.Value); break;
                }
            }
            // PageIndex counts from 1 and is passed on 0-based. Customers come newest first, and
            // _total receives the count of all matches.
            return filter.Page("SELECT c.*", "FROM CustomerInfo c", "c.CreateTime DESC", PageSize, PageIndex - 1, out _total).Tables[0];
        }

        public bool UpdateCharacterInfo(CharacterInfo _info)
        {
            return Table.Update(_info);
        }

        public bool UpdateCustomerInfo(Dictionary<CustomerInfo.Member, object> _attributeset, Guid Guid)
        {
            return Table.Update<CustomerInfo>(_attributeset, Guid);
        }

        public bool UpdateCustomerOrder(CustomerOrder _order)
        {
            return Table.Update(_order);
        }
    }
}
