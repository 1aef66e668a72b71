/*
 * Holds one query-parameter collection, created empty by the constructor and exposed read-only for
 * callers to add parameters.
 */
namespace BLL
{
  public   class SQLParam
    {
        private Websharp.Base.QueryParameterCollection m_colParams;

        public SQLParam()
        {
            m_colParams = new Websharp.Base.QueryParameterCollection();

        }
        public Websharp.Base.QueryParameterCollection SQLParams
        {
            get
            {
                return m_colParams;
            }
        }
    }
}
