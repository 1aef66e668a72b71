/*
 * Decimal division that returns zero, instead of throwing, when the divisor is zero.
 */
using System;

namespace GongShiYunSuan
{
    /// <summary>
    /// /运算符
    /// </summary>
    public class DivOperator : AndOperator
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="left">左侧表达式</param>
        /// <param name="right">右侧表达式</param>
        public DivOperator(ObjectExpression left, ObjectExpression right)
            : base(left, right)
        {
        }


        /// <summary>
        /// / （除）运算符
        /// </summary>
        public override object Evaluate(IYunSuanDataRead read)
        {
            decimal dividend = Convert.ToDecimal(this.Left.Evaluate(read));
            decimal divisor = Convert.ToDecimal(this.Right.Evaluate(read));
            if (divisor == 0)
            {
                // This boxes an int, not a decimal, so callers that test the result's type see
                // Int32 here and Decimal otherwise; Convert.ToDecimal accepts both.
                return 0;
            }
            else
            {
                return dividend / divisor;
            }
        }

    }
}
