/*
 * Holds one computed report: descriptive settings, parallel per-row arrays, a decimal grid with a
 * matching bool grid that marks which cells have values, explanation grids, and extra grids kept
 * in ArrayLists. Callers set rows and data through SetData, SetDatas or SetIsNotNull, and set
 * extras through SetInfo or SetExtra. Readers get the grids back as object arrays through
 * TempDatas and GetExtraValues, where a cell without a value becomes null. Arrays are stored by
 * reference, so later changes made by the caller show through.
 */
using System.Collections;

namespace BLL.RangeCalc
{
    /// <summary>
    /// 清册计算结果：行关键字、数据区及其是否有值，以及额外统计区
    /// </summary>
    public class clsReportData
    {
        private string _bName;
        private string _year;
        private string _dqdm;
        private int _gljc;
        private enumQSLX _qslx;
        private int _colCount;
        private string _remark;

        /// <summary>
        /// Per-row arrays, set together by SetData.
        /// </summary>
        private string[] _key;
        private string[] _caption;
        private int[] _index;
        private string[] _dqdms;
        /// <summary>
        /// Rows by columns; _isNotNull has the same shape and marks the cells that hold a value,
        /// and ToObjects reads the other cells as null.
        /// </summary>
        private decimal[,] _data;
        private bool[,] _isNotNull;

        private object[,] _explain;
        private object[,] _explainEx;
        /// <summary>
        /// Each entry of _extra is a decimal[,] paired by position with a bool[,] in _extraNotNull;
        /// the lists start empty, so GetExtraValues works before any SetExtra call.
        /// </summary>
        private ArrayList _extra = new ArrayList();
        private ArrayList _extraNotNull = new ArrayList();
        /// <summary>
        /// Unlike _explain, SetInfo overwrites these even when the argument is null.
        /// </summary>
        private ArrayList _extraExplain = new ArrayList();
        private ArrayList _extraExplainEx = new ArrayList();

        /// <param name="aBName">表名</param>
        /// <param name="aYear">年度</param>
        /// <param name="aDQDM">根地区代码</param>
        /// <param name="aGLJC">管理级次</param>
        /// <param name="aQSLX">取数类型</param>
        /// <param name="aColCount">数据列数</param>
        /// <param name="aRemark">备注</param>
        public clsReportData(string aBName, string aYear, string aDQDM, int aGLJC, enumQSLX aQSLX, int aColCount, string aRemark)
        {
            // Shares the assignment of the five descriptive fields with SetReportDataInfo; the
            // grids stay null until SetData or SetDatas is called.
            SetReportDataInfo(aBName, aYear, aDQDM, aGLJC, aQSLX);
            _colCount = aColCount;
            _remark = aRemark;
        }

        public enumQSLX QSLX
        {
            get { return _qslx; }
        }

        /// <summary>
        /// Relabels the report without touching its data, rows or extras.
        /// </summary>
        public void SetReportDataInfo(string aBName, string aYear, string aDQDM, int aGLJC, enumQSLX aQSLX)
        {
            _bName = aBName;
            _year = aYear;
            _dqdm = aDQDM;
            _gljc = aGLJC;
            _qslx = aQSLX;
        }

        /// <summary>
        /// 设置行（关键字、标题、编号、地区代码）和数据区
        /// </summary>
        public void SetData(string[] aKey, string[] aCaption, int[] aIndex, string[] aDQDM, decimal[,] aData, bool[,] aIsNotNull)
        {
            _key = aKey;
            _caption = aCaption;
            _index = aIndex;
            _dqdms = aDQDM;
            _data = aData;
            _isNotNull = aIsNotNull;
        }

        /// <summary>
        /// 设置解释和额外统计区；解释为 null 时保留原有的
        /// </summary>
        public void SetInfo(object[,] aExplain, object[,] aExplainEx, ArrayList aExtra, ArrayList aExtraNotNull, ArrayList aExtraExplain, ArrayList aExtraExplainEx)
        {
            if (aExplain != null) _explain = aExplain;
            if (aExplainEx != null) _explainEx = aExplainEx;
            // SetExtra replaces both extra lists as given; a null aExtra makes later
            // GetExtraValues and GetExtra calls throw.
            SetExtra(aExtra, aExtraNotNull);
            _extraExplain = aExtraExplain;
            _extraExplainEx = aExtraExplainEx;
        }

        /// <summary>
        /// 额外统计区：每项为 decimal[,]，aNotNull 中对应项为 bool[,]
        /// </summary>
        public void SetExtra(ArrayList aExtra, ArrayList aNotNull)
        {
            _extra = aExtra;
            _extraNotNull = aNotNull;
        }

        public void SetDatas(decimal[,] aData)
        {
            _data = aData;
        }

        public void SetIsNotNull(bool[,] aIsNotNull)
        {
            _isNotNull = aIsNotNull;
        }

        public bool[,] GetIsNotNull()
        {
            return _isNotNull;
        }

        /// <summary>
        /// Counts only the rows of _data; it returns 0 before any data is set.
        /// </summary>
        public int GetDataRowCount()
        {
            return _data == null ? 0 : _data.GetLength(0);
        }

        /// <summary>
        /// 数据区，无值的单元为 null
        /// </summary>
        public object[,] TempDatas
        {
            // Builds a new object grid on every read, so the cost grows with the grid size, and
            // edits to the result do not reach _data.
            get { return ToObjects(_data, _isNotNull); }
        }

        /// <summary>
        /// 第 aIndex 项额外统计数据，无值的单元为 null
        /// </summary>
        public object[,] GetExtraValues(int aIndex)
        {
            // An index past the end gives null instead of throwing; a negative index still throws
            // from the ArrayList.
            if (aIndex >= _extra.Count) return null;
            // The casts expect each entry to hold a decimal[,] and a bool[,]; any other type
            // throws InvalidCastException, and a shorter _extraNotNull throws on indexing.
            return ToObjects((decimal[,])_extra[aIndex], (bool[,])_extraNotNull[aIndex]);
        }

        public object[] GetExtra()
        {
            // Returns the raw decimal grids, without the null marking from _extraNotNull.
            return _extra.ToArray();
        }

        public object[,] GetExplain()
        {
            return _explain;
        }

        public object[,] GetExplainEx()
        {
            return _explainEx;
        }

        private static object[,] ToObjects(decimal[,] aData, bool[,] aNotNull)
        {
            // A null data grid gives null; a null mask means every cell counts as having a value.
            if (aData == null) return null;
            object[,] o = new object[aData.GetLength(0), aData.GetLength(1)];
            for (int i = 0; i < aData.GetLength(0); i++)
            {
                for (int j = 0; j < aData.GetLength(1); j++)
                {
                    // Cells whose mask is false stay null in o; for example, mask [[true,false]]
                    // over data [[5,0]] gives [[5,null]]. The mask must be at least as large as
                    // the data, or indexing throws.
                    if (aNotNull == null || aNotNull[i, j]) o[i, j] = aData[i, j];
                }
            }
            return o;
        }
    }
}
