/*
 * Order statistics for one email and site mark: several integer counts (buy, inner, out,
 * promotion, site buy), a day count, first, previous, last and last-created times, a payer email
 * and a decimal total value. It only holds values; nothing here computes them.
 */
using System;

namespace Model
{
    public class GoldOrderStatEXT
    {
        public int BuyCount { get; set; }
        public int Days { get; set; }
        public string Email { get; set; }
        public DateTime FirstTime { get; set; }
        public int InnerCount { get; set; }
        public DateTime LastCreateTime { get; set; }
        public DateTime LastTime { get; set; }
        public int OutCount { get; set; }
        public DateTime PrevTime { get; set; }
        public string PriceEmail { get; set; }
        public int PromotionCount { get; set; }
        public int SiteBuyCount { get; set; }
        public decimal TotalValue { get; set; }
        public string WebSiteMark { get; set; }
    }
}
