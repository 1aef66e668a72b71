using Model;

namespace Dal
{
    /// <summary>The admin rows of the part's database.</summary>
    public class adminService : Service<admin>
    {
        public adminService() : base("admin")
        {
        }
    }
}
