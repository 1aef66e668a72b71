using System.Collections.Generic;
using DAL.Database.SqlServe;
using Model;

namespace Entity
{
    public class PLSeries : PLItemSeries
    {
        public PLSeries()
        {
        }
        public PLSeries(PLItemSeries series, IList<PLItemType> list_m_type)
        {
            Table.Copy(series, this);
            List_m_type = list_m_type;
        }

        public List<PLItemType> Projects { get; set; }
        public IList<PLItemType> List_m_type { get; set; }
    }
}
