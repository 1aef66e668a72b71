namespace BLL
{
    /// <summary>
    /// One field reference taken from a formula: source table name, field name and a 1-based row
    /// number. TableIndex is the 0-based slot in the data reader's row collection.
    /// </summary>
    public class FieldUnit
    {
        #region 属性
        /// <summary>
        /// tablename属性
        /// </summary>
        private string tablename=string.Empty;
        /// <summary>
        /// TableName属性
        /// </summary>
        public string TableName
        {
            get { return tablename; }
            set { tablename = value; }
        }
        /// <summary>
        /// filedName属性
        /// </summary>
        private string filedName=string.Empty;
        /// <summary>
        /// FiledName属性
        /// </summary>
        public string FiledName
        {
            get { return filedName; }
            set { filedName = value; }
        }
        /// <summary>
        /// rowindex属性
        /// </summary>
        private int rowIndex=0;
        /// <summary>
        /// RowIndex属性
        /// </summary>
        public int RowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }
        /// <summary>
        /// tableinddex
        /// </summary>
        private int tableindex = 0;

        /// <summary>
        /// The constructor does not set this, so it stays 0 unless the caller assigns it, as
        /// GetFnContainString does.
        /// </summary>
        public int TableIndex
        {
            get { return tableindex; }
            set { tableindex = value; }
        }
        #endregion
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="tname"></param>
        /// <param name="fname"></param>
        /// <param name="index"></param>
        public FieldUnit(string tname,string fname,int index)
        {
            tablename=tname;
            filedName=fname;
            rowIndex=index;
        }

    }
}
