using System;
using System.Collections.Generic; //List<T>

namespace BLL.RangeCalc
{
    /// <summary>
	/// 收入列表的关键列封装
	/// </summary>
    public class clsSRLBListInfo
    {
        #region 构造函数及类工厂方法
        protected SRKey[] _arrKey = null;

        protected clsSRLBListInfo()
        { ;}

        /// <summary>
        /// One shared instance per kind, created once; every call with the same flag gets the same
        /// object back.
        /// </summary>
        private static clsSRLB_Main _main = new clsSRLB_Main();
        private static clsSRLB_Attach _attach = new clsSRLB_Attach();

        /// <summary>
        /// 类工厂方法
        /// </summary>
        /// <param name="isMain"></param>
        /// <returns></returns>
        public static clsSRLBListInfo GetSRLBListInfo(bool isMain)
        {
            // True selects the main revenue list keys; false selects the attached list keys.
            if(isMain)
            {
                return _main;
            }
            else
            {
                return _attach;
            }
        }
        #endregion

        /// <summary>
        /// 返回键的个数
        /// </summary>
        /// <returns></returns>
        public int GetKeyCount()
        {
            // Throws NullReferenceException if _arrKey was never assigned, since the base
            // constructor leaves it null.
            return _arrKey.Length;
        }
        /// <summary>
        /// 获取指定位置的键
        /// </summary>
        /// <param name="aIndex"></param>
        /// <returns></returns>
        public SRKey GetKeyAt(int aIndex)
        {
            // aIndex must be within 0 to GetKeyCount() - 1, or IndexOutOfRangeException is thrown.
            return _arrKey[aIndex];
        }
    }
    #region 附加类的定义
    /// <summary>
    /// 收入列表的键
    /// </summary>
    public struct SRKey
    {
        /// <param name="aCaption"></param>
        /// <param name="aIndex">和对应数据表的数据列对应</param>
        /// <param name="aIsTotalRow">是否合计行:如"其中合计:"等</param>
        public SRKey(string aCaption, int aIndex, bool aIsTotalRow)
        {
            Caption = aCaption;
            // Column index of this key in the matching data table.
            Index = aIndex;
            IsTotalRow = aIsTotalRow;
        }
        /// <summary>
        /// 字段显示中文名
        /// </summary>
        public string Caption;
        /// <summary>
        /// 键索引
        /// </summary>
        public int Index;
        /// <summary>
        /// 是否合计行
        /// </summary>
        public bool IsTotalRow;
    }
    #endregion
}
