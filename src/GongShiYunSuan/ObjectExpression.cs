/*
 * ObjectExpression is the node type of the formula tree, and its Evaluate computes a node's value
 * from the data reader. GongShiValueExpression is a leaf that forwards evaluation to the
 * WordExpression it wraps.
 */
using GongShiYunSuan;

namespace GongShiYunSuan
{
    /// <summary>
    /// 返回对象的表达式解析
    /// </summary>
    public abstract class ObjectExpression
    {
        public abstract object Evaluate(IYunSuanDataRead read);
    }

    /// <summary>
    /// 词法分析后返回的对象，如计算中单词的实际值
    /// </summary>
    public class GongShiValueExpression : ObjectExpression
    {
        private WordExpression wordExpression;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="wordExpression">求值表达式:如:VAR0 + VAR1</param>
        public GongShiValueExpression(WordExpression wordExpression)
        {
            this.wordExpression = wordExpression;
        }


        /// <summary>
        /// 包含值的WordExpression
        /// </summary>
        public WordExpression Word
        {
            get
            {
                return this.wordExpression;
            }
        }


        /// <summary>
        /// 求值
        /// </summary>
        public override object Evaluate(IYunSuanDataRead read)
        {
            // The same reader is passed down, so the leaf's value is whatever the wrapped word
            // yields for it.
            return this.Word.Evaluate(read);
        }
    }
}
