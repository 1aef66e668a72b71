/*
 * Enumerates the token kinds a formula lexer produces for operators, words, parentheses and end of
 * input, with -1 marking an invalid character.
 */
namespace GongShiYunSuan
{
	/// <summary>
	/// word token type
	/// </summary>
	public enum TokenType
	{
		InvalidCharacter = -1,
		NoToken = 0,
		Or = 1, //|
		And = 2,//&
		Add = 3,//+
		Minus = 4,//-
		Multi = 5,//*
		Div = 6,// /
		DaYu = 7, //>
		XiaoYu = 8,// <
		DengYu = 9, // ==
		DaYuDengYu = 10, //>=
		XiaoYuDengYu = 11, // <=
		ShuYu = 12,// %
		BuShuYu = 13, // <> 
		BuDengYu = 14,//!=
		Word = 15,//word
		LeftParenthesis = 16,//(
		RightParenthesis = 17,//)
		EndOfFile = 18
	}
}
