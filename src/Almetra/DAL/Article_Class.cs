namespace Almetra.DAL
{
    /// <summary>The article classes (table Article_Class, key CL_ClassID).</summary>
    public class Article_Class : DalBase<Almetra.Model.Article_Class>
    {
        public Article_Class() : base("Article_Class", "CL_ClassID")
        {
        }
    }
}
