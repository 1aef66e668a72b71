/*
 * Names a profession for a game code, with a Guid.
 */
using System;

namespace Model
{
    public class PLGameProfession
    {
        public string GameCode { get; set; }
        public Guid Guid { get; set; }
        public string ProfessionName { get; set; }
    }
}
