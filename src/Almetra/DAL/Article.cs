namespace Almetra.DAL
{
    /// <summary>The articles (table Article, key AR_ID).</summary>
    public class Article : DalBase<Almetra.Model.Article>
    {
        public Article() : base("Article", "AR_ID")
        {
        }
    }
}
