/*
 * Splits an expression into tokens one at a time. Each MoveNext advances a regex match over the
 * text, keeps the previous match, and maps the lower-cased lexeme to a TokenType. Anything
 * unrecognised comes back as Word, and the end of input comes back as EndOfFile. Current and
 * CurrentMatch read the latest match, so MoveNext must be called once before either is used.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace GongShiYunSuan
{
    /// <summary>
    /// 词法分析器
    /// </summary>
    public class LexicalAnalyzer
    {
        private Match match, previousMatch;
        private string expression;

        /// <summary>
        /// 初始化LexicalAnalyzer
        /// </summary>
        /// <param name="expression">表达式</param>
        public LexicalAnalyzer(string expression)
        {
            this.expression = expression;
        }


        /// <summary>
        /// 取得当前的词素字符串
        /// </summary>
        public string Current
        {
            get
            {
                return this.match.Value;
            }
        }


        /// <summary>
        /// 获取刚分解出来的Match对象
        /// </summary>
        public Match PreviousMatch
        {
            get
            {
                return this.previousMatch;
            }
        }


        /// <summary>
        /// 获取当前的Match对象
        /// </summary>
        public Match CurrentMatch
        {
            get
            {
                return this.match;
            }
        }


        /// <summary>
        /// Alternatives are tried left to right at each position, so "&gt;=" and "&lt;=" are listed
        /// before "&gt;" and "&lt;". OR, AND and NOT need a non-word character after them, so
        /// "ORDER" is one Word. Whitespace matches no alternative and is skipped. The last
        /// alternative takes any run without whitespace, quotes or parentheses, so "A+B" written
        /// without spaces is a single Word.
        /// </summary>
        const string Pattern =
            @"\(|\)|[Ii][:]|[Rr][:]|[Oo][Rr](?!\w)|[Aa][Nn][Dd](?!\w)|[Nn][Oo][Tt](?!\w)|\+|\-|\*|\/|>=|<=|\>|\<|==|!=|\∈|\≮|(""[^""]+"")|[^\u0000-\u0020""\(\)]+";

        /// <summary>
        /// 析取下一个词素并且返回其词素类型
        /// </summary>
        /// <returns>词素类型</returns>
        public TokenType MoveNext()
        {
            this.previousMatch = this.match;

            // The first call starts matching at the beginning, and later calls continue from the
            // previous match, so one analyzer reads the text once, front to back.
            if (this.match == null)
            {
                this.match = Regex.Match(this.expression, Pattern,
                    RegexOptions.Compiled);
            }
            else
            {
                this.match = this.match.NextMatch();
            }

            TokenType token;

            if (this.match.Success)
            {
                //查找词素
                string value = this.Current.ToLower(
                    CultureInfo.InvariantCulture);

                // I:, R: and NOT have no case here, so they come back as Word, like quoted strings
                // and names.
                switch (value)
                {
                    case "or":
                        token = TokenType.Or;
                        break;
                    case "and":
                        token = TokenType.And;
                        break;
                    case "(":
                        token = TokenType.LeftParenthesis;
                        break;
                    case ")":
                        token = TokenType.RightParenthesis;
                        break;
                    case "+":
                        token = TokenType.Add;
                        break;
                    case "-":
                        token = TokenType.Minus;
                        break;
                    case "*":
                        token = TokenType.Multi;
                        break;
                    case "/":
                        token = TokenType.Div;
                        break;
                    case ">":
                        token = TokenType.DaYu;
                        break;
                    case "<":
                        token = TokenType.XiaoYu;
                        break;
                    case "==":
                        token = TokenType.DengYu;
                        break;
                    case ">=":
                        token = TokenType.DaYuDengYu;
                        break;
                    case "<=":
                        token = TokenType.XiaoYuDengYu;
                        break;
                    case "!=":
                        token = TokenType.BuDengYu;
                        break;
                    case "∈":
                        token = TokenType.ShuYu;
                        break;
                    case "≮":
                        token = TokenType.BuShuYu;
                        break;
                    default:
                        //此未识别出token,判定为分表中字段名或&+|ifinyear等函数
                        token = TokenType.Word;
                        break;
                }
            }
            else
            {
                // From here on, Current is the empty value of the failed match.
                token = TokenType.EndOfFile; 
            }
            
            
            return token;
        }

    }
}
