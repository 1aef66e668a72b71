using System.Collections;

namespace Midefen.DAL
{
	/// <summary>
	/// 报表模板文件; one templet of a report is the selected one
	/// </summary>
	public class Templet
	{
		public ArrayList Select()
		{
			return DbHelper.List("select * from Templet order by ReportId,TempletId");
		}

		public ArrayList Select(int reportId)
		{
			return DbHelper.List("select * from Templet where ReportId=@p0 order by TempletId", reportId);
		}

		public int Create(int reportId, string file)
		{
			return DbHelper.Execute("insert into Templet(ReportId,FileName) values(@p0,@p1)", reportId, file);
		}

		/// <summary>选中该模板 (the report's others are unselected); returns 1 when the templet is the report's</summary>
		public int Update(int templetId, int reportId)
		{
			DbHelper.Execute("update Templet set bSelect=0 where ReportId=@p0 and exists(select 1 from Templet where TempletId=@p1 and ReportId=@p0)", reportId, templetId);
			return DbHelper.Execute("update Templet set bSelect=1 where TempletId=@p0 and ReportId=@p1", templetId, reportId);
		}

		public int Delete(int templetId)
		{
			return DbHelper.Execute("delete from Templet where TempletId=@p0", templetId);
		}
	}
}
