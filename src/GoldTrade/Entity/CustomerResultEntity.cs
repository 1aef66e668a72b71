/*
 * A customer list with a total count, both kept as given by the constructor; nothing ties Total to
 * List's count.
 */
using System.Collections.Generic;
using Model;

namespace Entity
{
    public class CustomerResultEntity
    {
        public CustomerResultEntity(IList<CustomerInfo> _list, int _total)
        {
            List = _list;
            Total = _total;
        }

        public IList<CustomerInfo> List { get; set; }
        public int Total { get; set; }
    }
}
