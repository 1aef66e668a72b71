using Model;

namespace Dal
{
    /// <summary>The tjsj rows of the part's database.</summary>
    public class tjsjService : Service<tjsj>
    {
        public tjsjService() : base("tjsj")
        {
        }
    }
}
