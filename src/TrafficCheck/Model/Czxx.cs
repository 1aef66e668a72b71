/*
 * Holds one owner row; CZXXDAL treats HPHM with HPYS as the key and filters by HPHM, HPYS and
 * CZXM.
 */
namespace Model
{
    /// <summary>
    /// 车主信息 (CZXX)
    /// </summary>
    public class Czxx
    {
        public int ID { get; set; }
        public string HPHM { get; set; }
        public string HPYS { get; set; }
        public string CZXM { get; set; }
        public string LXDH { get; set; }
        public string LXDZ { get; set; }
    }
}
