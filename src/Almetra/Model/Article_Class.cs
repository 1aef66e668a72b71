namespace Almetra.Model
{
    /// <summary>An article class (table Article_Class).</summary>
    public class Article_Class
    {
        public int CL_ClassID { get; set; }
        public string CL_ClassName { get; set; }
    }
}
