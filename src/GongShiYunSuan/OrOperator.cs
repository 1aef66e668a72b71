namespace GongShiYunSuan
{
    /// <summary>
    /// Or算符，从AndOperator类派生而来
    /// </summary>
    public class OrOperator : AndOperator
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="left">左侧表达式</param>
        /// <param name="right">右侧表达式</param>
        public OrOperator(ObjectExpression left, ObjectExpression right)
            : base(left, right)
        {
        }


        /// <summary>
        /// Or运算符
        /// </summary>
        public override object Evaluate(IYunSuanDataRead read)
        {
            // Both sides must be bool. The right side is skipped when the left is true.
            return ((bool)this.Left.Evaluate(read)) ||
                ((bool)this.Right.Evaluate(read));
        }

    }
}
