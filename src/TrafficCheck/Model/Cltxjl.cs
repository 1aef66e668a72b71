/*
 * Carries the handled fields of one passage record JLID, which CLTXJLDAL.updateCLTXJL writes
 * together with the handler and time.
 */
namespace Model
{
    /// <summary>
    /// 通行记录的处理字段 (CLTXJL): 号牌号码、号牌颜色、违法类型、处理状态
    /// </summary>
    public class Cltxjl
    {
        public int JLID { get; set; }
        public string HPHM { get; set; }
        public string HPYS { get; set; }
        public string WFLX { get; set; }
        public string CLZT { get; set; }
    }
}
