using System.Collections;
using System.Data;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_SYSPARA: the registered card host and system parameters; DPNAME (column 1) is the system name.</summary>
	public class BASE_SYSPARA
	{
		public DataSet GetAllDS()
		{
			return DbHelper.Select("SELECT DPID, DPNAME, DPPWD, UNITBAT, SYSSTARTDT FROM BASE_SYSPARA ORDER BY rowid");
		}

		public ArrayList GetAll()
		{
			return InfoMapper.ToList(typeof(BASE_SYSPARAInfo), GetAllDS());
		}

		public void Insert(BASE_SYSPARAInfo info)
		{
			using (DbHelper db = new DbHelper())
			{
				InfoMapper.Insert(db, "BASE_SYSPARA", info);
				db.Commit();
			}
		}
	}
}
