/*
 * Holds one sign-off step of a request, identified by request number and sequence number. The
 * two-argument constructor loads the step's station, signer, level, action, remark and last-edit
 * data from SignNodesSel_sp at once. ReqNo, SeqNo and the last-edit values are read-only, while
 * the other properties can be changed in memory only; nothing here writes them back.
 */
using System;
using System.Data;

namespace BLL.TalneDor
{
	/// <summary>
	/// Summary description for SignNodes.
	/// </summary>
	public class SignNode
	{
		protected int _SeqNo;
		protected string _ReqNo=null;
		protected string _StationID=null;
		protected string _Signer=null;
		private ESignLevel _SignLevel;
		/// <summary>
		/// A node built with the parameterless constructor starts as unSigned, and its level
		/// defaults to Approve, the enum's zero value.
		/// </summary>
		private ESignAction _SignAction=ESignAction.unSigned;
		protected string _SignRemark=null;
		protected string _LastEditDt=null;
		protected string _LastEditBy=null;
		
		public SignNode()
		{
		}
		public SignNode (string ReqNo, int SeqNo)
		{
			_ReqNo = ReqNo;
			_SeqNo = SeqNo;
			// Load throws when no row exists, so construction fails instead of yielding an empty
			// node.
			Load();
		}
		
		//前端转换显示文本
		public static string ESignLevelKey(ESignLevel level)
		{
			string flag="";
			switch(level)
			{
				case ESignLevel.Approve:
					flag="主管";
					break;
				case ESignLevel.Security:
					flag="資安";
					break;
				case ESignLevel.Confirm:
					flag="協理";
					break;
				// Any level outside the three defined values, such as a cast integer 5, gives an
				// empty label.
				default:
					flag="";
					break;
			}
			return flag;
		}
		//private helper functions
		private void Load()
		{
			Websharp.Base.QueryParameterCollection qCol = new Websharp.Base.QueryParameterCollection();
			qCol.Add("@trantype","ONE");
			qCol.Add("@ReqNo", ReqNo);
			qCol.Add("@SeqNo", SeqNo);
			DataSet ds = (new BLL.CS.csRequest()).Save_DS("SignNodesSel_sp", qCol);
			if(ds.Tables[0].Rows.Count > 0){
				_StationID =ds.Tables[0].Rows[0]["StationID"].ToString();
				_Signer =ds.Tables[0].Rows[0]["Signer"].ToString();
				// The stored integers are cast straight to the enums, and an undefined number is
				// kept as is. A non-numeric or empty value makes Convert.ToInt32 throw.
				_SignLevel =(ESignLevel)Convert.ToInt32(ds.Tables[0].Rows[0]["SignLevel"].ToString());
				_SignAction =(ESignAction)Convert.ToInt32(ds.Tables[0].Rows[0]["SignAction"].ToString());
				_SignRemark =ds.Tables[0].Rows[0]["SignRemark"].ToString();
				_LastEditDt =ds.Tables[0].Rows[0]["LastEditDt"].ToString();
				_LastEditBy =ds.Tables[0].Rows[0]["LastEditBy"].ToString();	
			}
			else{
				throw new Exception("[ReqNo:"+ReqNo+"]SignNode Cann't be loaded.");
			}
		}

		//public properties
		public string ReqNo{
			get{return _ReqNo;}
		}
		public int SeqNo{
			get{return _SeqNo;}
		}
		public string StationID{
			get{return _StationID;}
			set{_StationID = value;}
		}
		public string Signer{
			get{return _Signer;}
			set{_Signer = value;}
		}
		public ESignLevel SignLevel{
			get{return _SignLevel;}
			set{_SignLevel = value;}
		}
		public ESignAction SignAction{
			get{return _SignAction;}
			set{_SignAction = value;}
		}
		public string SignRemark{
			get{return _SignRemark;}
			set{_SignRemark = value;}
		}
		public string LastEditDate{
			get{return _LastEditDt;}
		}
		public string LastEditBy{
			get{return _LastEditBy;}
		}
	//ENUM
		public enum ESignLevel:int{
			Approve=0, Security=1, Confirm=2
		}
		public enum ESignAction:int{
			unSigned=0, Signed=1, Refused=2, Appended=3
		}
	}
}
