/*
 * ID picks the row that an update rewrites, and add and update both write the other five fields.
 */
namespace Weldedor.Model
{
    /// <summary>The site's base info (table T_WebSitBaseInfo).</summary>
    public class WebSitBaseInfo
    {
        public int ID { get; set; }
        public string SiteName { get; set; }
        public string SiteUrl { get; set; }
        public string Email { get; set; }
        public string Tel { get; set; }
        public string Copyright { get; set; }
    }
}
