/*
 * Tests that the left value, as text, equals none of the strings the right side returns.
 */
using System;

namespace GongShiYunSuan
{
    /// <summary>
    /// ≮ 运算符
    /// </summary>
    public class BuShuYuOperator : AndOperator
    {
        public BuShuYuOperator(ObjectExpression left, ObjectExpression right)
            : base(left, right)
        {
        }


        /// <summary>
        /// ≮ 运算符
        /// </summary>
        public override object Evaluate(IYunSuanDataRead read)
        {
            string leftStr = this.Left.Evaluate(read).ToString();
            // The right operand must evaluate to a string[]. Matching trims both sides and is
            // case-sensitive, and an empty array gives true.
            string[] rightTemp = (string[])this.Right.Evaluate(read);
            foreach (string rightStr in rightTemp)
            {
                if (leftStr.Trim().Equals(rightStr.Trim()))
                {
                    return false;
                }
            }
            return true;

        }

    }
}
