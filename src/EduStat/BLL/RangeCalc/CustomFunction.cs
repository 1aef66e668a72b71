namespace BLL.RangeCalc
{
    /// <summary>
    /// 由来源列的值计算填补列的值
    /// </summary>
    public delegate decimal CustomFunction(decimal[] aSourceValues);
}
