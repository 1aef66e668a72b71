/*
 * Declares a game character record tied to a customer by CustomerGuid, with login fields, three
 * free-form Extend strings, and int codes for profession, race and sex.
 */
using System;

namespace Model
{
    public class CharacterInfo
    {
        public string Account { get; set; }
        public string CharacterName { get; set; }
        public Guid CustomerGuid { get; set; }
        public string Extend1 { get; set; }
        public string Extend2 { get; set; }
        public string Extend3 { get; set; }
        public string GameServerInfo { get; set; }
        public Guid Guid { get; set; }
        public string PassWord { get; set; }
        /// <summary>
        /// Profession, Race and Sex are bare ints, so 0 is both their default and a possible value.
        /// </summary>
        public int Profession { get; set; }
        public int Race { get; set; }
        public string Remark { get; set; }
        public int Sex { get; set; }
        public string WowarmoryLink { get; set; }
    }
}
