/*
 * An item series with its item types, stored as Projects; the constructor copies the series'
 * columns and keeps the list as given.
 */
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
            Projects = list_m_type;
        }

        public IList<PLItemType> Projects { get; set; }
    }
}
