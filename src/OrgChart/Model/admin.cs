/*
 * Holds one admin row. Commn reads and writes the private fields id, un and pwd by reflection
 * under the column names of the same spelling, so renaming a field changes its column.
 */
namespace Model
{
    /// <summary>An administrator (table admin): user name un, password pwd.</summary>
    public class admin
    {
        private int id;
        private string un;
        private string pwd;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Un
        {
            get { return un; }
            set { un = value; }
        }

        public string Pwd
        {
            get { return pwd; }
            set { pwd = value; }
        }
    }
}
