namespace Model
{
    /// <summary>An org-chart position (table orgchartset): position aid and its weight cs.</summary>
    public class orgchartset
    {
        private int id;
        private string aid;
        private string cs;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Aid
        {
            get { return aid; }
            set { aid = value; }
        }

        public string Cs
        {
            get { return cs; }
            set { cs = value; }
        }
    }
}
