using System;
using System.Data;
using DA;

namespace database
{
	/// <summary>
	/// Sends a saved notice: its code's template (news_template, message platform) gets the notice's
	/// parameters in place of {name}, and one SMS a receiver of that code (news_receiver, front-desk
	/// database web_con) goes to the platform's outbox news_send.
	/// </summary>
	public class send_news
	{
		public string web_con;
		public string xxpt_con;

		/// <summary>0 when sent; 1 when the notice, its template or its receivers are missing.</summary>
		public int send(long id)
		{
			using (DaBase xxpt = new DaBase(xxpt_con))
			using (DaBase web = new DaBase(web_con))
			{
				DataTable msg = xxpt.Query("SELECT Code,Params FROM news_save WHERE Id=@p0 AND Sent=0", id).Tables[0];
				if (msg.Rows.Count == 0) return 1;
				string text = xxpt.Str("SELECT Content FROM news_template WHERE Code=@p0", msg.Rows[0]["Code"]);
				DataTable receivers = web.Query("SELECT Mobile FROM news_receiver WHERE Code=@p0", msg.Rows[0]["Code"]).Tables[0];
				if (text.Length == 0 || receivers.Rows.Count == 0) return 1;
				foreach (string prm in msg.Rows[0]["Params"].ToString().Split(';'))
					if (prm.IndexOf('=') > 0) text = text.Replace("{" + prm.Substring(0, prm.IndexOf('=')) + "}", prm.Substring(prm.IndexOf('=') + 1));
				foreach (DataRow r in receivers.Rows)
					xxpt.Exec("INSERT INTO news_send (MsgId,Mobile,Content,SendTime) VALUES (@p0,@p1,@p2,datetime('now','localtime'))", id, r["Mobile"], text);
				xxpt.Exec("UPDATE news_save SET Sent=1 WHERE Id=@p0", id);
				return 0;
			}
		}
	}
}
