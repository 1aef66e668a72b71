/*
 * Implements == as an integer comparison, where a trailing '%' on one side turns it into a prefix
 * match.
 */
using System;

namespace GongShiYunSuan
{
    /// <summary>
    /// == 运算符
    /// </summary>
    public class DengYuOperator : AndOperator
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="left">左侧表达式</param>
        /// <param name="right">右侧表达式</param>
        public DengYuOperator(ObjectExpression left, ObjectExpression right)
            : base(left, right)
        {
        }


        /// <summary>
        /// == 运算符
        /// </summary>
        public override object Evaluate(IYunSuanDataRead read)
        {
            string leftStr = this.Left.Evaluate(read).ToString();
            string rightStr = this.Right.Evaluate(read).ToString();
            

            // The '%' side loses its last character, and the other side is cut to that length when
            // it is at least as long. For example, "12%" against "12345" compares 12 with 12 and
            // is true.
            if (leftStr.IndexOf("%") != -1)
            {
                leftStr = leftStr.Substring(0, leftStr.Length - 1);
                if (rightStr.Length >= leftStr.Length)
                rightStr = rightStr.Substring(0,leftStr.Length);
            }
            if (rightStr.IndexOf("%") != -1)
            {
                rightStr = rightStr.Substring(0, rightStr.Length - 1);
                if(leftStr.Length>=rightStr.Length)
                    leftStr = leftStr.Substring(0, rightStr.Length);
            }
            
            // Both sides are rounded to Int64 before the comparison, so "2.4" equals "2".
            return (Convert.ToInt64(Convert.ToDecimal(leftStr)) ==
                    Convert.ToInt64(Convert.ToDecimal(rightStr)));
        }

    }
}
