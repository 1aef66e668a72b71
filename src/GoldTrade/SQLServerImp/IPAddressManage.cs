using System;
using System.Collections.Generic;
using Model;

namespace SQLServerImp
{
    public class IPAddressManage
    {
        public IList<IPAddress> GetIPList(string iplist)
        {
            // "a|b": the range from IP a to IP b, each written with dots or commas; several ranges are
            // separated by ';'
            IList<IPAddress> list = new List<IPAddress>();
            foreach (string range in (iplist ?? string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] ips = range.Split('|');
                list.Add(new IPAddress { IP1 = Number(ips[0]), IP2 = Number(ips[ips.Length - 1]) });
            }
            return list;
        }

        private static long Number(string ip)
        {
            long number = 0;
            foreach (string part in ip.Trim().Split('.', ','))
                number = number * 256 + long.Parse(part);
            return number;
        }
    }
}
