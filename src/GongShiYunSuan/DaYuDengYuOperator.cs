/*
 * Implements >= on integers, where a '$' marker makes one side compare against two characters of
 * the other operand.
 */
using System;

namespace GongShiYunSuan
{
    /// <summary>
    /// >= 运算符
    /// </summary>
    public class DaYuDengYuOperator : AndOperator
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="left">左侧表达式</param>
        /// <param name="right">右侧表达式</param>
        public DaYuDengYuOperator(ObjectExpression left, ObjectExpression right)
            : base(left, right)
        {
        }


        /// <summary>
        /// >= 运算符，带$的一侧比较另一侧第5、6位
        /// </summary>
        public override object Evaluate(IYunSuanDataRead read)
        {
            string leftStr = this.Left.Evaluate(read).ToString();
            string rightStr = this.Right.Evaluate(read).ToString();

            // The '$' side loses its last character. The other side becomes its characters 5 and 6
            // when it is longer than five characters, and "0" otherwise. For example, "3$" against
            // "12340799" compares 3 with 07.
            if (leftStr.IndexOf("$") != -1)
            {
                leftStr = leftStr.Substring(0, leftStr.Length - 1);
                if (rightStr.Length > 5)
                    rightStr = rightStr.Substring(4, 2);
                else
                    rightStr = "0";
            }
            if (rightStr.IndexOf("$") != -1)
            {
                rightStr = rightStr.Substring(0, rightStr.Length - 1);
                if (leftStr.Length > 5)
                    leftStr = leftStr.Substring(4, 2);
                else
                    leftStr = "0";
            }

            // Convert.ToInt64 rounds the decimal to the nearest integer, with halves going to
            // even, so "2.5" and "1.5" both count as 2.
            return (Convert.ToInt64(Convert.ToDecimal(leftStr)) >=
                    Convert.ToInt64(Convert.ToDecimal(rightStr)));
        }

    }
}
