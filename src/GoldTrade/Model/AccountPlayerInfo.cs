using System;
using System.Data;
using DAL.Database.SqlServe;

namespace Model
{
    public class AccountPlayerInfo
    {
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

        public Guid Guid { get; set; }
    }
}
