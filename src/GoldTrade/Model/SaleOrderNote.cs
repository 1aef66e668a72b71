/*
 * Holds one note: its Guid, name, content and an int type.
 */
using System;

namespace Model
{
    public class SaleOrderNote
    {
        public Guid Guid { get; set; }
        public string NoteContent { get; set; }
        public string NoteName { get; set; }
        public int NoteType { get; set; }
    }
}
