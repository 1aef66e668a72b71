/*
 * Static entry points that parse a formula with Parser, evaluate the tree and convert the result
 * with Convert.ToBoolean or Convert.ToDecimal. The Test variants evaluate against
 * TestYunSuanDataRead, where every word stands for itself; the others use the caller's reader.
 * Parse and evaluation exceptions reach the caller, while a failed conversion is replaced by an
 * Exception whose message says the value is not a logical value or not a numeric value.
 */
using System;

namespace GongShiYunSuan
{
    public class YunSuan
    {
        public YunSuan()
        {
        }
        public static bool TestYuanSuanBool(string expression)
        {
            Parser gongshiFenxi = new Parser();
            ObjectExpression expression1 = null;
            object r = null;
            try
            {
                expression1 = gongshiFenxi.Parse(expression);
                r = expression1.Evaluate(new TestYunSuanDataRead());
            }
            catch (Exception e)
            {
                // Passes the parse or evaluation exception on to the caller.
                throw e;
            }
            try
            {
                // Only a conversion failure is translated into the message below; the original
                // exception is not kept.
                return Convert.ToBoolean(r);
            }
            catch
            {
                throw new Exception("不是逻辑运算值");
            }
        }
        /// <summary>
        /// 测试运算
        /// </summary>
        /// <param name="expression">表达式</param>
        /// <returns></returns>
        public static decimal TestYuanSuanDecimal(string expression)
        {
            Parser gongshiFenxi = new Parser();
            ObjectExpression expression1 = null;
            object r = null;
            try
            {
                expression1 = gongshiFenxi.Parse(expression);
                r = expression1.Evaluate(new TestYunSuanDataRead());
            }
            catch (Exception e)
            {
                throw e;
            }
            try
            {
                return Convert.ToDecimal(r);
            }
            catch
            {
                throw new Exception("不是运算值");
            }
        }
        public static bool YuanSuanBool(string expression, IYunSuanDataRead reader)
        {
            // Parse and evaluation are chained outside any try block, so their exceptions
            // propagate unchanged.
            object r = new Parser().Parse(expression).Evaluate(reader);
            try
            {
                return Convert.ToBoolean(r);
            }
            catch
            {
                throw new Exception("不是逻辑运算值");
            }
        }
        public static decimal YuanSuanDecimal(string expression, IYunSuanDataRead reader)
        {
            Parser gongshiFenxi = new Parser();
            ObjectExpression expression1 = null;
            object r = null;
            try
            {
                expression1 = gongshiFenxi.Parse(expression);
                r = expression1.Evaluate(reader);
            }
            catch (Exception e)
            {
                throw e;
            }
            try
            {
                return Convert.ToDecimal(r);
            }
            catch
            {
                throw new Exception("不是运算值");
            }
        }


    }
}
