using Model;

namespace Dal
{
    /// <summary>The orgchartset rows of the part's database.</summary>
    public class orgchartsetService : Service<orgchartset>
    {
        public orgchartsetService() : base("orgchartset")
        {
        }
    }
}
