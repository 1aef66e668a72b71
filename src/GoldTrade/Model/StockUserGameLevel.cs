/*
 * Holds a game level name tied to a user Guid, set either field by field or all at once.
 */
using System;

namespace Model
{
    public class StockUserGameLevel
    {
        public StockUserGameLevel()
        {
        }
        /// <summary>
        /// Assigns the three arguments as given, with no checks.
        /// </summary>
        public StockUserGameLevel(Guid guid, Guid gUserInfoGuid, string gameLevelName)
        {
            Guid = guid;
            GUserInfoGuid = gUserInfoGuid;
            GameLevelName = gameLevelName;
        }

        public Guid Guid { get; set; }
        public Guid GUserInfoGuid { get; set; }
        public string GameLevelName { get; set; }
    }
}
