/*
 * Gives the AccountGameConfig column names as string constants, each equal to its own identifier,
 * so they work wherever a compile-time string is required.
 */
namespace Model
{
    public static partial class ARule
    {
        /// <summary>
        /// Column names of Model.AccountGameConfig, and the values of its ShowType column.
        /// </summary>
        public static class AccountGameConfig
        {
            public const string GameCode = "GameCode";
            public const string Name = "Name";
            public const string Potence = "Potence";
            public const string TypeName = "TypeName";
            public const string TypeIndex = "TypeIndex";
            public const string ShowType = "ShowType";
            public const string Type = "Type";
            public const string WebSiteGuid = "WebSiteGuid";

            /// <summary>
            /// Members take values 0, 1 and 2 in declaration order; reordering them changes which
            /// name each number maps to.
            /// </summary>
            public enum ShowType_Enum
            {
                连续带图标文字,
                标题带图标文字,
                图标,
            }
        }
    }
}
