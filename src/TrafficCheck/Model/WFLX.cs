/*
 * Holds one violation type keyed by BH with two integer amounts; IWFLXHelper reads and writes it.
 */
namespace Model
{
    /// <summary>
    /// 违法类型 (WFLX): 编号、名称、罚款金额、扣分
    /// </summary>
    public class WFLX
    {
        public string BH { get; set; }
        public string WFMC { get; set; }
        public int FKJE { get; set; }
        public int KF { get; set; }
    }
}
