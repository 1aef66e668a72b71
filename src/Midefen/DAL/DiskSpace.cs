using System.Data;
using System.IO;

namespace Midefen.DAL
{
	/// <summary>
	/// 磁盘空间: the free space of the drives of the machine the data lives on (drive, MB free),
	/// as SQL Server's xp_fixeddrives gives it
	/// </summary>
	public class DiskSpace
	{
		public void Select(out DataSet ds)
		{
			ds = new DataSet();
			DataTable dt = ds.Tables.Add();
			dt.Columns.Add("drive");
			dt.Columns.Add("MB free", typeof(long));
			foreach (DriveInfo drive in DriveInfo.GetDrives())
				if (drive.IsReady && drive.DriveType == DriveType.Fixed)
					dt.Rows.Add(drive.Name, drive.AvailableFreeSpace / (1024 * 1024));
		}
	}
}
