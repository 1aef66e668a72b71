using Model;

namespace Dal
{
    /// <summary>The slsz rows of the part's database.</summary>
    public class slszService : Service<slsz>
    {
        public slszService() : base("slsz")
        {
        }
    }
}
