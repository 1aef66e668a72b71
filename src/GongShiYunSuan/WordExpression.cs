/*
 * Leaf node of the formula tree holding one word. Evaluation asks the reader for the word's value
 * and turns a value written in braces into a string array.
 */
using System;

namespace GongShiYunSuan
{
    public class WordExpression:ObjectExpression
    {
        private string word;
        public WordExpression(string word)
        {
            this.word = word;
        }
        /// <summary>
        /// 表达式值
        /// </summary>
        public string Value
        {
            get 
            { 
                return this.word; 
            }
        }
        
        public override object Evaluate(IYunSuanDataRead read)
        {
            // The trimmed text is used only to detect braces; otherwise the reader is asked again
            // and its original object is returned untrimmed.
            string r = read.GetValue(this.word).ToString().Trim();
            if (r.IndexOf('{') != -1)
            {
                return GetFieldArray(r);
            }
            else
            {
                return read.GetValue(this.word);
            }
        }
        //得到字符串数组
        private string[] GetFieldArray(string str)
        {
            int i = str.IndexOf('{');
            // Separates on commas, unlike GetFieldArray in clsJiaoYanGongShiChaiFen, which uses
            // semicolons; {1,2,3} gives 1, 2 and 3.
            str = str.Substring(i + 1, str.Length - i - 2);
            return str.Split(new char[] {','});
        }
    }
}
