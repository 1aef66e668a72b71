namespace Model
{
    /// <summary>
    /// 设备信息 (DEVICE), keyed by 设备标识 SBBS
    /// </summary>
    public class Device
    {
        public string SBBS { get; set; }
        public string SBMC { get; set; }
        public int DDID { get; set; }
        public int CDID { get; set; }
        public string IP { get; set; }
    }
}
