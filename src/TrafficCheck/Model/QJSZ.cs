namespace Model
{
    /// <summary>
    /// 区间设置 (QJSZ): 起点、终点地点, 距离 (米) 和限速
    /// </summary>
    public class QJSZ
    {
        public int ID { get; set; }
        public int QDDID { get; set; }
        public int ZDDID { get; set; }
        public int JL { get; set; }
        public int XS { get; set; }
    }
}
