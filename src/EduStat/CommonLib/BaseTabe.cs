namespace CommonLib
{
    /// <summary>
    /// 基表类型
    /// </summary>
    public enum BaseTabe
    {
        JB1,
        JB2,
        JB3,
        JB4,
        JB5,
        JBBC1,
        /// <summary>
        /// 基2_2表（农村高中生源数拆分）
        /// </summary>
        JB2_2_T
    }
}
