/*
 * Carries one Company row; each property name matches a column, and CP_ID is the key left out of
 * inserts.
 */
namespace Almetra.Model
{
    /// <summary>The company page (table Company).</summary>
    public class Company
    {
        public int CP_ID { get; set; }
        public string CP_Name { get; set; }
        public string CP_Intro { get; set; }
        public string CP_Tel { get; set; }
        public string CP_Address { get; set; }
    }
}
