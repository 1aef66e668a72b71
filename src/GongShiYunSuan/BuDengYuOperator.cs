using System;

namespace GongShiYunSuan
{
    /// <summary>
    /// != 运算符
    /// </summary>
    public class BuDengYuOperator : AndOperator
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="left">左侧表达式</param>
        /// <param name="right">右侧表达式</param>
        public BuDengYuOperator(ObjectExpression left, ObjectExpression right)
            : base(left, right)
        {
        }


        /// <summary>
        /// != 运算符
        /// </summary>
        public override object Evaluate(IYunSuanDataRead read)
        {
            // The comparison is done as decimals, so "1.0" and "1" count as equal.
            return (Convert.ToDecimal(this.Left.Evaluate(read)) !=
                Convert.ToDecimal(this.Right.Evaluate(read)));

        }

    }
}
