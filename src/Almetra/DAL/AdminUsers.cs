namespace Almetra.DAL
{
    /// <summary>The administrators (table AdminUsers, key US_ID).</summary>
    public class AdminUsers : DalBase<Almetra.Model.AdminUsers>
    {
        public AdminUsers() : base("AdminUsers", "US_ID")
        {
        }
    }
}
