using System.Collections.Generic;
using System.Data;

namespace DA
{
	/// <summary>Data access of the room-cleaning screen (ClenCompleteRoom): buildings, floors, sections and rooms with their status.</summary>
	public class CleanCompleteDA : DaBase
	{
		public DataSet GetBldgData()
		{
			return Query("SELECT * FROM Bldg ORDER BY BldgID");
		}

		public DataSet GetFloorData_By_Bldg(string str_BldgID)
		{
			return Query("SELECT * FROM Floor WHERE BldgID=@p0 ORDER BY FloorID", str_BldgID);
		}

		public DataSet GetRMSectionData()
		{
			return Query("SELECT * FROM RmSection ORDER BY SectionID");
		}

		/// <summary>Rooms by building, floor, section, number range and status: clean/dirty (C/D), inspected/pending (I/P), vacant/occupied (V/O).</summary>
		public DataSet GetRMListData(string BldgID, string FloorID, string SectionID, string Room1, string Room2, string strCD, string strIP, string strVO)
		{
			List<object> ps = new List<object>();
			return Query("SELECT * FROM Room WHERE 1=1" + And(ps, "Bldg", "=", BldgID) + And(ps, "Floor", "=", FloorID) + And(ps, "Section", "=", SectionID)
				+ And(ps, "Room", ">=", Room1) + And(ps, "Room", "<=", Room2) + And(ps, "CD", "=", strCD) + And(ps, "IP", "=", strIP) + And(ps, "VO", "=", strVO)
				+ " ORDER BY Room", ps.ToArray());
		}
	}
}
