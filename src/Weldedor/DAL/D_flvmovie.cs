using System.Data;
using Weldedor.Model;

namespace Weldedor.DAL
{
    /// <summary>The FLV movies (table T_Flv). A Msg array holds ClassID, Title, FlvUrl, PicUrl, IsIndex, Sort.</summary>
    public class D_flvmovie : D_ArticleBase
    {
        public D_flvmovie()
            : base("T_Flv", new[] { "ClassID", "Title", "FlvUrl", "PicUrl", "IsIndex", "Sort" })
        {
        }

        public M_lfv GetArticleObj(string articleID)
        {
            return SqlHelper.Fill<M_lfv>(GetRow(articleID));
        }

        /// <summary>The Top most seen movies of the classes.</summary>
        public DataSet GetArticleRetDataSetByClassIDhits(string ClassID, int Top)
        {
            return SqlHelper.Set(Select(InClass(ClassID), "Hits desc", Top, 0));
        }
    }
}
