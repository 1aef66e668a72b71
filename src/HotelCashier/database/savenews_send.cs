using System;
using System.Collections.Generic;
using System.Data;
using DA;

namespace database
{
	/// <summary>
	/// Saves a notice in the message platform's queue (news_save of the xxpt_con database). The row's
	/// first four columns are code, sobj_code, sobj_type and sdatetime; every further column is a
	/// parameter of the notice's text, kept as "name=value;...".
	/// </summary>
	public class savenews_send
	{
		public string web_con;
		public string xxpt_con;

		/// <summary>Returns the new notice's id.</summary>
		public long JCXX_MsgSave(DataRow row)
		{
			List<string> prms = new List<string>();
			for (int i = 4; i < row.Table.Columns.Count; i++)
				prms.Add(row.Table.Columns[i].ColumnName + "=" + row[i]);
			using (DaBase db = new DaBase(xxpt_con))
				return Convert.ToInt64(db.Scalar("INSERT INTO news_save (Code,SobjCode,SobjType,SDateTime,Params) VALUES (@p0,@p1,@p2,@p3,@p4); SELECT last_insert_rowid()",
					row["code"], row["sobj_code"], row["sobj_type"], row["sdatetime"], string.Join(";", prms.ToArray())));
		}
	}
}
