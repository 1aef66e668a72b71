namespace Model
{
    /// <summary>
    /// 黑名单 (HMD): 号牌号码、号牌颜色、布控原因
    /// </summary>
    public class Hmd
    {
        public string HPHM { get; set; }
        public string HPYS { get; set; }
        public string BKYY { get; set; }
    }
}
