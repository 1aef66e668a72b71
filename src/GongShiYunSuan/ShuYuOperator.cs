/*
 * Tests that the left value, as text, equals at least one of the strings the right side returns.
 */
using System;

namespace GongShiYunSuan
{
    /// <summary>
    /// ∈ 运算符
    /// </summary>
    public class ShuYuOperator : AndOperator
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="left">左侧表达式</param>
        /// <param name="right">右侧表达式</param>
        public ShuYuOperator(ObjectExpression left, ObjectExpression right)
            : base(left, right)
        {
        }


        /// <summary>
        /// ∈ 运算符
        /// </summary>
        public override object Evaluate(IYunSuanDataRead read)
        {
            string leftStr = this.Left.Evaluate(read).ToString();
            // The right operand must evaluate to a string[]. Both sides are trimmed, matching is
            // case-sensitive, and the search stops at the first hit.
            string[] rightTemp = (string[])this.Right.Evaluate(read);
            foreach (string rightStr in rightTemp)
            {
                if (leftStr.Trim().Equals(rightStr.Trim()))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
