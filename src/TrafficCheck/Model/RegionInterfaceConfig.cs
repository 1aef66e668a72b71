namespace Model
{
    /// <summary>
    /// 区域接口配置 (REGIONINTERFACECONFIG): 是否上传该地点的记录
    /// </summary>
    public class RegionInterfaceConfig
    {
        public int ID { get; set; }
        public int SFSC { get; set; }
    }
}
