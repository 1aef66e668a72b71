/*
 * Returns status-type lists from Midefen.DAL.StatusType, GetStatusType through Select and
 * GetStatusTypere through Selectre, each with its own DAL object.
 */
using System.Collections;
namespace Midefen.BLL
{
	public class StatusType
	{
		public StatusType()
		{			
		}
		public ArrayList GetStatusType()
		{
			Midefen.DAL.StatusType statusTypeDal = new Midefen.DAL.StatusType();
			ArrayList statusType = new ArrayList();
			statusType = statusTypeDal.Select();
			return statusType;
		}
        public ArrayList GetStatusTypere()
        {
            Midefen.DAL.StatusType statusTypeDal = new Midefen.DAL.StatusType();
            ArrayList statusType = new ArrayList();
            statusType = statusTypeDal.Selectre();
            return statusType;
        }
	}
}
