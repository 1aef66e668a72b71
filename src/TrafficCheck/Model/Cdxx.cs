/*
 * Holds one lane row; DDID ties it to a site, and CDXXDAL sorts lanes by DDID then CDBH.
 */
namespace Model
{
    /// <summary>
    /// 车道信息 (CDXX): 地点、车道编号、名称、行驶方向
    /// </summary>
    public class Cdxx
    {
        public int ID { get; set; }
        public int DDID { get; set; }
        public string CDBH { get; set; }
        public string CDMC { get; set; }
        public string XSFX { get; set; }
    }
}
