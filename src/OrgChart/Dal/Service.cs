using System.Collections.Generic;
using Model;

namespace Dal
{
    /// <summary>The rows of one table of the part's database as entities T.</summary>
    public abstract class Service<T> where T : new()
    {
        private readonly string table;

        protected Service(string table)
        {
            this.table = table;
        }

        public List<T> SearchAl()
        {
            return Commn.Search<T>(table, null);
        }

        /// <summary>The row with this id, default (null) when there is none.</summary>
        public T SearchOneById(int id)
        {
            List<T> list = Commn.Search<T>(table, id);
            return list.Count == 0 ? default(T) : list[0];
        }

        public int NonSearch(T el, des type)
        {
            return Commn.NonSearch(table, el, type);
        }
    }
}
