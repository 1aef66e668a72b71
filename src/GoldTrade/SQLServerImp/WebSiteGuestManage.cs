using System;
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
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public bool DeleteWebSiteGuest(Guid guestguid)
        {
            return Table.Delete<WebSiteGuestInfo>(guestguid);
        }

        public DataTable GoldOrderAnalysis(WebSiteGuestQuery query)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public IList<WebSiteGuestLog> SearchWebSiteGuestLog(Guid guestguid)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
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
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }

        public DataTable WebSiteGuestSearch(Dictionary<WebSiteGuestInfo.Value, object> dic)
        {
            throw new NotImplementedException("GoldTrade step 2: Gold/Sale");
        }
    }
}
