namespace BLL.RangeCalc.Y2010
{
    /// <summary>
    /// 2010 起收入类别附表的 18 个键：键索引即行号加 1，第 1、2、3、8 行为合计行
    /// </summary>
    public class clsSRLB_Attach : clsSRLBListInfo
    {
        public clsSRLB_Attach()
        {
            _arrKey = clsSRLB_Main.Keys(18, "上解总支出项补充");
        }
    }
}
