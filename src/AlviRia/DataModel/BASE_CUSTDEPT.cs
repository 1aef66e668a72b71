/*
 * Loads and inserts customer department rows, keyed by all four codes together. Get1DS to Get4DS
 * list the children of one parent on a given level. Each GETMAXDPCODEn gives the highest code in
 * use under that parent, together with the parent code and grade that a new child gets, which a
 * caller can use to pick the next code before calling Insert.
 */
using System.Data;
using AlviRia.Common;
using AlviRia.Utili;

namespace AlviRia.DataModel
{
	/// <summary>
	/// BASE_CUSTDEPT: customer departments on four levels; a level-n department has the codes of the
	/// levels below n filled with "00" / "000".
	/// </summary>
	public class BASE_CUSTDEPT
	{
		public void Load(BASE_CUSTDEPTInfo info)
		{
			// InfoMapper.Fill leaves info as it was when no row matches all four codes.
			InfoMapper.Fill(info, DbHelper.Select("SELECT * FROM BASE_CUSTDEPT WHERE DPCODE1=@p0 AND DPCODE2=@p1 AND DPCODE3=@p2 AND DPCODE4=@p3",
				info.DPCODE1, info.DPCODE2, info.DPCODE3, info.DPCODE4));
		}

		public void Insert(BASE_CUSTDEPTInfo info)
		{
			using (DbHelper db = new DbHelper())
			{
				// InfoMapper.Insert writes every property as a column, so each BASE_CUSTDEPTInfo
				// property must exist in BASE_CUSTDEPT.
				InfoMapper.Insert(db, "BASE_CUSTDEPT", info);
				db.Commit();
			}
		}

		public DataSet Get1DS()
		{
			// A row counts as level 1 when DPCODE2 is '00': 03/00/000/000 is listed, and
			// 03/02/000/000 is not.
			return DbHelper.Select("SELECT * FROM BASE_CUSTDEPT WHERE DPCODE2='00' ORDER BY DPCODE1");
		}

		public DataSet Get2DS(string DPCODE1)
		{
			return DbHelper.Select("SELECT * FROM BASE_CUSTDEPT WHERE DPCODE1=@p0 AND DPCODE2<>'00' AND DPCODE3='000' ORDER BY DPCODE2", DPCODE1);
		}

		public DataSet Get3DS(string DPCODE1, string DPCODE2)
		{
			return DbHelper.Select("SELECT * FROM BASE_CUSTDEPT WHERE DPCODE1=@p0 AND DPCODE2=@p1 AND DPCODE3<>'000' AND DPCODE4='000' ORDER BY DPCODE3", DPCODE1, DPCODE2);
		}

		public DataSet Get4DS(string DPCODE1, string DPCODE2, string DPCODE3)
		{
			return DbHelper.Select("SELECT * FROM BASE_CUSTDEPT WHERE DPCODE1=@p0 AND DPCODE2=@p1 AND DPCODE3=@p2 AND DPCODE4<>'000' ORDER BY DPCODE4", DPCODE1, DPCODE2, DPCODE3);
		}

		/// <summary>The highest level-1 code in use ("" when none); a level-1 department has no parent.</summary>
		public void GETMAXDPCODE1(ref string DPCODE1, ref string PARENTCODE, ref decimal PARENTGRADE)
		{
			DPCODE1 = Max("SELECT MAX(DPCODE1) FROM BASE_CUSTDEPT WHERE DPCODE2='00'");
			PARENTCODE = "";
			PARENTGRADE = 0;
		}

		public void GETMAXDPCODE2(string DPCODE1, ref string DPCODE2, ref string PARENTCODE, ref decimal PARENTGRADE)
		{
			DPCODE2 = Max("SELECT MAX(DPCODE2) FROM BASE_CUSTDEPT WHERE DPCODE1=@p0 AND DPCODE2<>'00'", DPCODE1);
			PARENTCODE = DPCODE1;
			PARENTGRADE = 1;
		}

		public void GETMAXDPCODE3(string DPCODE1, string DPCODE2, ref string DPCODE3, ref string PARENTCODE, ref decimal PARENTGRADE)
		{
			DPCODE3 = Max("SELECT MAX(DPCODE3) FROM BASE_CUSTDEPT WHERE DPCODE1=@p0 AND DPCODE2=@p1 AND DPCODE3<>'000'", DPCODE1, DPCODE2);
			// The parent code joins the upper codes: DPCODE1 '03' and DPCODE2 '02' give '0302',
			// with grade 2.
			PARENTCODE = DPCODE1 + DPCODE2;
			PARENTGRADE = 2;
		}

		public void GETMAXDPCODE4(string DPCODE1, string DPCODE2, string DPCODE3, ref string DPCODE4, ref string PARENTCODE, ref decimal PARENTGRADE)
		{
			DPCODE4 = Max("SELECT MAX(DPCODE4) FROM BASE_CUSTDEPT WHERE DPCODE1=@p0 AND DPCODE2=@p1 AND DPCODE3=@p2 AND DPCODE4<>'000'", DPCODE1, DPCODE2, DPCODE3);
			PARENTCODE = DPCODE1 + DPCODE2 + DPCODE3;
			PARENTGRADE = 3;
		}

		private static string Max(string sql, params object[] values)
		{
			using (DbHelper db = new DbHelper())
			{
				// MAX over no rows gives NULL; a null from Text becomes "", so a parent without
				// children reports "".
				return db.Text(sql, values) ?? "";
			}
		}
	}
}
