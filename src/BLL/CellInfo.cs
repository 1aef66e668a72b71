/*
 * Holds one spreadsheet cell's location, its formula text and the results computed from it, plus
 * two integer codes for the kind of value and its number format. Each member is a private field
 * behind a plain get/set property, with no checks or calculation.
 */
namespace BLL
{
    /// <summary>
    /// Excel数据模型Cell信息
    /// </summary>
    public class CellInfo
    {
        /// <summary>
        /// Sheet index, row and column together locate the cell; none is range-checked here.
        /// </summary>
        private int _fpSheetIndex;
        private int _nRow;
        private int _nCol;
        private string _sFormula;

        /// <summary>
        /// Typed as object so the computed value can be any type; it stays null until assigned.
        /// </summary>
        private object _ReturnValue;
        private string _ReturnFormulaString;

        public int p_fpSheetIndex
        {
            get { return _fpSheetIndex; }
            set { _fpSheetIndex = value; }
        }
        /// <summary>
        /// 行索引
        /// </summary>
        public int p_nRow
        {
            get { return _nRow; }
            set { _nRow = value; }
        }

        /// <summary>
        /// 列索引
        /// </summary>
        public int p_nCol
        {
            get { return _nCol; }
            set { _nCol = value; }
        }
        /// <summary>
        /// 表达式
        /// </summary>
        public string p_sFormula
        {
            get { return _sFormula; }
            set { _sFormula = value; }
        }

        /// <summary>
        /// 计算后的值
        /// </summary>
        public object p_ReturnValue
        {
            get { return _ReturnValue; }
            set { _ReturnValue = value; }
        }

        public string p_ReturnFormulaString
        {
            get { return _ReturnFormulaString; }
            set { _ReturnFormulaString = value; }
        }

        /// <summary>
        /// 公式类型. 1:只取一个.  2:从双边表相见得到
        /// </summary>
        private int _FormulaType;

        /// <summary>
        /// Backs p_TypeIndex; an unset instance reads 0, the non-percentage decimal case, because
        /// int fields start at zero.
        /// </summary>
        private int _TypeIndex;
        /// <summary>
        /// 值域类型: 正数:example: 1:成交额 2:成交量
        ///           负数：-1:最大值 -2:最小值 -3:均值 -4 期初期末差值 -5:标准差 -6:年化波动率
        /// </summary>
        public int p_FormulaType
        {
            // A positive code names a quantity such as turnover (1), and a negative code names a
            // statistic over it, for example -3 for the mean.
            get { return _FormulaType; }
            set { _FormulaType = value; }
        }

        /// <summary>
        /// 百分比类型 0.非百分比小数,1.万分号整数,2整数
        /// </summary>
        public int p_TypeIndex
        {
            get { return _TypeIndex; }
            set { _TypeIndex = value; }
        }
    }
}
