namespace Almetra.Model
{
    /// <summary>A product (table Product) of a product class PD_Class.</summary>
    public class Product
    {
        public int PD_ID { get; set; }
        public string PD_Name { get; set; }
        public int PD_Class { get; set; }
        public string PD_Intro { get; set; }
        public string PD_Pic { get; set; }
    }
}
