namespace Almetra.DAL
{
    /// <summary>The company pages (table Company, key CP_ID).</summary>
    public class Company : DalBase<Almetra.Model.Company>
    {
        public Company() : base("Company", "CP_ID")
        {
        }
    }
}
