namespace BLL.RangeCalc
{
    /// <summary>
    /// 收入类别附表的 17 个键：键索引即行号加 1，第 1、2、3、8 行为合计行
    /// </summary>
    public class clsSRLB_Attach : clsSRLBListInfo
    {
        public clsSRLB_Attach()
        {
            _arrKey = clsSRLB_Main.Keys("01 02 03 04 05 06 07 09 10 12 13 14 17", "支出类汇总");
        }
    }
}
