/*
 * Declares a game account record with creation and disabling details, each given as a user code, a
 * user name and a time, plus int status, type and MaxStore fields.
 */
using System;

namespace Model
{
    public class GameAccountInfo
    {
        public string AccountName { get; set; }
        public int AccountStatus { get; set; }
        public DateTime CreateTime { get; set; }
        public string CreateUsercode { get; set; }
        public string CreateUsername { get; set; }
        public string DisableReason { get; set; }
        /// <summary>
        /// DisableTime stays at DateTime.MinValue until something sets it.
        /// </summary>
        public DateTime DisableTime { get; set; }
        public string DisableUsercode { get; set; }
        public string DisableUsername { get; set; }
        public int FormType { get; set; }
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public int MaxStore { get; set; }
        public int Type { get; set; }
    }
}
