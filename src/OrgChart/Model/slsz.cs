namespace Model
{
    /// <summary>A quantity setting (table slsz): quantity sl of a department mart.</summary>
    public class slsz
    {
        private int id;
        private string mart;
        private int sl;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Mart
        {
            get { return mart; }
            set { mart = value; }
        }

        public int Sl
        {
            get { return sl; }
            set { sl = value; }
        }
    }
}
