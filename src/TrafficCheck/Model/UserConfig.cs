namespace Model
{
    /// <summary>
    /// 用户配置 (USERCONFIG): 每页条数、默认地点、刷新间隔 (秒)
    /// </summary>
    public class UserConfig
    {
        public string YHID { get; set; }
        public int MYTS { get; set; }
        public string MRDD { get; set; }
        public int SXJG { get; set; }
    }
}
