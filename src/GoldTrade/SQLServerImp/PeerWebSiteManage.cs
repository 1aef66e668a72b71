using System;
using System.Collections.Generic;
using Arguments;
using Model;

namespace SQLServerImp
{
    public class PeerWebSiteManage
    {
        public int AddSite(PeerWebSite model)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public int DeleteSite(Guid PGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public List<PeerWebSite> GetList(PeerSiteQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public PeerWebSite GetModel(Guid PGuid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }

        public int UpdateSite(PeerWebSite model)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Stock");
        }
    }
}
