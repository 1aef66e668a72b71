// A replacement for the outside hotel reservation centre web service (InterfaceHotelCenter.asmx,
// namespace http://YHRCI/XmlWebServices/), written from the InterfaceHotelCenter proxy and its caller:
// the method the cashier calls, answering from the centre's own reservations (table Reservation of Data).
using System;
using System.Data;

namespace Stubs
{
	public class HotelCenterService : IDisposable
	{
		/// <summary>Reservation (hotelid, register, status, date): the reservations the centre holds.</summary>
		public readonly DataSet Data = new DataSet("HotelCenter");
		private readonly SoapHost host;

		public string Url { get { return host.Url; } }

		public HotelCenterService()
		{
			DataTable t = Data.Tables.Add("Reservation");
			t.Columns.Add("hotelid", typeof(int));
			t.Columns.Add("register", typeof(int));
			t.Columns.Add("status", typeof(int));
			t.Columns.Add("date");
			host = new SoapHost(this, "http://YHRCI/XmlWebServices/", "HotelCenterRCI/InterfaceHotelCenter.asmx");
		}

		/// <summary>Records a hotel's new status of a reservation: 1, or 0 when the centre does not hold that reservation.</summary>
		public int HotelReservationStatusDownloadBetimes(int hotelid, int register, int status, string date)
		{
			DataRow[] rows = Data.Tables["Reservation"].Select("hotelid=" + hotelid + " AND register=" + register);
			foreach (DataRow r in rows)
			{
				r["status"] = status;
				r["date"] = date;
			}
			return rows.Length > 0 ? 1 : 0;
		}

		public void Dispose()
		{
			host.Dispose();
		}
	}
}
