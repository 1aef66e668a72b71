/*
 * Holds one site row, tied to a department by DEPTID.
 */
namespace Model
{
    /// <summary>
    /// 地点信息 (DDXX)
    /// </summary>
    public class Ddxx
    {
        public int ID { get; set; }
        public string DDBH { get; set; }
        public string DDMC { get; set; }
        public int DEPTID { get; set; }
    }
}
