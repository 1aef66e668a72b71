using System.Text;

namespace AlviRia.DataModel
{
	/// <summary>
	/// Select lists of the statistics, worked out from REC_CUST_ACC (alias a) by account code:
	/// xNO counts the records, xMN sums OPFARE, xFARE sums the fee (MNGFARE) of card business and
	/// OPFARE otherwise, MNGMN sums the fee of consumption. "NAME:ALIAS" names the column ALIAS.
	/// </summary>
	internal class StatColumns
	{
		/// <summary>Terminal and department payment columns (ST_TERMPAYMENT, ST_DEPTPAYMENT_DAY).</summary>
		public static readonly string[] Pay = { "PAYNO", "PAYMN", "SAVNO", "SAVMN", "LOADNO", "LOADMN", "SUBSIDYNO", "SUBSIDYMN", "MNGMN", "BANKNO", "BANKMN", "CORRECTNO", "CORRECTMN" };

		/// <summary>Card business columns in the order of ST_DEPTCARD_DAY and ST_EMPPAYMENT.</summary>
		public static readonly string[] Card = { "SAVNO", "SAVMN", "LODNO", "LODMN", "NEWNO", "NEWFARE", "WRITEOFFNO", "WRITEOFFMN", "WRITEOFFFARE", "LOSSNO", "LOSSMN", "LOSSFARE", "UNLOSSNO", "UNLOSSMN", "UNLOSSFARE", "RENEWNO", "RENEWFARE", "CORRECTNO", "CORRECTFARE", "RENTNO", "RENTFARE", "BACKNO", "BACKFARE" };

		/// <summary>The card columns that follow STATSN / STATTYPE in those tables.</summary>
		public static readonly string[] CardTail = { "NEWMN", "RENEWMN", "BANKNO", "BANKMN" };

		private static string Codes(string prefix)
		{
			switch (prefix)
			{
				case "PAY": case "MNG": return "'210','211','212','213','214','215'";
				case "CORRECT": return "'220'";
				case "SAV": case "CASH": return "'101'";
				case "LOD": case "LOAD": return "'102'";
				case "BANK": return "'103'";
				case "SUBSIDY": return "'104'";
				case "NEW": return "'401'";
				case "WRITEOFF": return "'402'";
				case "LOSS": return "'403'";
				case "UNLOSS": return "'404'";
				case "RENEW": return "'405'";
				case "RENT": return "'406'";
				case "BACK": return "'407'";
			}
			throw new System.ArgumentException("unknown statistics column " + prefix);
		}

		/// <summary>Aggregates of REC_CUST_ACC for the named columns.</summary>
		public static string Of(params string[] names)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string item in names)
			{
				string[] parts = item.Split(':');
				string name = parts[0];
				string alias = parts.Length > 1 ? parts[1] : name;
				string prefix, value;
				if (name.EndsWith("NO"))
				{
					prefix = name.Substring(0, name.Length - 2);
					value = "1";
				}
				else if (name.EndsWith("FARE"))
				{
					prefix = name.Substring(0, name.Length - 4);
					value = Codes(prefix).StartsWith("'4") ? "a.MNGFARE" : "a.OPFARE";
				}
				else
				{
					prefix = name.Substring(0, name.Length - 2);
					value = prefix == "MNG" ? "a.MNGFARE" : "a.OPFARE";
				}
				string sum = "COALESCE(SUM(CASE WHEN a.ACCCODE IN (" + Codes(prefix) + ") THEN " + value + " ELSE 0 END),0)";
				sb.Append(sb.Length == 0 ? "" : ", ").Append(value == "1" ? sum : "ROUND(" + sum + ",2)").Append(" AS ").Append(alias);
			}
			return sb.ToString();
		}

		/// <summary>Sums of stored statistics columns (alias s).</summary>
		public static string Sums(params string[] names)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string name in names)
			{
				string sum = "SUM(s." + name + ")";
				sb.Append(sb.Length == 0 ? "" : ", ").Append(name.EndsWith("NO") ? sum : "ROUND(" + sum + ",2)").Append(" AS ").Append(name);
			}
			return sb.ToString();
		}
	}
}
