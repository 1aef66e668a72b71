/*
 * Returns, for a year string, the unsuffixed names of the tables in each base-table group; these
 * are the names that clsJiBiaoField.GetCodeTableName maps.
 */
using System.Xml.Serialization;

namespace BLL.Common
{
	public class clsNFConfig
	{
		public clsNFConfig()
		{
		}

		//获取基表1的表名
		public static string[] GetTableListFromJ1Biao(string year)
		{
			// Only '2007' and '2008' get three tables. Any other string, including null or a
			// non-year, falls to default and also gets the fourth table.
			switch (year)
			{
				case "2007":
				case "2008":
					return new string[]{"T_JB1_1","T_JB1_2","T_JB1_3"};
				default:
					return new string[]{"T_JB1_1","T_JB1_2","T_JB1_3","T_JB1_4"};
			}			
		}

		//获取基表2的表名
		public static string[] GetTableListFromJ2Biao(string year)
		{
			switch (year)
			{
				case "2007":
				case "2008":
					return new string[]{"T_JB2_1","T_JB2_2","T_JB2_3"};
				default:
					return new string[]{"T_JB2_1","T_JB2_2","T_JB2_3","T_JB2_4"};
			}			
		}

		//获取基表3的表名
		public static string[] GetTableListFromJ3Biao(string year)
		{
			switch (year)
			{
				case "2007":
				case "2008":
					return new string[]{"T_JB3_1","T_JB3_2","T_JB3_3"};
				default:
					return new string[]{"T_JB3_1","T_JB3_2","T_JB3_3","T_JB3_4"};
			}			
		}

		//获取基表4的表名
		public static string[] GetTableListFromJ4Biao(string year)
		{
			// Every case returns the same single table, so the year has no effect here.
			switch (year)
			{
				case "2007":
				case "2008":
					return new string[]{"T_JB4"};
				case "2009":
					return new string[]{"T_JB4"};
				default:
					return new string[]{"T_JB4"};
			}			
		}

		//获取基表5的表名
		public static string[] GetTableListFromJ5Biao(string year)
		{
			// As for group 4, the year does not change the result.
			switch (year)
			{
				case "2007":
				case "2008":
					return new string[]{"T_JB5"};
				case "2009":
					return new string[]{"T_JB5"};
				default:
					return new string[]{"T_JB5"};
			}			
		}
	}
}
