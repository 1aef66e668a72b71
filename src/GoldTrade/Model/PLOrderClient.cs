/*
 * Links an order (GuidOrder, OrderCode) to a client (GuidClient, ClientUserName), with the game
 * server, account code and password, character name, grade, item content, and the client's
 * comments, report, begin, end and record times and an integer time limit. Prices are split into
 * client, other and payment decimals, and the status is an integer.
 */
using System;

namespace Model
{
    public class PLOrderClient
    {
        public string AccountPassword { get; set; }
        public string AccountUserCode { get; set; }
        public string CharacterName { get; set; }
        public DateTime ClientBeginTime { get; set; }
        public string ClientComments { get; set; }
        public DateTime ClientEndTime { get; set; }
        public int ClientLimitTime { get; set; }
        public decimal ClientPrice { get; set; }
        public string ClientReport { get; set; }
        public DateTime ClientTime { get; set; }
        public string ClientUserName { get; set; }
        public DateTime CreateTime { get; set; }
        public string GameServerCode { get; set; }
        public string Grade { get; set; }
        public Guid Guid { get; set; }
        public Guid GuidClient { get; set; }
        public Guid GuidOrder { get; set; }
        /// <summary>
        /// Holds product references as one string, not as a list of Guids.
        /// </summary>
        public string GuidProducts { get; set; }
        public string ItemContent { get; set; }
        public string OrderCode { get; set; }
        public decimal OtherPrice { get; set; }
        public decimal PaymentPrice { get; set; }
        public int Status { get; set; }
    }
}
