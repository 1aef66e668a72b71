namespace Almetra.Model
{
    /// <summary>An administrator of the site (table AdminUsers).</summary>
    public class AdminUsers
    {
        public int US_ID { get; set; }
        public string US_Name { get; set; }
        public string US_Pwd { get; set; }
    }
}
