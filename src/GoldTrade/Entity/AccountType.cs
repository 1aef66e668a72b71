/*
 * Describes an account category for a game and site: a level range and a price range, a hot flag
 * and image, display text and a Num count.
 */
using System;

namespace Entity
{
    public class AccountType
    {
        public int EndLevel { get; set; }
        public decimal EndPrice { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public string HotImageUrl { get; set; }
        public string Ishot { get; set; }
        public string Name { get; set; }
        public int Num { get; set; }
        public int StartLevel { get; set; }
        public decimal StartPrice { get; set; }
        public string Text { get; set; }
        public string WebSite { get; set; }
    }
}
