/*
 * Holds a formula-count by 2 array of parsed expressions: a test or condition in column 0, and an
 * optional check in column 1. JiaoYanHandle fills it on the first POID and reuses it afterwards.
 */
using System;
using GongShiYunSuan;

namespace BLL
{
	/// <summary>
	/// 校验期运算类
	/// </summary>
	public class JiaoYanQi
	{
		private int arraylength = 0;
		private GongShiYunSuan.ObjectExpression[,] expressArray = null;

		public JiaoYanQi(int length)
		{
			arraylength = length;
			expressArray = new GongShiYunSuan.ObjectExpression[length, 2];
		}

		public GongShiYunSuan.ObjectExpression[,] ExpressArray
		{
			get
			{
				return expressArray;
			}
		}

		/// <summary>
		/// After Clear, both IsFull and FillOjectExpression throw.
		/// </summary>
		public void Clear()
		{
			if(expressArray!=null)
			{
				expressArray = null;
			}
		}

		public bool IsFull()
		{
			if (expressArray == null )
			{
				throw new Exception("为空");
			}
			else
			{
				// Checks the last row: for 3 formulas Length is 6, giving index 2. Since filling
				// runs in index order, a filled last slot means every formula has been parsed.
				int length = expressArray.Length/2 - 1;

				if(expressArray[length, 0] == null)
				{
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// 向公式数组中填充信息
		/// </summary>
		/// <param name="ifExpression"></param>
		/// <param name="thenExpression"></param>
		/// <param name="index"></param>
		public void FillOjectExpression(GongShiYunSuan.ObjectExpression ifExpression, GongShiYunSuan.ObjectExpression thenExpression, int index)
		{
			try
			{
				if (expressArray == null )
				{
					throw new Exception("为空");
				}

				expressArray[index,0] = ifExpression;
				expressArray[index,1] = thenExpression;
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}
	}
}
