/*
 * Carries one Inquiry row with properties named as its columns; IQ_ID is the key left out of
 * inserts.
 */
using System;

namespace Almetra.Model
{
    /// <summary>A visitor's inquiry (table Inquiry).</summary>
    public class Inquiry
    {
        public int IQ_ID { get; set; }
        public string IQ_Name { get; set; }
        public string IQ_Tel { get; set; }
        public string IQ_Content { get; set; }
        public DateTime IQ_Time { get; set; }
    }
}
