/*
 * Business-layer entry points for customers, their game characters and their orders, plus
 * order-import operations, each forwarding to a static DAL.Customer method. Every public method
 * first checks its arguments (null objects, Guid.Empty keys, empty collections or dictionaries)
 * and returns false, null or a fixed message string without reaching the data layer when a check
 * fails. UpdateCustomer reads the stored customer and sends only the changed fields as a
 * CustomerInfo.Member-keyed dictionary, and SearchCustomer builds a dictionary of the same kind
 * from the filters the caller filled in. GetCharacterByCustomer and GetOrderByCustomer map
 * DataTable rows to models by hand, replacing DBNull with empty strings, Guid.Empty, zero or
 * DateTime.MinValue. The class keeps no fields, so its methods need no call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using Model;
using System.Data;
using Entity;


namespace BLL.Customer
{
    /// <summary>
    /// All members are static and share no state; each result depends only on the arguments and on
    /// what DAL.Customer returns.
    /// </summary>
    public class CustomerManage
    {
        /// <summary>
        /// 创建客户信息
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        public static bool AddCustomer(Model.CustomerInfo _info)
        {
            // The caller must assign the customer's Guid before inserting; a record still holding
            // Guid.Empty is refused with false and the data layer is not called.
            if (_info == null || _info.Guid == Guid.Empty)
                return false;
            else
                return DAL.Customer.AddCustomerInfo(_info);
        }

        /// <summary>
        /// 批量导入客户信息
        /// </summary>
        /// <param name="_list"></param>
        /// <returns></returns>
        public static bool AddCustomerList(IList<CustomerInfo> _list)
        {
            // An empty list returns false, the same result as a failed import, so the return value
            // alone cannot tell "nothing to import" from a failure.
            if (_list == null || _list.Count <= 0)
                return false;
            else
                return DAL.Customer.AddCustemerList(_list);
        }
        /// <summary>
        /// 更新客户信息
        /// </summary>
        /// <param name="_newmodel"></param>
        /// <returns></returns>
        public static bool UpdateCustomer(Model.CustomerInfo _newmodel)
        {
            // A missing model or an empty key returns false before any read is made.
            if (_newmodel == null || _newmodel.Guid == Guid.Empty)
                return false;
            else
            {
                // The stored record is loaded first so that only differing fields are written;
                // when no record has this Guid the method returns false, so an update never
                // creates a customer.
                CustomerInfo _oldmodel = DAL.Customer.GetCustomer(_newmodel.Guid);
                if (_oldmodel == null)
                    return false;
                else
                {
                    // Holds only the fields whose new value differs from the stored one, keyed by
                    // CustomerInfo.Member and passed with the Guid to UpdateCustomerInfo; fields
                    // not compared below, such as CreateUser, cannot be changed through this
                    // method.
                    Dictionary<CustomerInfo.Member, object> _attributeset = new Dictionary<CustomerInfo.Member, object>();
                    // String fields are compared after trimming both sides, so a stored "Paris"
                    // and a new " Paris " count as unchanged and the stored text stays; Equals is
                    // ordinal and case-sensitive, so "paris" against "Paris" counts as changed and
                    // the untrimmed new value is written.
                    if (!_oldmodel.City.Trim().Equals(_newmodel.City.Trim()))
                        _attributeset.Add(CustomerInfo.Member.City, _newmodel.City);
                    // Compared with != directly, with no trimming, as are UserLevel and Status
                    // below.
                    if (_oldmodel.ContactCount != _newmodel.ContactCount)
                        _attributeset.Add(CustomerInfo.Member.ContactCount, _newmodel.ContactCount);
                    if (!_oldmodel.Country.Trim().Equals(_newmodel.Country.Trim()))
                        _attributeset.Add(CustomerInfo.Member.Country, _newmodel.Country);
                    if (!_oldmodel.Email.Trim().Equals(_newmodel.Email.Trim()))
                        _attributeset.Add(CustomerInfo.Member.Email, _newmodel.Email);
                    if (!_oldmodel.Extend1.Trim().Equals(_newmodel.Extend1.Trim()))
                        _attributeset.Add(CustomerInfo.Member.Extend1, _newmodel.Extend1);
                    if (!_oldmodel.Extend2.Trim().Equals(_newmodel.Extend2.Trim()))
                        _attributeset.Add(CustomerInfo.Member.Extend2, _newmodel.Extend2);
                    if (!_oldmodel.Extend3.Trim().Equals(_newmodel.Extend3.Trim()))
                        _attributeset.Add(CustomerInfo.Member.Extend3, _newmodel.Extend3);
                    if (!_oldmodel.FullName.Trim().Equals(_newmodel.FullName.Trim()))
                        _attributeset.Add(CustomerInfo.Member.FullName, _newmodel.FullName);
                    if (!_oldmodel.MSN.Trim().Equals(_newmodel.MSN.Trim()))
                        _attributeset.Add(CustomerInfo.Member.MSN, _newmodel.MSN);
                    // A null stored or new PayEmail always counts as changed, so the new value is
                    // written even when both are null. The comparison ignores leading and trailing
                    // spaces, as the other string fields do.
                    if (_oldmodel.PayEmail == null || _newmodel.PayEmail == null || !_oldmodel.PayEmail.Trim().Equals(_newmodel.PayEmail.Trim()))
                        _attributeset.Add(CustomerInfo.Member.PayEmail, _newmodel.PayEmail);
                    // Phone follows the same rule as PayEmail: a null stored or new value is always
                    // treated as changed and sent in the update.
                    if (_oldmodel.Phone == null || _newmodel.Phone == null || !_oldmodel.Phone.Trim().Equals(_newmodel.Phone.Trim()))
                        _attributeset.Add(CustomerInfo.Member.Phone, _newmodel.Phone);
                    // Remark uses the same trimmed, case-sensitive comparison as the other string
                    // fields.
                    if (!_oldmodel.Remark.Trim().Equals(_newmodel.Remark.Trim()))
                        _attributeset.Add(CustomerInfo.Member.Remark, _newmodel.Remark);
                    if (_oldmodel.UserLevel != _newmodel.UserLevel)
                        _attributeset.Add(CustomerInfo.Member.UserLevel, _newmodel.UserLevel);
                    if (_oldmodel.Status != _newmodel.Status)
                        _attributeset.Add(CustomerInfo.Member.Status, _newmodel.Status);
                    // The return value is whatever UpdateCustomerInfo reports for the collected
                    // changes.
                    return DAL.Customer.UpdateCustomerInfo(_attributeset, _newmodel.Guid);
                }
            }
        }

        /// <summary>
        /// 删除客户信息
        /// </summary>
        /// <param name="_customerguid"></param>
        /// <returns></returns>
        public static bool DeleteCustomer(Guid _customerguid)
        {
            // Only the key is checked here; whether a customer with this Guid exists is left to
            // the data layer.
            if (_customerguid == Guid.Empty)
                return false;
            else
                return DAL.Customer.DeleteCustomerInfo(_customerguid);
        }

        /// <summary>
        /// 搜索客户信息
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static CustomerResultEntity SearchCustomer(Arguments.CustomerQuery query)
        {
            // A null query returns null, the same result as a search with no matches.
            if (query == null)
                return null;
            else
            {
                // Each filter goes in only when the caller set it: a null or empty string, a
                // UserLevel of zero or less, or a date equal to DateTime.MinValue means "no
                // filter" and adds no key.
                Dictionary<CustomerInfo.Member, object> _dic = new Dictionary<CustomerInfo.Member, object>();
                if (!string.IsNullOrEmpty(query.City))
                    _dic.Add(CustomerInfo.Member.City, query.City);
                if (!string.IsNullOrEmpty(query.Country))
                    _dic.Add(CustomerInfo.Member.Country, query.Country);
                if (!string.IsNullOrEmpty(query.CreateUser))
                    _dic.Add(CustomerInfo.Member.CreateUser, query.CreateUser);
                if (!string.IsNullOrEmpty(query.Email))
                    _dic.Add(CustomerInfo.Member.Email, query.Email);

                if (!string.IsNullOrEmpty(query.Extend1))
                    _dic.Add(CustomerInfo.Member.Extend1, query.Extend1);
                if (!string.IsNullOrEmpty(query.Extend2))
                    _dic.Add(CustomerInfo.Member.Extend2, query.Extend2);
                if (!string.IsNullOrEmpty(query.Extend3))
                    _dic.Add(CustomerInfo.Member.Extend3, query.Extend3);
                if (!string.IsNullOrEmpty(query.FullName))
                    _dic.Add(CustomerInfo.Member.FullName, query.FullName);
                if (!string.IsNullOrEmpty(query.PayEmail))
                    _dic.Add(CustomerInfo.Member.PayEmail, query.PayEmail);
                // Because only values above zero are added, a level of 0 or a negative level
                // cannot be searched for.
                if (query.UserLevel > 0)
                    _dic.Add(CustomerInfo.Member.UserLevel, query.UserLevel);
                // DateTime.MinValue is the default of an unset DateTime, and start and end are
                // separate keys, so either bound can be open; for example a StartCreateTime with a
                // default EndCreateTime adds only the lower bound.
                if (query.StartCreateTime > DateTime.MinValue)
                    _dic.Add(CustomerInfo.Member.StartCreateTime, query.StartCreateTime);
                if (query.EndCreateTime > DateTime.MinValue)
                    _dic.Add(CustomerInfo.Member.EndCreateTime, query.EndCreateTime);
                if (query.StartOrderTime > DateTime.MinValue)
                    _dic.Add(CustomerInfo.Member.StartOrderTime, query.StartOrderTime);
                if (query.EndOrderTime > DateTime.MinValue)
                    _dic.Add(CustomerInfo.Member.EndOrderTime, query.EndOrderTime);
                if (!string.IsNullOrEmpty(query.CharacterName))
                    _dic.Add(CustomerInfo.Member.CharacterName, query.CharacterName);
                // These three values are checked only for null and zero length, so a value made of
                // spaces is still added as a filter.
                if (query.GameServerCode != null && query.GameServerCode.Length > 0)
                    _dic.Add(CustomerInfo.Member.GameServerCode, query.GameServerCode);
                if (query.WebSiteMark != null && query.WebSiteMark.Length > 0)
                    _dic.Add(CustomerInfo.Member.WebSiteMark, query.WebSiteMark);
                if (query.OrderType != null && query.OrderType.Length > 0) 
                    _dic.Add(CustomerInfo.Member.OrderType, query.OrderType);
                // OrderCode is trimmed only for the emptiness test: a code of only spaces adds no
                // filter, but a non-blank code is passed on with its surrounding spaces.
                if (query.OrderCode != null && !string.IsNullOrEmpty(query.OrderCode.Trim())) 
                    _dic.Add(CustomerInfo.Member.OrderCode, query.OrderCode);
                // Receives the total count that SearchCustomer reports through its out parameter,
                // separately from the page of rows.
                int _total = 0;
                // PageSize and PageIndex are passed through without checks.
                DataTable _dt = DAL.Customer.SearchCustomer(_dic, query.PageSize, out _total, query.PageIndex);
                // No rows gives null rather than an empty result, and the reported total is
                // dropped in that case, even when it is above zero.
                if (_dt == null || _dt.Rows.Count == 0)
                    return null;
                else
                {
                    IList<CustomerInfo> _list = new List<CustomerInfo>();
                    CustomerInfo _info;
                    for (int i = 0; i < _dt.Rows.Count; i++)
                    {
                        // Each row is turned into a model by CustomerInfo.GetModel, in table
                        // order.
                        _info = CustomerInfo.GetModel(_dt.Rows[i]);
                        _list.Add(_info);
                    }
                    // The result pairs this page of customers with the total count from the data
                    // layer.
                    return new CustomerResultEntity(_list, _total);
                }

            }
        }

        /// <summary>
        /// 获取客户信息
        /// </summary>
        /// <param name="_guid"></param>
        /// <returns></returns>
        public static CustomerInfo GetCustomer(Guid _guid)
        {
            // An empty key returns null without a read; otherwise the data layer's result, which
            // may also be null, is returned as is.
            if (_guid == Guid.Empty)
                return null;
            else
                return DAL.Customer.GetCustomer(_guid);
        }

        /// <summary>
        /// 添加角色信息
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        public static bool AddCharacterInfo(CharacterInfo _info)
        {
            // A character needs both its own Guid and the Guid of the customer that owns it before
            // it is stored.
            if (_info == null || _info.Guid == Guid.Empty || _info.CustomerGuid == Guid.Empty)
                return false;
            else
                return DAL.Customer.AddCharacterInfo(_info);
        }
        /// <summary>
        /// Uses the same key checks as AddCharacterInfo; whether the character already exists is
        /// not checked here.
        /// </summary>
        public static bool UpdateCharacterInfo(CharacterInfo _info)
        {
            if (_info == null || _info.Guid == Guid.Empty || _info.CustomerGuid == Guid.Empty)
                return false;
            else
                return DAL.Customer.UpdateCharacterInfo(_info);
        }

        /// <summary>
        /// 删除角色
        /// </summary>
        /// <param name="_characterguid"></param>
        /// <returns></returns>
        public static bool DeleteCharacter(Guid _characterguid)
        {
            // An empty key returns false; any other key is passed on to the data layer's delete.
            if (_characterguid == Guid.Empty)
                return false;
            else
                return DAL.Customer.DeleteCharacter(_characterguid);
        }

        /// <summary>
        /// 获取当前客户的全部角色信息
        /// </summary>
        /// <param name="_customerguid"></param>
        /// <returns></returns>
        public static IList<CharacterInfo> GetCharacterByCustomer(Guid _customerguid)
        {
            // An empty customer key returns null, the same result as a customer with no
            // characters.
            if (_customerguid == Guid.Empty)
                return null;
            else
            {
                // No rows gives null rather than an empty list, so callers must check for null
                // before iterating.
                DataTable _dt = DAL.Customer.GetCharacterByCustomer(_customerguid);
                if (_dt == null || _dt.Rows.Count == 0)
                    return null;
                else
                {
                    IList<CharacterInfo> _list = new List<CharacterInfo>();
                    CharacterInfo _info;
                    for (int i = 0; i < _dt.Rows.Count; i++)
                    {
                        // Each column is tested against DBNull before use; strings fall back to
                        // string.Empty, Guids to Guid.Empty and the int fields to 0, and the casts
                        // unbox, so a non-null column must hold exactly that type or an
                        // InvalidCastException is thrown.
                        _info = new CharacterInfo();
                        _info.Account = _dt.Rows[i]["Account"] != DBNull.Value ? _dt.Rows[i]["Account"].ToString() : string.Empty;
                        _info.CharacterName = _dt.Rows[i]["CharacterName"] != DBNull.Value ? _dt.Rows[i]["CharacterName"].ToString() : string.Empty;
                        _info.CustomerGuid = _dt.Rows[0]["CustomerGuid"] != DBNull.Value ? (Guid)_dt.Rows[0]["CustomerGuid"] : Guid.Empty;
                        _info.Extend1 = _dt.Rows[i]["Extend1"] != DBNull.Value ? _dt.Rows[i]["Extend1"].ToString() : string.Empty;
                        _info.Extend2 = _dt.Rows[i]["Extend2"] != DBNull.Value ? _dt.Rows[i]["Extend2"].ToString() : string.Empty;
                        _info.Extend3 = _dt.Rows[i]["Extend3"] != DBNull.Value ? _dt.Rows[i]["Extend3"].ToString() : string.Empty;
                        _info.GameServerInfo = _dt.Rows[i]["GameServerInfo"] != DBNull.Value ? _dt.Rows[i]["GameServerInfo"].ToString() : string.Empty;
                        _info.Guid = _dt.Rows[i]["Guid"] != DBNull.Value ? (Guid)_dt.Rows[i]["Guid"] : Guid.Empty;
                        _info.PassWord = _dt.Rows[i]["PassWord"] != DBNull.Value ? _dt.Rows[i]["PassWord"].ToString() : string.Empty;
                        _info.Profession = _dt.Rows[i]["Profession"] != DBNull.Value ? (int)_dt.Rows[i]["Profession"] : 0;
                        _info.Race = _dt.Rows[i]["Race"] != DBNull.Value ? (int)_dt.Rows[i]["Race"] : 0;
                        _info.Remark = _dt.Rows[i]["Remark"] != DBNull.Value ? _dt.Rows[i]["Remark"].ToString() : string.Empty;
                        _info.Sex = _dt.Rows[i]["Sex"] != DBNull.Value ? (int)_dt.Rows[i]["Sex"] : 0;
                        _info.WowarmoryLink = _dt.Rows[i]["WowarmoryLink"] != DBNull.Value ? _dt.Rows[i]["WowarmoryLink"].ToString() : string.Empty;
                        _list.Add(_info);
                    }
                    return _list;
                }

            }
        }


        /// <summary>
        /// An empty key returns null; otherwise the data layer's CharacterInfo is returned
        /// unchanged.
        /// </summary>
        public static CharacterInfo GetCharacterInfo(Guid _characterguid)
        {
            if (_characterguid == Guid.Empty)
                return null;
            else
                return DAL.Customer.GetCharacterInfo(_characterguid);
        }

        

        

   
        public static bool AddCustomerOrder(CustomerOrder _order)
        {
            // An order needs its own Guid plus the customer and character Guids it links to; any
            // of them left empty returns false.
            if (_order == null || _order.Guid == Guid.Empty || _order.CustomerGuid == Guid.Empty || _order.CharacterGuid == Guid.Empty)
                return false;
            else
                return DAL.Customer.AddCustomerOrder(_order);
        }

       
        /// <summary>
        /// Uses the same three key checks as AddCustomerOrder before handing the order to the data
        /// layer.
        /// </summary>
        public static bool UpdateCustomerOrder(CustomerOrder _order)
        {
            if (_order == null || _order.Guid == Guid.Empty || _order.CustomerGuid == Guid.Empty || _order.CharacterGuid == Guid.Empty)
                return false;
            else
                return DAL.Customer.UpdateCustomerOrder(_order);
        }

        /// <summary>
        /// 删除客户的一笔订单
        /// </summary>
        /// <param name="_orderguid"></param>
        /// <returns></returns>
        public static bool DeleteCustomerOrder(Guid _orderguid)
        {
            // An empty order key returns false without calling the data layer.
            if (_orderguid == Guid.Empty)
                return false;
            else
                return DAL.Customer.DeleteCustomerOrder(_orderguid);
        }

        /// <summary>
        /// 指定客户的全部代练订单
        /// </summary>
        /// <param name="_customerguid"></param>
        /// <returns></returns>
        public static IList<CustomerOrder> GetOrderByCustomer(Guid _customerguid)
        {
            // An empty key returns null, the same result as a customer with no orders.
            if (_customerguid == Guid.Empty)
                return null;  
            else
            {
                DataTable _dt = DAL.Customer.GetOrderByCustomer(_customerguid);
                if (_dt == null || _dt.Rows.Count == 0)
                    return null;
                else
                {
                    IList<CustomerOrder> _list = new List<CustomerOrder>();
                    CustomerOrder _order;
                    // Every row must contain each named column below, because the DataRow indexer
                    // throws ArgumentException for an unknown column name.
                    foreach (DataRow _dr in _dt.Rows)
                    {
                        _order = new CustomerOrder();
                        _order.CharacterGuid = _dr["CharacterGuid"] != DBNull.Value ? (Guid)_dr["CharacterGuid"] : Guid.Empty;
                        _order.CreateIp = _dr["CreateIp"] != DBNull.Value ? _dr["CreateIp"].ToString() : string.Empty;
                        // A missing date becomes DateTime.MinValue, the same value SearchCustomer
                        // treats as an unset date.
                        _order.CreateTime = _dr["CreateTime"] != DBNull.Value ? (DateTime)_dr["CreateTime"] : DateTime.MinValue;
                        _order.CustomerGuid = _dr["CustomerGuid"] != DBNull.Value ? (Guid)_dr["CustomerGuid"] : Guid.Empty;
                        _order.Extend1 = _dr["Extend1"] != DBNull.Value ? _dr["Extend1"].ToString() : string.Empty;
                        _order.Extend2 = _dr["Extend2"] != DBNull.Value ? _dr["Extend2"].ToString() : string.Empty;
                        _order.Extend3 = _dr["Extend3"] != DBNull.Value ? _dr["Extend3"].ToString() : string.Empty;
                        _order.GameServerCode = _dr["GameServerCode"] != DBNull.Value ? _dr["GameServerCode"].ToString() : string.Empty;
                        _order.Guid = _dr["Guid"] != DBNull.Value ? (Guid)_dr["Guid"] : Guid.Empty;
                        _order.OrderCode = _dr["OrderCode"] != DBNull.Value ? _dr["OrderCode"].ToString() : string.Empty;
                        _order.OrderTime = _dr["OrderTime"] != DBNull.Value ? (DateTime)_dr["OrderTime"] : DateTime.MinValue;
                        // "" is the same value as string.Empty, so OrderType falls back like the
                        // other strings.
                        _order.OrderType = _dr["OrderType"] != DBNull.Value ? _dr["OrderType"].ToString() : "";
                        _order.PayMethod = _dr["PayMethod"] != DBNull.Value ? _dr["PayMethod"].ToString() : string.Empty;
                        _order.Preferential = _dr["Preferential"] != DBNull.Value ? _dr["Preferential"].ToString() : string.Empty;
                        _order.ProductName = _dr["ProductName"] != DBNull.Value ? _dr["ProductName"].ToString() : string.Empty;
                        // The cast unboxes, so a non-null ProductValue or TotalPrice must be
                        // stored as decimal; a missing amount becomes 0.
                        _order.ProductValue = _dr["ProductValue"] != DBNull.Value ? (decimal)_dr["ProductValue"] : 0;
                        _order.TotalPrice = _dr["TotalPrice"] != DBNull.Value ? (decimal)_dr["TotalPrice"] : 0;
                        _order.WebSiteMark = _dr["WebSiteMark"] != DBNull.Value ? _dr["WebSiteMark"].ToString() : string.Empty;
                        // CharacterName is read from the same row, so the table from
                        // GetOrderByCustomer must include it alongside the order columns.
                        _order.CharacterName = _dr["CharacterName"] != DBNull.Value ? _dr["CharacterName"].ToString() : string.Empty;
                        _list.Add(_order);
                    }
                    return _list;
                }

            }
        }

       
        /// <summary>
        /// An empty key returns null; otherwise the data layer's order is returned unchanged.
        /// </summary>
        public static CustomerOrder GetCustomerOrder(Guid _orderguid)
        {
            if (_orderguid == Guid.Empty)
                return null;
            else
                return DAL.Customer.GetCustomerOrder(_orderguid);
        }

       /// <summary>
       /// 导入订单取得客户VIP等级
       /// </summary>
       /// <param name="_dic"></param>
       /// <returns></returns>
        public static string GetCustomerStatus(Dictionary<string, object> _dic) 
        {
            // A null or empty dictionary returns a fixed message string instead of calling the
            // data layer, through the same string channel that carries the data layer's result.
            if (_dic == null || _dic.Count == 0)
                return "获取当前订单信息失败，请查证后再试！ ";
            else
            {
                // A non-empty dictionary passes the check above even without these keys; a missing
                // "orderguid" or "ordertype" throws KeyNotFoundException, and values that are not
                // a boxed Guid and int throw InvalidCastException.
                Guid _orderguid = (Guid)_dic["orderguid"];
                int _ordertype =(int)_dic["ordertype"];

                return DAL.Customer.GetCustomerStatus(_orderguid, _ordertype);
            }
        }


        /// <summary>
        /// 导入代练订单中可编辑客户信息
        /// </summary>
        /// <returns></returns>
        public static string InportCustomerInfo(Dictionary<string, object> _dic) 
        {
            // An empty or null dictionary returns a fixed message string and the data layer is not
            // called.
            if (_dic == null || _dic.Count == 0)
                return "获取当前订单详细信息失败，请查证后再试!";
            else
            {
                // Needs the keys "orderguid", "ordertype" and "username"; a missing key throws
                // KeyNotFoundException, and a null "username" value throws on ToString.
                Guid _orderguid = (Guid)_dic["orderguid"];
                int _ordertype = (int)_dic["ordertype"];
                string _username = _dic["username"].ToString();
                return DAL.Customer.InportCustomerInfo(_orderguid, _ordertype, _username);
            }
        
        }


        /// <summary>
        /// 管理人员发现代练信息
        /// </summary>
        /// <param name="_dic"></param>
        /// <returns></returns>
        public static string InportCharacterInfo(Dictionary<string,object> _dic) 
        {
            // A null or empty dictionary returns a fixed message string instead of calling the
            // data layer.
            if (_dic == null || _dic.Count == 0)
                return "获取当前订单信息失败，请查证后再试！";
            else
            {
                // Reads the same two keys with the same casts as GetCustomerStatus, so the same
                // exceptions apply when a key is missing or has the wrong type.
                Guid _orderguid = (Guid)_dic["orderguid"];
                int _ordertype = (int)_dic["ordertype"];

                return DAL.Customer.InportCharacterInfo(_orderguid, _ordertype);
            }  
        }

        /// <summary>
        /// 导入订单信息
        /// </summary>
        public static string InputOrderInfo(Dictionary<string, object> _dic) 
        {
            // A null or empty dictionary returns a fixed message string instead of calling the
            // data layer.
            if (_dic == null || _dic.Count == 0)
                return "获取当前订单信息失败，请查证后再试！";
            else
            {
                // Reads the same two keys as GetCustomerStatus; the data layer's string is
                // returned unchanged.
                Guid _orderguid = (Guid)_dic["orderguid"];
                int _ordertype = (int)_dic["ordertype"];
                return DAL.Customer.InputOrderInfo(_orderguid, _ordertype);
            }  

        }

    }
}
