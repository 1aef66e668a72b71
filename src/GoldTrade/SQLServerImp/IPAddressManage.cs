using System;
using System.Collections.Generic;
using Model;

namespace SQLServerImp
{
    public class IPAddressManage
    {
        public IList<IPAddress> GetIPList(string iplist)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
    }
}
