/*
 * Pairs a game code with a site mark.
 */
namespace Arguments
{
    public class PLSeriesArgs
    {
        public string GameCode { get; set; }
        public string WebSiteMark { get; set; }
    }
}
