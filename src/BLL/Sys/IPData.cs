/*
 * Passes a delimited IP list string straight to IPManage.GetIPList and returns the parsed
 * IPAddress list, without checks of its own.
 */
using System.Collections.Generic;
using static BLL.DAL;
using Model;

namespace BLL.Sys
{
    /// <summary>
    /// IP
    /// </summary>
    public static class IPData
    {
        /// <summary>
        /// 对IP进行转换,iplist='192.168.0.1|192,168,0,3'([int]IP1,[int]IP2)
        /// </summary>
        /// <param name="iplist"></param>
        public static IList<IPAddress> GetIPList(string iplist)
        {
            return IPManage.GetIPList(iplist);
        }
    }
}
