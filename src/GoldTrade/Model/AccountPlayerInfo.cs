/*
 * Declares a player record that can be built empty or by handing itself and a DataRow to
 * Table.Fill, along with a nested Member enum whose names mostly mirror the properties.
 */
using System;
using System.Data;
using DAL.Database.SqlServe;

namespace Model
{
    public class AccountPlayerInfo
    {
        /// <summary>
        /// Member values run from 0 to 12 in order; CreateET and CreateST have no property of the
        /// same name, and CreateTime has no member.
        /// </summary>
        public enum Member
        {
            CreateET,
            CreateST,
            Email,
            FullName,
            GameServer,
            Guid,
            Manageguid,
            OrderCode,
            PlayerLevel,
            PlayerStatus,
            PlayerType,
            PriceEmail,
            WebSiteMark,
        }
        public AccountPlayerInfo()
        {
        }
        public AccountPlayerInfo(DataRow row)
        {
            Table.Fill(this, row);
        }

        public DateTime CreateTime { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string GameServer { get; set; }
        public Guid Guid { get; set; }
        public Guid Manageguid { get; set; }
        public string OrderCode { get; set; }
        public int PlayerLevel { get; set; }
        public int PlayerStatus { get; set; }
        public int PlayerType { get; set; }
        public string PriceEmail { get; set; }
        public string WebSiteMark { get; set; }
    }
}
