namespace Almetra.DAL
{
    /// <summary>The product classes (table Product_Class, key CL_ClassID).</summary>
    public class Product_Class : DalBase<Almetra.Model.Product_Class>
    {
        public Product_Class() : base("Product_Class", "CL_ClassID")
        {
        }
    }
}
