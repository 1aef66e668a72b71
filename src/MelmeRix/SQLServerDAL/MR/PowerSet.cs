namespace MelmeRix.SQLServerDAL.MR
{
	/// <summary>
	/// 数据访问类PowerSet: the business class holds one but reads a role's power codes through
	/// Sys.Power, so it has no members of its own.
	/// </summary>
	public class PowerSet
	{
	}
}
