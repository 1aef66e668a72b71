namespace Almetra.DAL
{
    /// <summary>The products (table Product, key PD_ID).</summary>
    public class Product : DalBase<Almetra.Model.Product>
    {
        public Product() : base("Product", "PD_ID")
        {
        }
    }
}
