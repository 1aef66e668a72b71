namespace Model
{
    /// <summary>
    /// An IP range as numbers: IP1 to IP2.
    /// </summary>
    public class IPAddress
    {
        public long IP1 { get; set; }
        public long IP2 { get; set; }
    }
}
