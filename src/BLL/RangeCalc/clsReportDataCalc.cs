/*
 * Pads the shorter of two ArrayLists with trailing nulls so that both end up with equal counts.
 */
using System;
using System.Collections;

namespace BLL.RangeCalc
{
	/// <summary>
	/// 报表明细数据计算类,计算合计数
	/// </summary>
	public class clsReportDataCalc
	{
		private static void SetArrayEqual(ArrayList list1, ArrayList list2)
		{
			if (list1.Count == list2.Count)
			{
				return;
			}

			if (list1.Count < list2.Count)
			{
				// Counts 3 and 5 give diff 2, so two nulls are appended to list1.
				int diff = list2.Count - list1.Count;
				for (int i = 0; i < diff; i++)
				{
					list1.Add(null);
				}
			}
			else
			{
				int diff = list1.Count - list2.Count;
				for (int i = 0; i < diff; i++)
				{
					list2.Add(null);
				}
			}
		}
	}
}
