namespace Model
{
    /// <summary>A card taken in (table shouka): employee number enumber, with the position aid and weight cs.</summary>
    public class shouka
    {
        private int id;
        private string enumber;
        private string aid;
        private string cs;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Enumber
        {
            get { return enumber; }
            set { enumber = value; }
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
