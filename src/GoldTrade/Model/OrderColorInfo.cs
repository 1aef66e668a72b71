/*
 * Display settings for orders: a color, item, sign, sort value, integer status and type, scoped by
 * a game server code and a site field named SiteWebMark. SetOrderSign fills OrderSign from raw
 * bytes.
 */
using System;
using System.Text;

namespace Model
{
    public class OrderColorInfo
    {
        public string GameServerCode { get; set; }
        public Guid Guid { get; set; }
        public string OrderColor { get; set; }
        public string OrderItem { get; set; }
        public string OrderSign { get; set; }
        public int OrderSort { get; set; }
        public int OrderStatus { get; set; }
        public int OrderType { get; set; }
        public string SiteWebMark { get; set; }

        /// <summary>
        /// Sets OrderSign from the bytes its column holds (UTF-8 text).
        /// </summary>
        public void SetOrderSign(byte[] data)
        {
            // Decodes every byte as UTF-8; a null array throws ArgumentNullException, and invalid
            // byte sequences become replacement characters instead of failing.
            OrderSign = Encoding.UTF8.GetString(data);
        }
    }
}
