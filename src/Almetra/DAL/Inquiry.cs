namespace Almetra.DAL
{
    /// <summary>The inquiries (table Inquiry, key IQ_ID).</summary>
    public class Inquiry : DalBase<Almetra.Model.Inquiry>
    {
        public Inquiry() : base("Inquiry", "IQ_ID")
        {
        }
    }
}
