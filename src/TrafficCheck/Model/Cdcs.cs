/*
 * Holds one lane's speed parameters, keyed by ID and tied to a lane through CDID; CDCSDAL writes
 * these columns.
 */
namespace Model
{
    /// <summary>
    /// 车道参数 (CDCS): 小车、大车限速和最低限速
    /// </summary>
    public class Cdcs
    {
        public int ID { get; set; }
        public int CDID { get; set; }
        public int XCXS { get; set; }
        public int DCXS { get; set; }
        public int ZDXS { get; set; }
        public string BZ { get; set; }
    }
}
