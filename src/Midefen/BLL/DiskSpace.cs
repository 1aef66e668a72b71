/*
 * Fills the caller's DataSet from Midefen.DAL.DiskSpace.Select, which takes no filters.
 */
using System.Data ;
namespace Midefen.BLL
{
	public class DiskSpace
	{
		public DiskSpace()
		{			
		}
		public void GetDiskSpace(out DataSet ds)
		{
			Midefen.DAL.DiskSpace diskSpaceDal = new Midefen.DAL.DiskSpace();
			diskSpaceDal.Select(out ds);
		}
	}
}
