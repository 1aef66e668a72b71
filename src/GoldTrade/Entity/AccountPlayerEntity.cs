/*
 * One page of account players with the page count, both set by the constructor and kept as given.
 */
using System.Collections.Generic;
using Model;

namespace Entity
{
    public class AccountPlayerEntity
    {
        public AccountPlayerEntity(IList<AccountPlayerInfo> list, int pagecount)
        {
            List = list;
            Pagecount = pagecount;
        }

        public IList<AccountPlayerInfo> List { get; set; }
        public int Pagecount { get; set; }
    }
}
