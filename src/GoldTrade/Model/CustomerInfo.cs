/*
 * Declares a customer record with a nested Member enum and a static GetModel that builds an
 * instance from a DataRow by passing a new object to Table.Fill and returning Fill's result.
 */
using System;
using System.Data;
using DAL.Database.SqlServe;

namespace Model
{
    public class CustomerInfo
    {
        /// <summary>
        /// Member runs from 0 to 23; members such as StartCreateTime, CharacterName and OrderCode
        /// have no property here, while CreateTime and Guid have no member.
        /// </summary>
        public enum Member
        {
            City,
            ContactCount,
            Country,
            Email,
            Extend1,
            Extend2,
            Extend3,
            FullName,
            MSN,
            PayEmail,
            Phone,
            Remark,
            UserLevel,
            Status,
            CreateUser,
            StartCreateTime,
            EndCreateTime,
            StartOrderTime,
            EndOrderTime,
            CharacterName,
            GameServerCode,
            WebSiteMark,
            OrderType,
            OrderCode,
        }
        public string City { get; set; }
        public int ContactCount { get; set; }
        public string Country { get; set; }
        public DateTime CreateTime { get; set; }
        public string CreateUser { get; set; }
        public string Email { get; set; }
        public string Extend1 { get; set; }
        public string Extend2 { get; set; }
        public string Extend3 { get; set; }
        public string FullName { get; set; }
        public Guid Guid { get; set; }
        public string MSN { get; set; }
        public string PayEmail { get; set; }
        public string Phone { get; set; }
        public string Remark { get; set; }
        public int Status { get; set; }
        public int UserLevel { get; set; }

        /// <summary>
        /// Unlike the DataRow constructors of the other models, this method takes the instance from
        /// Fill's return value, so Fill must return something convertible to CustomerInfo.
        /// </summary>
        public static CustomerInfo GetModel(DataRow row)
        {
            return Table.Fill(new CustomerInfo(), row);
        }
    }
}
