/*
 * Holds one tjsj row. Commn fills the private fields from the columns of the same names through
 * Convert.ChangeType, so kssj and jssj must convert to DateTime. A NULL column leaves its field at
 * the default value.
 */
using System;

namespace Model
{
    /// <summary>A statistics period (table tjsj): from kssj to jssj.</summary>
    public class tjsj
    {
        private int id;
        private string name;
        private DateTime kssj;
        private DateTime jssj;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public DateTime Kssj
        {
            get { return kssj; }
            set { kssj = value; }
        }

        public DateTime Jssj
        {
            get { return jssj; }
            set { jssj = value; }
        }
    }
}
