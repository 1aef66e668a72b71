namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类Singleton: 雇员的独生子女记录 (Singleton_B, one row per employee)
	/// </summary>
	public class Singleton
	{
		/// <summary>
		/// 更新一条数据; the employee's row is made on its first update
		/// </summary>
		public int Update(int EmpID, string SingletonBirthday, string SingletonRemark)
		{
			DbHelperSQL.ExecuteSql("insert or ignore into Singleton_B(EmpID) values(@p0)", EmpID);
			return DbHelperSQL.ExecuteSql("update Singleton_B set SingletonBirthday=@p1,SingletonRemark=@p2 where EmpID=@p0", EmpID, SingletonBirthday, SingletonRemark);
		}
	}
}
