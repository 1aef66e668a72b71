/*
 * Holds one system parameter row, an integer ID and three string columns, stored through
 * ISysconfigHelper.
 */
namespace Model
{
    /// <summary>
    /// 系统缓存参数 (SYSCONFIG)
    /// </summary>
    public class Sysconfig
    {
        public int ID { get; set; }
        public string CSMC { get; set; }
        public string CSZ { get; set; }
        public string BZ { get; set; }
    }
}
