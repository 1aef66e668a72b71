using System;

namespace Almetra.Model
{
    /// <summary>An article (table Article) of an article class AR_Class.</summary>
    public class Article
    {
        public int AR_ID { get; set; }
        public string AR_Title { get; set; }
        public string AR_Content { get; set; }
        public int AR_Class { get; set; }
        public DateTime AR_Time { get; set; }
    }
}
