/*
 * Adds enum SaleOrderNote to ARule: NoteType 0, NoteContent 1, NoteName 2.
 */
namespace Model
{
    public static partial class ARule
    {
        public enum SaleOrderNote
        {
            NoteType,
            NoteContent,
            NoteName,
        }
    }
}
