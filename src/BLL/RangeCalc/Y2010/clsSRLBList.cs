/*
 * Exposes a list of SRKey entries through one of two shared static instances. GetSRLBListInfo
 * returns the clsSRLB_Main instance for true and the clsSRLB_Attach instance for false, so every
 * caller shares the same two objects.
 */
using System;
using CommonLib;
using DataAcc;

namespace BLL.RangeCalc.Y2010
{
	/// <summary>
	/// clsSRLBListInfo 的摘要说明。
	/// </summary>
    public class clsSRLBListInfo
	{
        /// <summary>
        /// 工厂。（只有两种货值。用单例模式优化内存。）
        /// </summary>
        /// <param name="isMain"></param>
        /// <returns></returns>
        public static clsSRLBListInfo GetSRLBListInfo(bool isMain)
        {
            if (isMain)
			{
                return  _main;
			}
            else
			{
                return  _attach;
			}
        }

        private static clsSRLB_Main _main = new clsSRLB_Main();
        private static clsSRLB_Attach _attach = new clsSRLB_Attach();

        /// <summary>
        /// The base class never assigns _arrKey. It stays null unless a derived type sets it, and
        /// GetKeyCount then throws NullReferenceException.
        /// </summary>
        protected SRKey[] _arrKey = null;
        /// <summary>
        /// 单例模式。
        /// </summary>
        protected clsSRLBListInfo() { }

        /// <summary>
        /// 获取键值综合。
        /// </summary>
        /// <returns></returns>
        public int GetKeyCount()
		{
            return _arrKey.Length;
		}

        /// <summary>
        /// aIndex runs from 0 to GetKeyCount() - 1; anything outside that range throws
        /// IndexOutOfRangeException.
        /// </summary>
        public SRKey GetKeyAt(int aIndex)
		{
            return _arrKey[aIndex];
		}
	}

    /// <summary>
    /// 收入类别键值对结构体。
    /// 如 “0 一般公共预算收入”；“-1 工资福利支出”。
    /// 这里用结构体，用类也可以。
    /// </summary>
    public struct SRKey
    {
        public SRKey(string aCaption, int aIndex, bool aIsTotalRow)
        {
            this.Caption = aCaption;
            this.Index = aIndex;
            this.IsTotalRow = aIsTotalRow;
        }

        public string Caption;
        public int Index;
        public bool IsTotalRow;
    }
}
