/*
 * Describes one source table for range calculation: a one-character intro name, the table name,
 * two code fields, a split level from enumFL and the columns read from it.
 */
using System;
using System.Runtime.InteropServices;

namespace BLL.RangeCalc {
    /// <summary>
    /// 计算相关数据源描述符，用于表数据
    /// </summary>
    [Serializable(), StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
    public struct SourceTableInfo
    {
        public char IntroName;
        public string Name;
        public string LSGXDM;
        public string XXLBDM;
        public enumFL LB;
        public SourceColumnInfo[] Columns;
    }

    /// <summary>
    /// 1,2,3对应于一分两分三分，默认为0
    /// </summary>
    public enum enumFL
    {
        NoCare = 0,
        One = 1,
        Two = 2,
        Three = 3
    }
}
