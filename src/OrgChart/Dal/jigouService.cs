using Model;

namespace Dal
{
    /// <summary>The jigou rows of the part's database.</summary>
    public class jigouService : Service<jigou>
    {
        public jigouService() : base("jigou")
        {
        }
    }
}
