/*
 * Base of the binary operators. It stores the two operand expressions, and every operator class
 * here inherits that storage and overrides Evaluate. Its own Evaluate is a logical AND over
 * operands that evaluate to bool.
 */
using GongShiYunSuan;

namespace GongShiYunSuan
{
    /// <summary>
    /// And运算
    /// </summary>
    public class AndOperator : ObjectExpression
    {
        /// <summary>
        /// 操作数１
        /// </summary>
        private ObjectExpression left;

        /// <summary>
        /// 操作数２
        /// </summary>
        private ObjectExpression right;


        /// <summary>
        /// 构造函数
        /// </summary>
        public AndOperator()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="left">操作数１</param>
        /// <param name="right">操作数２</param>
        public AndOperator(ObjectExpression left, ObjectExpression right)
        {
            this.left = left;
            this.right = right;
        }

        
        /// <summary>
        /// 左操作数
        /// </summary>
        public ObjectExpression Left
        {
            get
            {
                return this.left;
            }
            set
            {
                this.left = value;
            }
        }


        /// <summary>
        /// 右操作数
        /// </summary>
        public ObjectExpression Right
        {
            get
            {
                return this.right;
            }
            set
            {
                this.right = value;
            }
        }


        /// <summary>
        /// And运算符
        /// </summary>
        public override object Evaluate(IYunSuanDataRead read)
        {
            // This short-circuits, so the right side is not evaluated when the left is false. Both
            // results must be boxed bool, or the cast throws InvalidCastException.
            return ((bool)this.left.Evaluate(read)) &&
                ((bool)this.right.Evaluate(read));
        }

    }
}
