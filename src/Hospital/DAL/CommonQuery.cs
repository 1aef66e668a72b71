namespace DAL
{
    /// <summary>
    /// 普通查询对象（分页）
    /// </summary>
    public class CommonQuery
    {
        /// <summary>表名（可含连接）</summary>
        public string TableName { get; set; }
        /// <summary>返回字段</summary>
        public string ReturnFields { get; set; }
        /// <summary>查询条件</summary>
        public string Where { get; set; }
        /// <summary>排序字段</summary>
        public string Orderfld { get; set; }
        /// <summary>排序方式：1 倒序，其他 正序</summary>
        public int OrderType { get; set; }
        /// <summary>每页条数</summary>
        public int PageSize { get; set; }
        /// <summary>当前页码</summary>
        public int PageIndex { get; set; }
    }
}
