using System;
using System.Collections.Generic;
using System.Data;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class CustomerManage
    {
        public bool AddCharacterInfo(CharacterInfo _info)
        {
            return Table.Insert(_info);
        }

        public bool AddCustemerList(IList<CustomerInfo> _list)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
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
            throw new NotImplementedException("GoldTrade step 2: Account");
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

        public string GetCustomerStatus(Guid _orderguid, int _ordertype)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataTable GetOrderByCustomer(Guid _customerguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public string InportCharacterInfo(Guid _orderguid, int _ordertype)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public string InportCustomerInfo(Guid _orderguid, int _ordertype, string _username)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public string InputOrderInfo(Guid _orderguid, int _ordertype)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
        }

        public DataTable SearchCustomer(Dictionary<CustomerInfo.Member, object> _dic, int PageSize, out int _total, int PageIndex)
        {
            throw new NotImplementedException("GoldTrade step 2: Account");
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
