/*
 * Settable values with no logic or validation; nothing links the several start and end pairs or
 * checks their order.
 */
using System;

namespace Arguments.CRM
{
    public class PlayerQueryArgs
    {
        public DateTime AssignEnd { get; set; }
        public DateTime AssignStart { get; set; }
        public string CharacterName { get; set; }
        public string Coupon { get; set; }
        public string Email { get; set; }
        public DateTime EndTime { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// A string array, like WebSiteMark, starting null.
        /// </summary>
        public string[] GameServerCode { get; set; }
        public Guid ManageGuid { get; set; }
        public DateTime OrderEndTime { get; set; }
        public Guid OrderGuid { get; set; }
        public DateTime OrderStartTime { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string PaypalEmail { get; set; }
        /// <summary>
        /// A string, not the PlayerLevel enum, so no conversion happens in this class.
        /// </summary>
        public string PlayerLevel { get; set; }
        public int PlayerType { get; set; }
        public DateTime StartTime { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// V_StartTime and V_EndTime form a separate window from StartTime and EndTime; all start
        /// DateTime.MinValue.
        /// </summary>
        public DateTime V_EndTime { get; set; }
        public DateTime V_StartTime { get; set; }
        public string[] WebSiteMark { get; set; }
    }
}
