/*
 * Plain value types that carry a parsed formula from the parsers in clsFormulaParseBase and its
 * subclasses to the code that runs the queries. A FormulaData holds one aggregate query (table,
 * field expression and WHERE text) and builds its SELECT. A FormulaInfo pairs a placeholder mask
 * with the FormulaData list it was split into. A StringFormulaInfo adds a format string whose {n}
 * slots stand for FormulaInfo entries, and a TermFormulaInfo combines the list built from FNL
 * blocks with that StringFormulaInfo. All of them are structs, so assigning one copies its fields,
 * but the arrays they hold stay shared between the copies.
 */
using System;
using DataAcc;

namespace BLL
{
    /// <summary>
    /// 组装SQL信息的结构
    /// </summary>
    public struct CombineSQLInfo
    {
        /// <summary>
        /// 表名
        /// </summary>
        public string sTableName;

        /// <summary>
        /// 字段
        /// </summary>
        public string sFeilds;

        /// <summary>
        /// where条件
        /// </summary>
        public string sWhere;

        /// <summary>
        /// 相应的Excel数据报表表名
        /// </summary>
        public string sMapTableName;

        /// <summary>
        /// SQL语句
        /// </summary>
        public string sSQL
        {
            get
            {
                // Nothing is checked or trimmed here: sWhere must already carry its own WHERE
                // keyword, and a null member is concatenated as empty. For example, sFeilds "A",
                // sTableName "T" and sWhere "WHERE X=1" give "SELECT A FROM T WHERE X=1".
                return "SELECT " + this.sFeilds + " FROM " + this.sTableName + " " + this.sWhere;
            }
        }
    }

    /// <summary>
    /// 当前要处理对象的一条，如P1,取出表，字段，条件，如：p1，（fldSumQty-fldHZBQty），fldSum-fldHZBQty =tmp_sSg_ok.aa_04 and ....
    /// 使用多条件where判断时，结构中之所以将where和sql分开来换存取，而不直接将where＝值用,号分开，是为了方便SQLEngint以后对参数增加来组合Sql
    /// 另外select中的字段和表名之所以不用等号分开，是不一个字段可以是多个表名中的字段组合
    /// </summary>
    public struct FormulaData
    {
        /// <summary>
        /// 返回的Objec
        /// </summary>
        private object _objReturnValue;
        /// <summary>
        /// 获取数据的表名
        /// </summary>
        private string _sTableName;
        /// <summary>
        /// 获取的字段
        /// </summary>
        private string _sFeild;
        /// <summary>
        /// 条件：查询该条件where 语句内容
        ///（其实为不包括fng{}中的所有内容，如果包含，连续用;分开，可以说是and条件查询）
        /// </summary>
        private string _sWhere;
        /// <summary>
        /// 公式中的所给定的表的别名，FNG{aa:*fldSum-fldHZBQty*&v1*;aa_04=''}，别名->aa
        /// </summary>
        private string _sTableAlias;
        /// <summary>
        /// 公式中所给定的表中的字段的别名，*fldSum-fldHZBQty*-->fldSum-fldHZBQty
        /// </summary>
        private string _sFeildAlias;

        /// <summary>
        /// 返回的Objec
        /// </summary>
        public object p_objReturnValue
        {
            get { return _objReturnValue; }
            set { _objReturnValue = value; }
        }

        /// <summary>
        /// 获取数据的表名
        /// </summary>
        public string p_sTableName
        {
            get { return _sTableName; }
            set { _sTableName = value; }
        }

        /// <summary>
        /// 条件：查询该条件where 语句内容
        /// （其实为不包括fng{}中的所有内容，如果包含，连续用;分开，可以说是and条件查询）
        /// </summary>
        public string p_sWhere
        {
            get { return _sWhere; }
            set { _sWhere = value; }
        }

        /// <summary>
        /// 获取的字段
        /// </summary>
        public string p_sFeild
        {
            get { return _sFeild; }
            set { _sFeild = value; }
        }

        /// <summary>
        /// 公式中的所给定的表的别名，FNG{aa:*fldSum-fldHZBQty*&v1*;aa_04=''}，别名->aa
        /// </summary>
        public string p_sTableAlias
        {
            get { return _sTableAlias; }
            set { _sTableAlias = value; }
        }

        /// <summary>
        /// 公式中所给定的表中的字段的别名，*fldSum-fldHZBQty*-->fldSum-fldHZBQty
        /// </summary>
        public string p_sFeildAlias
        {
            get { return _sFeildAlias; }
            set { _sFeildAlias = value; }
        }

        /// <summary>
        /// 取出来组成SQL形式的结果
        /// </summary>
        public string p_sSQL
        {
            get
            {
                string sSQL = "";

                // p_sTableName and p_sFeild must be non-null, because both are trimmed before
                // anything else. A blank table or field gives an empty string instead of a query.
                if (this.p_sTableName.Trim() != "" && this.p_sFeild.Trim() != "")
                {
                    sSQL = "select " + this.p_sFeild.Trim() + " from " + this.p_sTableName.Trim();
                    if (this._sWhere != null && this._sWhere.Trim() != "")
                    {
                        // The WHERE text is appended untrimmed, after one extra space. For
                        // example, table "P1_12", field " SUM(P1_12.FLDA) " and where " WHERE
                        // AA_04  = '5' " give "select SUM(P1_12.FLDA) from P1_12  WHERE AA_04  =
                        // '5' ".
                        sSQL = sSQL + " " + this._sWhere;
                    }
                }

                return sSQL;
            }
        }
    }

    /// <summary>
    /// 取实际值和公式格式之用
    /// </summary>
    public struct FormulaInfo
    {
        /// <summary>
        /// 返回公式的值
        /// </summary>
        private object _objReturnValue;
        /// <summary>
        /// 公式的功能描述
        /// </summary>
        private string _sFormalPrototype;
        /// <summary>
        /// 该公式中引用的公式下标，因为该公式在取工程中所有值时可能会用到一些别的类似的公式，因此必须将第一次处理之后的值存储起来
        /// </summary>
        private int[] _FormulaDataIndex;
        /// <summary>
        /// 满足sFormalAtom所要求的数据操作对象集合
        /// </summary>
        private FormulaData[] _FormulaDatas;

        /// <summary>
        /// p_objReturnValue
        /// </summary>
        public object p_objReturnValue
        {
            get { return _objReturnValue; }
            set { _objReturnValue = value; }
        }

        /// <summary>
        /// 公式的功能描述
        /// </summary>
        public string p_sFormalPrototype
        {
            // This holds ParseFormula's mask, such as "{0}+{1}" for two FNG blocks joined by +.
            // The mask is empty when the text held fewer than two blocks, so a single block is
            // then described only by p_FormulaDatas[0].
            get { return _sFormalPrototype; }
            set { _sFormalPrototype = value; }
        }

        /// <summary>
        /// 该公式中引用的公式下标，因为该公式在取工程中所有值时可能会用到一些别的类似的公式，因此必须将第一次处理之后的值存储起来
        /// </summary>
        public int[] p_FormulaDataIndexes
        {
            get { return _FormulaDataIndex; }
            set { _FormulaDataIndex = value; }
        }

        /// <summary>
        /// 满足sFormalAtom所要求的数据操作对象集合
        /// </summary>
        public FormulaData[] p_FormulaDatas
        {
            // This is ParseFormula's out array, with one FormulaData per FNG block in the order
            // the blocks appear. clsFormulaParseS and the FNL pass of clsFormulaParseL leave it
            // null when no block was found.
            get { return _FormulaDatas; }
            set { _FormulaDatas = value; }
        }
    }

    /// <summary>
    /// 由特定格式的字串和取得数据拼装之公式
    /// </summary>
    public struct StringFormulaInfo
    {
        private object _objReturnValue;
        /// <summary>
        /// 公式的格式化拼凑形式：aaa&{0}&bbb&{1}&ccc
        /// </summary>
        private string _sFormatString;
        /// <summary>
        /// 公式的格式化中引用的取值，{0}，{1}对应的值
        /// </summary>
        private FormulaInfo[] _FormulaInfoList;

        public object p_objReturnValue
        {
            get { return _objReturnValue; }
            set { _objReturnValue = value; }
        }

        /// <summary>
        /// 公式的格式化拼凑形式：aaa&{0}&bbb&{1}&ccc
        /// </summary>
        public string p_sFormatString
        {
            // In clsFormulaParseS this is the text before the first "||", with its case kept. In
            // clsFormulaParseL it is the whole uppercased term, after each FNL and FNG block has
            // become {n}.
            get { return _sFormatString; }
            set { _sFormatString = value; }
        }

        /// <summary>
        /// 公式的格式化中引用的取值，{0}，{1}对应的值
        /// </summary>
        public FormulaInfo[] p_FormulaInfoList
        {
            // In clsFormulaParseS, entry k fills slot {k}. In clsFormulaParseL the FNG slots are
            // numbered after the FNL ones, so slot {n} maps to entry n minus the FNL count.
            get { return _FormulaInfoList; }
            set { _FormulaInfoList = value; }
        }
    }

    /// <summary>
    /// 条目公式返回的结果
    /// </summary>
    public struct TermFormulaInfo
    {
        /// <summary>
        /// 取值返回值
        /// </summary>
        private object _objRetunValue;
        /// <summary>
        /// 条目公式拼凑的方式
        /// </summary>
        private FormulaInfo[] _RpliceFormulaInfoList;
        /// <summary>
        /// 条目拼凑的公式格式
        /// </summary>
        private StringFormulaInfo _StringFormulaInfo;

        /// <summary>
        /// 取值返回值
        /// </summary>
        public object p_objRetunValue
        {
            get { return _objRetunValue; }
            set { _objRetunValue = value; }
        }

        /// <summary>
        /// 条目公式拼凑的方式
        /// </summary>
        public FormulaInfo[] p_RpliceFormulaInfoList
        {
            // There is one entry per FNL{...} block, in order, matching slots {0} up to {count-1}
            // in the term's format string. It stays null when the term had no FNL block.
            get { return _RpliceFormulaInfoList; }
            set { _RpliceFormulaInfoList = value; }
        }

        /// <summary>
        /// 条目拼凑的公式格式
        /// </summary>
        public StringFormulaInfo pStringFormulaInfo
        {
            // The property returns a copy. Writes through it to p_FormulaInfoList elements still
            // reach the owner, because the copy holds the same array. Assigning a field through
            // it, such as p_sFormatString, is rejected by the compiler.
            get { return _StringFormulaInfo; }
            set { _StringFormulaInfo = value; }
        }
    }
}
