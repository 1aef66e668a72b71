using System.Data;

namespace DA
{
	/// <summary>
	/// Data access of the occupancy and income queries (IntegreatedQueryBLL). Income is the charges
	/// posted in a day (type "D"), month ("M") or year ("Y"); guest counts are arrivals by nation or
	/// area (each grouped by its FFT); occupancy counts the rooms charged a day room fee.
	/// </summary>
	public class IntegreatedQueryDA : DaBase
	{
		private const string Nights = "sum(julianday(ifnull(a.DptDate,date('now','localtime')))-julianday(a.ArrDate))";
		private const string DayRoomFeeFrom = " FROM Trans t JOIN TransCfg c ON c.TransCode=t.TransCode WHERE c.RoomFee=1 AND t.Mark=0";

		private static int Len(string strType)
		{
			return strType == "Y" ? 4 : strType == "M" ? 7 : 10;
		}

		public DataSet GetDepartmentIncomeDA(string strDate, string strType)
		{
			return Query("SELECT c.TrnGrp AS BillCode,g.Descp,sum(t.Debit) AS Amount FROM Trans t JOIN TransCfg c ON c.TransCode=t.TransCode LEFT JOIN TransGrp g ON g.BillCode=c.TrnGrp" +
				" WHERE c.CfgType=1 AND substr(t.MemoDate,1,@p1)=substr(@p0,1,@p1) GROUP BY c.TrnGrp,g.Descp ORDER BY c.TrnGrp", strDate, Len(strType));
		}

		public DataSet GetTransCodeIncomeDA(string strDate, string strType)
		{
			return Query("SELECT t.TransCode,c.ChnDescp,sum(t.Debit) AS Amount FROM Trans t JOIN TransCfg c ON c.TransCode=t.TransCode" +
				" WHERE c.CfgType=1 AND substr(t.MemoDate,1,@p1)=substr(@p0,1,@p1) GROUP BY t.TransCode,c.ChnDescp ORDER BY t.TransCode", strDate, Len(strType));
		}

		public DataSet GetNationFFTDA()
		{
			return Query("SELECT DISTINCT FFT FROM Nation ORDER BY FFT");
		}

		public DataSet GetAreaFFTDA()
		{
			return Query("SELECT DISTINCT FFT FROM Area ORDER BY FFT");
		}

		/// <summary>The nations (or areas) of a group that had arrivals in the month of the date.</summary>
		private DataSet Names(string table, string column, string fft, string date)
		{
			return Query("SELECT n.Code,n.Name FROM " + table + " n WHERE n.FFT=@p0 AND EXISTS (SELECT 1 FROM Account a WHERE a.AcctType='0' AND a." + column + "=n.Code" +
				" AND substr(a.ArrDate,1,7)=substr(@p1,1,7)) ORDER BY n.Code", fft, date);
		}

		/// <summary>Arrivals and guest nights of a nation (or area) in the month of the date.</summary>
		private DataSet PreMonth(string column, string date, string code)
		{
			return Query("SELECT @p1 AS Code,count(*) AS Guests,ifnull(" + Nights + ",0) AS Nights FROM Account a WHERE a.AcctType='0' AND a." + column + "=@p1" +
				" AND substr(a.ArrDate,1,7)=substr(@p0,1,7)", date, code);
		}

		/// <summary>Arrivals and guest nights of each nation (or area) of a group, from the start of the year to the end of the date's month.</summary>
		private DataSet Total(string table, string column, string date, string fft)
		{
			return Query("SELECT n.Code,n.Name,count(a.Acct) AS Guests,ifnull(" + Nights + ",0) AS Nights FROM " + table + " n LEFT JOIN Account a ON a.AcctType='0' AND a." + column + "=n.Code" +
				" AND substr(a.ArrDate,1,4)=substr(@p0,1,4) AND substr(a.ArrDate,1,7)<=substr(@p0,1,7) WHERE n.FFT=@p1 GROUP BY n.Code,n.Name ORDER BY n.Code", date, fft);
		}

		public DataSet GetNationNameDA(string strNationCode, string strStartDate)
		{
			return Names("Nation", "Nation", strNationCode, strStartDate);
		}

		public DataSet GetAreaNameDA(string strAreaCode, string strStartDate)
		{
			return Names("Area", "Area", strAreaCode, strStartDate);
		}

		public DataSet GetCountryDataPreMonthDA(string strStartDate, string strNationCode)
		{
			return PreMonth("Nation", strStartDate, strNationCode);
		}

		public DataSet GetAreaDataPreMonthDA(string strStartDate, string strAreaCode)
		{
			return PreMonth("Area", strStartDate, strAreaCode);
		}

		public DataSet GetCountryDataTotalDA(string strStarDate, string strNationFFT)
		{
			return Total("Nation", "Nation", strStarDate, strNationFFT);
		}

		public DataSet GetAreaDataTotalDA(string strStartDate, string strAreaFFT)
		{
			return Total("Area", "Area", strStartDate, strAreaFFT);
		}

		/// <summary>Per month from the start to the current date: room nights sold, occupancy in percent and room income.</summary>
		public DataSet GetRoomRentRateMonthAnalyseDA(string strStarDate, string strCurentDate)
		{
			return Query("SELECT substr(t.MemoDate,1,7) AS Month,count(DISTINCT t.Room||t.MemoDate) AS RoomNights,round(count(DISTINCT t.Room||t.MemoDate)*100.0/" +
				"((SELECT count(*) FROM Room)*(julianday(date(substr(t.MemoDate,1,7)||'-01','+1 month'))-julianday(substr(t.MemoDate,1,7)||'-01'))),2) AS Rate,sum(t.Debit) AS Income"
				+ DayRoomFeeFrom + " AND t.MemoDate>=substr(@p0,1,10) AND t.MemoDate<=substr(@p1,1,10) GROUP BY substr(t.MemoDate,1,7) ORDER BY Month", strStarDate, strCurentDate);
		}

		/// <summary>Per day from the start to the current date: room nights sold, occupancy in percent and room income.</summary>
		public DataSet GetRoomRentRateDayAnalyseDA(string strStarDate, string strCurentDate)
		{
			return Query("SELECT t.MemoDate AS Day,count(DISTINCT t.Room) AS RoomNights,round(count(DISTINCT t.Room)*100.0/(SELECT count(*) FROM Room),2) AS Rate,sum(t.Debit) AS Income"
				+ DayRoomFeeFrom + " AND t.MemoDate>=substr(@p0,1,10) AND t.MemoDate<=substr(@p1,1,10) GROUP BY t.MemoDate ORDER BY Day", strStarDate, strCurentDate);
		}
	}
}
