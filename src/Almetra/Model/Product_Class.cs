namespace Almetra.Model
{
    /// <summary>A product class (table Product_Class).</summary>
    public class Product_Class
    {
        public int CL_ClassID { get; set; }
        public string CL_ClassName { get; set; }
    }
}
