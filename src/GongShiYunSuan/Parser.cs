/*
 * Recursive-descent parser that turns formula text into an ObjectExpression tree using tokens from
 * LexicalAnalyzer. Each operator has its own precedence level, from loosest to tightest: ||, &&,
 * >, <, >=, <=, ==, !=, ∈, ≮, +, -, *, /. Each level method parses its operands with the next
 * tighter level and folds repeated operators to the left. The shared state is the lexer and the
 * current lookahead token: MoveNext refreshes the token, and every level tests it before deciding
 * whether to consume an operator. ParseSimpleExpression handles words, parentheses, and operators
 * met where an operand is expected.
 */
namespace GongShiYunSuan
{
    public class Parser
    {
        public ObjectExpression Parse(string expression)
        {
            // A new lexer is created on every call, so one Parser can be reused for successive
            // expressions but not shared between concurrent calls.
            this.lexer = new LexicalAnalyzer(expression);
            // Primes the lookahead so the first token is available to the level methods.
            this.MoveNext();
            ObjectExpression e = ParseOrOperator();
            // Advances past the token left after the top level has finished.
            this.AssertTokenType(TokenType.EndOfFile);
            return e;
        }
        #region
        /// <summary>
        /// ||逻辑或运算符
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseOrOperator()
        {
            // Left fold: a || b || c becomes Or(Or(a, b), c). The loop ends as soon as the token
            // is not Or, handing control back to the caller, which may be a parenthesised call
            // waiting for its closing token.
            ObjectExpression leftExpression = this.ParseAndOperator();
            while (this.token == TokenType.Or)
            {
                this.MoveNext();
                leftExpression = new OrOperator(leftExpression, this.ParseAndOperator());
            }
            return leftExpression;
        }
        /// <summary>
        /// &&逻辑运算符
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseAndOperator()
        {
            ObjectExpression leftExpression = this.ParseDaYuOperator();
            while (this.token == TokenType.And)
            {
                this.MoveNext();
                leftExpression = new AndOperator(leftExpression, this.ParseDaYuOperator());
            }
            return leftExpression;
        }
        /// <summary>
        /// ＞
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseDaYuOperator()
        {
            // Because > is looser than every other comparison, a > b == c parses as DaYu(a,
            // DengYu(b, c)).
            ObjectExpression leftExpression = this.ParseXiaoYuOperator();
            while (this.token == TokenType.DaYu)
            {
                this.MoveNext();
                leftExpression = new DaYuOperator(leftExpression, this.ParseXiaoYuOperator());
            }
            return leftExpression;
        }
        /// <summary>
        /// ＜
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseXiaoYuOperator()
        {
            ObjectExpression leftExpression = this.ParseDaYuDengYuOperator();
            while (this.token == TokenType.XiaoYu)
            {
                this.MoveNext();
                leftExpression = new XiaoYuOperator(leftExpression, this.ParseDaYuDengYuOperator());
            }
            return leftExpression;
        }
        /// <summary>
        /// ≥
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseDaYuDengYuOperator()
        {
            ObjectExpression leftExpression = this.ParseXiaoYuDengYuOperator();
            while (this.token == TokenType.DaYuDengYu)
            {
                this.MoveNext();
                leftExpression = new DaYuDengYuOperator(leftExpression, this.ParseXiaoYuDengYuOperator());
            }
            return leftExpression;
        }
        /// <summary>
        /// ≤
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseXiaoYuDengYuOperator()
        {
            ObjectExpression leftExpression = this.ParseDengYuOperator();
            while (this.token == TokenType.XiaoYuDengYu)
            {
                this.MoveNext();
                leftExpression = new XiaoYuDengYuOperator(leftExpression, this.ParseDengYuOperator());
            }
            return leftExpression;
        }
        /// <summary>
        /// ==
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseDengYuOperator()
        {
            ObjectExpression leftExpression = this.ParseBuDengYuOperator();
            while (this.token == TokenType.DengYu)
            {
                this.MoveNext();
                leftExpression = new DengYuOperator(leftExpression, this.ParseBuDengYuOperator());
            }
            return leftExpression;
        }
        /// <summary>
        /// !=
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseBuDengYuOperator()
        {
            ObjectExpression leftExpression = this.ParseShuYuOperator();
            while (this.token == TokenType.BuDengYu)
            {
                this.MoveNext();
                leftExpression = new BuDengYuOperator(leftExpression, this.ParseShuYuOperator());
            }
            return leftExpression;
        }
        /// <summary>
        /// ∈
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseShuYuOperator()
        {
            ObjectExpression leftExpression = this.ParseBuShuYuOperator();
            while (this.token == TokenType.ShuYu)
            {
                this.MoveNext();
                leftExpression = new ShuYuOperator(leftExpression, this.ParseBuShuYuOperator());
            }
            return leftExpression;
        }
        /// <summary>
        ///≮
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseBuShuYuOperator()
        {
            ObjectExpression leftExpression = this.ParseAddOperator();
            while (this.token == TokenType.BuShuYu)
            {
                this.MoveNext();
                leftExpression = new BuShuYuOperator(leftExpression, this.ParseAddOperator());
            }
            return leftExpression;
        }
        /// <summary>
        /// +
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseAddOperator()
        {
            // + sits just above -, so a - b + c gives Add(Minus(a, b), c) and a + b - c gives
            // Add(a, Minus(b, c)).
            ObjectExpression leftExpression = this.ParseMinusOperator();
            while (this.token == TokenType.Add)
            {
                this.MoveNext();
                leftExpression = new AddOperator(leftExpression, this.ParseMinusOperator());
            }
            return leftExpression;
        }
        /// <summary>
        /// -
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseMinusOperator()
        {
            ObjectExpression leftExpression = this.ParseMultiOperator();
            while (this.token == TokenType.Minus)
            {
                this.MoveNext();
                leftExpression = new MinusOperator(leftExpression, this.ParseMultiOperator());
            }
            return leftExpression;
        }
        /// <summary>
        /// *
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseMultiOperator()
        {
            // * sits just above /, so a / b * c gives Multi(Div(a, b), c) and a * b / c gives
            // Multi(a, Div(b, c)).
            ObjectExpression leftExpression = this.ParseDivOperator();
            while (this.token == TokenType.Multi)
            {
                this.MoveNext();
                leftExpression = new MultiOperator(leftExpression, this.ParseDivOperator());
            }
            return leftExpression;
        }
        /// <summary>
        /// /
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseDivOperator()
        {
            // Division is the tightest binary level; its operands are single simple expressions.
            ObjectExpression leftExpression = this.ParseSimpleExpression();
            while (this.token == TokenType.Div)
            {
                this.MoveNext();
                leftExpression = new DivOperator(leftExpression, this.ParseSimpleExpression());
            }
            return leftExpression;
        }
        #endregion
        /// <summary>
        /// 分析一个表达式
        /// </summary>
        /// <returns></returns>
        private ObjectExpression ParseSimpleExpression()
        {

            // Stays null when the current token starts no operand, such as end of input or a
            // closing parenthesis; no token is consumed in that case.
            ObjectExpression expression = null;
            switch (this.token)
            {
                //括号
                case TokenType.LeftParenthesis:
                    this.MoveNext();
                    ObjectExpression result;

                    // Parenthesised content restarts at the loosest level, so any operator may
                    // appear inside.
                    result = this.ParseOrOperator();
                    // Steps over the closing parenthesis so the enclosing level sees the token
                    // after it.
                    this.AssertTokenType(TokenType.RightParenthesis);
                    expression = result;
                    break;
                //单词
                case TokenType.Word:
                    expression =new GongShiValueExpression(this.ParseWordExpression());
                    break;
                //＞
                case TokenType.DaYu:
                    // An operator found where an operand is expected is dropped and parsing
                    // resumes at some level. After > it resumes at the > level, so > a > b yields
                    // DaYu(a, b); the other comparisons and + resume at the + level, so < 5 yields
                    // just 5.
                    this.MoveNext();
                    ObjectExpression dayu;
                    dayu = this.ParseDaYuOperator();
                    expression = dayu;
                    break;
                //＜
                case TokenType.XiaoYu:
                    this.MoveNext();
                    ObjectExpression xiaoyu;
                    xiaoyu = this.ParseAddOperator();
                    expression = xiaoyu;
                    break;
                //≥
                case TokenType.DaYuDengYu:
                    this.MoveNext();
                    ObjectExpression dayudengyu;
                    dayudengyu = this.ParseAddOperator();
                    expression = dayudengyu;
                    break;
                //≤
                case TokenType.XiaoYuDengYu:
                    this.MoveNext();
                    ObjectExpression xiaoyudengyu;
                    xiaoyudengyu = this.ParseAddOperator();
                    expression = xiaoyudengyu;
                    break;
                //==
                case TokenType.DengYu:
                    this.MoveNext();
                    ObjectExpression dengyu;
                    dengyu = this.ParseAddOperator();
                    expression = dengyu;
                    break;
                //!=
                case TokenType.BuDengYu:
                    this.MoveNext();
                    ObjectExpression bdengyu;
                    bdengyu = this.ParseAddOperator();
                    expression = bdengyu;
                    break;
                //∈
                case TokenType.ShuYu:
                    this.MoveNext();
                    ObjectExpression shuyu;
                    shuyu = this.ParseAddOperator();
                    expression = shuyu;
                    break;
                //≮
                case TokenType.BuShuYu:
                    this.MoveNext();
                    ObjectExpression bushuyu;
                    bushuyu = this.ParseAddOperator();
                    expression = bushuyu;
                    break;
                //加
                case TokenType.Add:
                    this.MoveNext();
                    ObjectExpression add;
                    add = this.ParseAddOperator();
                    expression = add;
                    break;
                //减
                case TokenType.Minus:
                    ObjectExpression minus;
                    this.MoveNext();
                    // Unary minus is rewritten as 0 minus the next simple expression, so it binds
                    // tighter than any binary operator: -2 * 3 becomes Multi(Minus(0, 2), 3).
                    minus = new MinusOperator(new GongShiValueExpression(new WordExpression("0")), this.ParseSimpleExpression());
                    expression = minus;
                    break;
                //乘
                case TokenType.Multi:
                    // A stray * or / resumes parsing at its own level: * a * b yields Multi(a, b).
                    this.MoveNext();
                    ObjectExpression multi;
                    multi = this.ParseMultiOperator();
                    expression = multi;
                    break;
                //除
                case TokenType.Div:
                    this.MoveNext();
                    ObjectExpression devi;
                    devi = this.ParseDivOperator();
                    expression = devi;
                    break;


            }
            return expression;
        }
        private WordExpression ParseWordExpression()
        {
            if (this.token != TokenType.Word)
            {
                this.AssertTokenType(TokenType.Word);
            }
            // Only reached from the Word case of ParseSimpleExpression, so the token is a word;
            // its text must be read from the lexer before MoveNext replaces the current token.
            string word = this.lexer.Current;
            WordExpression wordExpression=null; 
            switch (this.token)
            {
                case TokenType.Word:
                    wordExpression = new WordExpression(word);
                    break;
            }
            this.MoveNext();
            return wordExpression;
        }
        private void MoveNext()
        {
            this.token = this.lexer.MoveNext();
        }
        private void AssertTokenType(TokenType expected)
        {
            TokenType actually = this.token;
            // Steps over the current token so parsing continues with the next one.
            this.MoveNext();
        }
        /// <summary>
        /// The lexer belongs to the expression passed to the latest Parse call; token is the
        /// one-token lookahead read from it.
        /// </summary>
        private LexicalAnalyzer lexer;
        private TokenType token;
    }
}
