/*
 * Holds one report's totals: a name plus central-level, local-level and overall clsReportData
 * totals, each kept in its own field behind a plain get/set property with no checks. The name
 * starts empty, and the three totals stay null until assigned.
 */
namespace BLL.RangeCalc
{
    /// <summary>
    /// 报表合计信息
    /// </summary>
    public class clsReportDataHjInfo
    {
        /// <summary>
        /// 报表名称
        /// </summary>
        private string _repName = string.Empty;
        public string RepName
        {
            get { return _repName; }
            set { _repName = value; }
        }
        /// <summary>
        /// 中央级合计
        /// </summary>
        private clsReportData _zhongYangData;
        public clsReportData ZhongYangData
        {
            get { return _zhongYangData; }
            set { _zhongYangData = value; }
        }
        /// <summary>
        /// 地方级合计
        /// </summary>
        private clsReportData _diFangData;
        public clsReportData DiFangData
        {
            get { return _diFangData; }
            set { _diFangData = value; }
        }
        /// <summary>
        /// 总合计
        /// </summary>
        private clsReportData _heJiData;
        /// <summary>
        /// This total is not computed from the central and local totals here; whatever is assigned
        /// is returned as is.
        /// </summary>
        public clsReportData HeJiData
        {
            get { return _heJiData; }
            set { _heJiData = value; }
        }
    }
}
