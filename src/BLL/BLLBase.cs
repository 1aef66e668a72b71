/*
 * Base class for business-logic objects. The constructor builds a persistence manager from the
 * default persistence setting, then a data-access object from that same setting and manager, so
 * the manager must exist first. Each instance also keeps its own query-parameter collection for
 * subclasses to fill.
 */
using Websharp.Service;
using Websharp.Base;
namespace BLL
{
    /// <summary>
    /// BLL 的基礎類別
    /// </summary>
    public class BLLBase
    {
        private DataAccess m_objDA;
        private PersistenceManager m_objPM;
        private QueryParameterCollection m_colParams;

        public BLLBase()
        {
            m_objPM = new PmWrapper(ApplicationConfiguration.DefaultPersistenceProperty);
            // PM returns the manager built on the line above, so these two lines cannot swap.
            m_objDA = DataAccessFactory.CreateDataAccess(ApplicationConfiguration.DefaultPersistenceProperty, PM);

            m_colParams = new QueryParameterCollection();
        }

        /// <summary>
        /// 物件存取的工具
        /// </summary>
        public PersistenceManager PM
        {
            get
            {
                return m_objPM;
            }
            set
            {
                m_objPM = new PmWrapper(ApplicationConfiguration.DefaultPersistenceProperty);
            }
        }

        /// <summary>
        /// 資料庫存取的工具
        /// </summary>
        public DataAccess DBConn
        {
            get
            {
                return m_objDA;
            }
            set
            {
                m_objDA = DataAccessFactory.CreateDataAccess(ApplicationConfiguration.DefaultPersistenceProperty, PM);
            }
        }

        public QueryParameterCollection SQLParams
        {
            get
            {
                return m_colParams;
            }
        }


    }
}
