using System;

namespace Model
{
    public class AdjustedDataInfo
    {
        public enum AdjustedDataInfos
        {
            BeginTime,
            EndTime,
            WebSiteMark,
        }
        public Guid Guid { get; set; }
    }
}
