using Model;

namespace Dal
{
    /// <summary>The shouka rows of the part's database.</summary>
    public class shoukaService : Service<shouka>
    {
        public shoukaService() : base("shouka")
        {
        }
    }
}
