using System.Data;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>BASE_DEPT: operator and merchant departments; DPTCODE_P "ZZZ" marks a top-level one.</summary>
	public class BASE_DEPT
	{
		public void Load(BASE_DEPTInfo info)
		{
			InfoMapper.Fill(info, DbHelper.Select("SELECT * FROM BASE_DEPT WHERE DPTCODE=@p0", info.DPTCODE));
		}

		/// <summary>Reads the department again from the table, as Load does.</summary>
		public void LoadNew(BASE_DEPTInfo info)
		{
			Load(info);
		}

		public DataSet GetAllDS()
		{
			return DbHelper.Select("SELECT * FROM BASE_DEPT ORDER BY DPTCODE");
		}

		public DataSet GetByParentDS(string DPTCODE_P)
		{
			return DbHelper.Select("SELECT * FROM BASE_DEPT WHERE DPTCODE_P=@p0 ORDER BY DPTCODE", DPTCODE_P);
		}
	}
}
