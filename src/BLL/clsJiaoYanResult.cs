/*
 * Holds the outcome of applying one check formula: the formula, the evaluated result, a list of
 * units, the region and school entities, a poid and a text record of how the check ran. It has
 * plain get/set properties over private fields and no logic.
 */
using System.Collections;
namespace BLL
{
    public class clsJiaoYanResult
    {
        public clsJiaoYanResult()
        {
            
        }
        private clsJiaoYanGongShi gongshi;
        private object resultvalue;
        /// <summary>
        /// Starts as an empty list, so UnitList is non-null until a caller assigns null.
        /// </summary>
        private ArrayList unitList = new ArrayList();
        private clsEntityDQ du;
        private clsEntityXX xx;
        /// <summary>
        /// poid and the process record start as empty strings, not null.
        /// </summary>
        private string poid = string.Empty;
        /// <summary>
        /// 校验过程记录
        /// </summary>
        private string jiaoyanguocheng = string.Empty;
        /// <summary>
        /// 校验公式
        /// </summary>
        public clsJiaoYanGongShi JiaoYanGongShi
        {
            get { return gongshi; }
            set { gongshi = value; }
        }
        /// <summary>
        /// 校验结果
        /// </summary>
        public object ResultValue
        {
            get { return resultvalue; }
            set { resultvalue = value; }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public ArrayList UnitList
        {
            get { return unitList; }
            set { unitList = value; }
        }
        /// <summary>
        /// 地区对象
        /// </summary>
        public clsEntityDQ Du{ get { return du; } set { du = value; } }
        /// <summary>
        /// 学校对象
        /// </summary>
        public clsEntityXX Xx { get { return xx; } set { xx = value; } }
        /// <summary>
        /// poid
        /// </summary>
        public string Poid { get { return poid; } set { poid = value; } }
        /// <summary>
        /// 校验过程记录
        /// </summary>
        public string JiaoYanGuoCheng { get { return jiaoyanguocheng; } set { jiaoyanguocheng = value; } }
    }


}
