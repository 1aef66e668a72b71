/*
 * One article row. When SqlHelper.Fill builds it, a column that is missing or null leaves its
 * property at the default, which is 0, null or DateTime.MinValue.
 */
using System;

namespace Weldedor.Model
{
    /// <summary>An article (table T_Article).</summary>
    public class M_Article
    {
        public int ArticleID { get; set; }
        public int ClassID { get; set; }
        public string Title { get; set; }
        public string Author { get; set; }
        public string Content { get; set; }
        public string PicUrl { get; set; }
        public int IsIndex { get; set; }
        public int IsTop { get; set; }
        public int Sort { get; set; }
        public int Hits { get; set; }
        public DateTime AddTime { get; set; }
    }
}
