using System;
using System.Collections.Generic;
using System.Data;
using Arguments;
using DAL.Database.SqlServe;
using Model;

namespace SQLServerImp
{
    public class PeerSiteSaleInfoManage
    {
        public int AddSaleInfo(PeerSiteSaleInfo model)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public int DeleteSaleInfo(Guid Guid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataTable GetGoldOutTime(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataTable GetLastOrderAfterTimeByGameServer(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public List<PeerSiteSaleInfo> GetList(ref PeerSiteSaleQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public PeerSiteSaleInfo GetModel(Guid Guid)
        {
            return Table.Select<PeerSiteSaleInfo>(Guid);
        }

        public IList<SaleProductInfo> GetProductGuid(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataTable GetWebSiteCurrentPrice(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public DataTable GoldMinAndMaxPriceGet(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool GoldMinAndMaxPriceSet(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public Dictionary<string, object> PeerAanlyse(Dictionary<string, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool SetGoldSalePriceByOutTime(IList<SalePrice> list)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public bool SetGoldSalePriceByPeer(IList<SalePrice> list)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public int UpdateSaleInfo(PeerSiteSaleInfo model)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }
    }
}
