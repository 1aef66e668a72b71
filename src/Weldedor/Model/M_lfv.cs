/*
 * One FLV movie row, built by D_flvmovie.GetArticleObj through SqlHelper.Fill. A null AddTime
 * reads as DateTime.MinValue.
 */
using System;

namespace Weldedor.Model
{
    /// <summary>An FLV movie (table T_Flv).</summary>
    public class M_lfv
    {
        public int ArticleID { get; set; }
        public int ClassID { get; set; }
        public string Title { get; set; }
        public string FlvUrl { get; set; }
        public string PicUrl { get; set; }
        public int IsIndex { get; set; }
        public int Sort { get; set; }
        public int Hits { get; set; }
        public DateTime AddTime { get; set; }
    }
}
