/*
 * Lists, adds, selects and removes template entries for reports through Midefen.DAL.Templet, one
 * DAL object per call.
 */
using System.Collections;
namespace Midefen.BLL
{
	public class Templet
	{
		public Templet()
		{
			
		}
		public ArrayList GetFiles()
		{
			Midefen.DAL.Templet templetDal = new Midefen.DAL.Templet();
			ArrayList templet = templetDal.Select();
			return templet;
		}
		public ArrayList GetFiles(int reportId)
		{
			Midefen.DAL.Templet templetDal = new Midefen.DAL.Templet();
			ArrayList templet = templetDal.Select(reportId);
			return templet;
		}
		/// <summary>
		/// Like the other write methods here, this treats only a count of exactly 1 from the DAL as
		/// success; 0 or more than 1 yields false.
		/// </summary>
		public bool AddFiles(int reportId, string file)
		{
			Midefen.DAL.Templet templetDal = new Midefen.DAL.Templet();
			int n = templetDal.Create(reportId,file);
			if (n != 1)
				return false;
			return true;
		}
		/// <summary>
		/// templetId is passed before reportId to Update, in the order received.
		/// </summary>
		public bool SetSelectFile(int templetId,int reportId)
		{
			Midefen.DAL.Templet templetDal = new Midefen.DAL.Templet();
			int n = templetDal.Update(templetId,reportId);
			if (n != 1)
				return false;
			return true;
		}
		public bool RemoveTemplet(int templetId)
		{
			Midefen.DAL.Templet templetDal = new Midefen.DAL.Templet();
			int n = templetDal.Delete(templetId);
			if (n != 1)
				return false;
			return true;
		}
	}
}
