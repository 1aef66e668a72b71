/*
 * Holds one jigou row. Commn maps the private fields id, name and addr to columns of the same
 * names; id is left out of inserts and used as the update key.
 */
namespace Model
{
    /// <summary>An institution (table jigou).</summary>
    public class jigou
    {
        private int id;
        private string name;
        private string addr;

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

        public string Addr
        {
            get { return addr; }
            set { addr = value; }
        }
    }
}
