/*
 * Defines two serializable, sequential-layout structs for a computed column: ColumnInfo holds its
 * name, position, function, money flag and explain template, and lists SourceColumnInfo entries
 * giving the source table letter, column and positions that feed it.
 */
using System;
using System.Runtime.InteropServices;

namespace BLL.RangeCalc{
    /// <summary>
    /// 填补的数据描述符
    /// </summary>
    [Serializable(), StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
    public struct ColumnInfo
    {
        public string Name;
        public int Index;
        public CustomFunction Func;
        public bool NotIsMoney;
		public string ExplainTemplate;
        public SourceColumnInfo[] SourceColumn;
	}

    /// <summary>
    ///计算相关数据指示符，用于计算列
    /// </summary>
    [Serializable(), StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
    public struct SourceColumnInfo
    {
        public char SourceTable;
        public string SourceColumn;
        public int Position;
        public int TargetPosition;
        public string Explain;
    }
}
