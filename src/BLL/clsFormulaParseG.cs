/*
 * Exposes the protected ParseFormula of clsFormulaParseBase publicly and passes the year, the
 * formula text and both out results through unchanged.
 */
namespace BLL
{
    /// <summary>
    /// FormulaParseG 的摘要说明。
    /// </summary>
    public class clsFormulaParseG : clsFormulaParseBase
	{
		public clsFormulaParseG()
		{
		}

        public string Parse(string sYear, string sFormula, out FormulaData[] FormulaDatas, out string sErro)
        {
            return ParseFormula(sYear, sFormula, out FormulaDatas, out sErro);
        }
	}
}
