/*
 * Decides whether a card may be used by the customer found under an outside ID, returning 0 when
 * every check passes and a negative code otherwise. The checks run in a fixed order and the first
 * failure decides, so a card that is both lost and frozen reports -1.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using AlviRia.DataModel ;
using AlviRia.Utili;
using System.Collections;

namespace AlviRia.BLL
{
	#region 注释
	//检查卡顧客
	//返回检查错误号，
	// OUTID                      用户在中心的ID
	// CARDNO                     卡号
	//返回值说明：
	//0  检查正确
	// Other  检查不正确
	//-1 此卡挂失
	//-2 此卡被收回
	//-3 此卡被冻结
	//-4 此卡不正确
	#endregion

	/// <summary>
	/// BllCheckCust 的摘要说明。
	/// </summary>
	public class BllCheckCust
	{
		public BllCheckCust()
		{

		}
		#region 读取文件
		[DllImport("kernel32",EntryPoint="GetSystemDirectory")]
        public static extern void GetSystemDirectory(StringBuilder SysDir,int count);
		#endregion

		/// <summary>
		/// Only the first customer returned for OUTID is examined, and an empty result gives -4 at
		/// once.
		/// </summary>
		public long GetCustStatus(string OUTID, decimal CardNo)
		{ 
			BASE_CUSTOMERSInfo myCustInfo = new BASE_CUSTOMERSInfo();
			BllCustomerInfo BC = new BllCustomerInfo(); 
			decimal BatNum;
			try
			{				
				ArrayList arraylist =new ArrayList();
				arraylist = BC.GetCustInfoByOutID(OUTID);
				IEnumerator arrayEnumerator= arraylist.GetEnumerator();
				if (arrayEnumerator.MoveNext())
				{
					myCustInfo = (BASE_CUSTOMERSInfo)arrayEnumerator.Current;

					// The batch number is the card number divided by 65536, rounded down to an
					// integer: 196608 / 65536 = 3.
					BatNum = Convert.ToInt32(Math.Floor(CardNo/65536));

					REC_BLLT myBllt = new REC_BLLT();
					REC_BLLTInfo MyBlltInfo = new REC_BLLTInfo();

					MyBlltInfo.CARDNO = CardNo;
					myBllt.Load(MyBlltInfo);

					// A loss date equal to the sentinel means no loss is recorded, and only then
					// is the card's batch record checked.
					if (MyBlltInfo.LOSSDT == Convert.ToDateTime("1900-01-01"))
					{
						REC_BLLT_BAT myBat = new REC_BLLT_BAT();
						REC_BLLT_BATInfo MyBatInfo = new REC_BLLT_BATInfo();
            
						MyBatInfo.BATNUM = BatNum;
						myBat.Load(MyBatInfo);
				
						if (MyBatInfo.OPDT != Convert.ToDateTime("1900-01-01"))
						{
							//卡不可以销售
							return -2;
						}
					}
					else
					{
						//卡已挂失
						return -1;
					}
					
					if (myCustInfo.CARDNO != CardNo)
					{
						//客户卡信息有错误
						return -4;
					}
					if (myCustInfo.STATUS == 3)
					{
						//此卡客户信息已冻结
						return -3;
					}

					return 0;
				}
				else
				{
					return -4;
				}
			}
			catch(Exception ex)
			{
				// Only the message survives here; the original exception type and stack trace are
				// dropped.
				throw new Exception(ex.Message);
			}
		}
	}
}
