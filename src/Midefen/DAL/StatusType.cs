/*
 * Lists StatusType rows by StatusId: all of them through Select, or only those with bRestore=1
 * through Selectre.
 */
using System.Collections;

namespace Midefen.DAL
{
	/// <summary>
	/// 状态类型
	/// </summary>
	public class StatusType
	{
		public ArrayList Select()
		{
			return DbHelper.List("select * from StatusType order by StatusId");
		}

		/// <summary>恢复类的状态</summary>
		public ArrayList Selectre()
		{
			return DbHelper.List("select * from StatusType where bRestore=1 order by StatusId");
		}
	}
}
