/*
 * Holds a character-class flag and three levels, set together by the constructor and still
 * writable afterwards through the public setters.
 */
namespace Model
{
    /// <summary>
    /// A site's power-leveling level range for a game.
    /// </summary>
    public class PLLevelDescribe
    {
        /// <summary>
        /// Copies the arguments as given; nothing checks that StartLevel, PLStartLevel and EndLevel
        /// come in order.
        /// </summary>
        public PLLevelDescribe(bool charClass, int startLevel, int plStartLevel, int endLevel)
        {
            CharClass = charClass;
            StartLevel = startLevel;
            PLStartLevel = plStartLevel;
            EndLevel = endLevel;
        }

        public bool CharClass { get; set; }
        public int StartLevel { get; set; }
        public int PLStartLevel { get; set; }
        public int EndLevel { get; set; }
    }
}
