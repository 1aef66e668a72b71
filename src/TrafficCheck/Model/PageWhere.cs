namespace Model
{
    /// <summary>
    /// 通行记录的分页条件: SQL 条件, 经过时间段, 组织 id, 每页条数, 页码 (从 1 起)
    /// </summary>
    public class PageWhere
    {
        public string StrWhere { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string Zzjgid { get; set; }
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
    }
}
