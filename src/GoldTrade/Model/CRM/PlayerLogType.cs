/*
 * Declares two log types valued 1 and 2; the default value 0 matches neither of them.
 */
namespace Model.CRM
{
    public enum PlayerLogType
    {
        PLOperation = 1,
        EditPlayerInfo = 2,
    }
}
