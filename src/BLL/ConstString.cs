/*
 * Keeps process-wide settings and constants for the business layer in static members. The
 * connection string lives in one static field that p_sConn writes and both p_sConn and
 * GetConnectString read, and it stays empty until assigned. SetDbType stores the database type on
 * OleDataAcc. The two operator arrays are paired by index, 14 entries each, and the second adds
 * spaces around most operators but leaves > and < unchanged. The year constants are
 * comma-separated table names without year suffixes, and the row-count arrays pair a table name
 * with a number kept as a string.
 */
using DataAcc;

namespace BLL
{
    /// <summary>
    /// 连接常量
    /// </summary>
    public class ConstString
    {
        /// <summary>
        /// Because it is static, one value is shared by every caller in the process; an assignment
        /// through p_sConn replaces it for all later queries.
        /// </summary>
        static string _connStr = "";

        #region 操作符
        /// <summary>
        /// 操作符老
        /// </summary>
        public static string[] OperatorOldArray = {"+", "-", "*", "/",">", "<", ">=", "<=", "==", "!=", "∈", "≮", "AND", "OR" };
        /// <summary>
        /// 操作符新
        /// </summary>
        public static string[] OperatorNewArray = {" + ", " - ", " * ", " / ", ">", "<", " >= ", " <= ", " == ", " != ", " ∈ ", " ≮ ", " AND ", " OR " };
        #endregion

        #region 年份表
        /// <summary>
        /// 地区年份表2008
        /// </summary>
        public const string DQNIANFENBIAO_2008 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB2_1,T_JB2_2,T_JB2_3,T_JB3_1,T_JB3_2,T_JB3_3,T_JB4,T_JB5,"
            + "T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,"
            + "T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,"
            + "T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
        /// <summary>
        /// 地区年份表2009
        /// </summary>
        public const string DQNIANFENBIAO_2009 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JB4,T_JB5,"
            + "T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,"
            + "T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,"
            + "T_F4_8,T_F4_8F,T_F4_9,T_F4_9F,T_F4_10,T_F4_10F,"
            + "T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
        /// <summary>
        /// 地区年份表2010
        /// </summary>
        public const string DQNIANFENBIAO_2010 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JB4,T_JB5,T_JBBC1,T_JBBC2,T_JBBC3,"
            + "T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,"
            + "T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,"
            + "T_F4_8,T_F4_8F,T_F4_9,T_F4_9F,T_F4_10,T_F4_10F,"
            + "T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
        /// <summary>
        /// 地区年份表2011
        /// </summary>
        public const string DQNIANFENBIAO_2011 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JB4,T_JB5,T_JBBC1,T_JBBC2,T_JBBC3,"
            + "T_F1,T_F2_1,T_F2_1F,T_F2_2,T_F2_2F,T_F3,T_F3F,"
            + "T_F4_1,T_F4_1F,T_F4_2,T_F4_2F,T_F4_3,T_F4_3F,T_F4_4,T_F4_4F,T_F4_5,T_F4_5F,T_F4_6,T_F4_6F,T_F4_7,T_F4_7F,"
            + "T_F4_8,T_F4_8F,T_F4_9,T_F4_9F,T_F4_10,T_F4_10F,T_F4_11,T_F4_11F,T_F4_12,T_F4_12F,T_F4_13,T_F4_13F,T_F4_14,T_F4_14F,"
            + "T_F5_1,T_F5_1F,T_F5_2,T_F5_2F";
        /// <summary>
        /// 学校年份表2008
        /// </summary>
        public const string XXNIANFENBIAO_2008 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB2_1,T_JB2_2,T_JB2_3,T_JB3_1,T_JB3_2,T_JB3_3";
        /// <summary>
        /// 学校年份表2009
        /// </summary>
        public const string XXNIANFENBIAO_2009 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4";
        /// <summary>
        /// 学校年份表2010
        /// </summary>
        public const string XXNIANFENBIAO_2010 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JBBC1,T_JBBC2,T_JBBC3";
        /// <summary>
        /// 学校年份表2011
        /// </summary>
        public const string XXNIANFENBIAO_2011 = "T_JB1_1,T_JB1_2,T_JB1_3,T_JB1_4,T_JB2_1,T_JB2_2,T_JB2_3,T_JB2_4,T_JB3_1,T_JB3_2,T_JB3_3,T_JB3_4,T_JBBC1,T_JBBC2,T_JBBC3";
        #endregion

        #region 属性
        public static string p_sConn
        {
            get
            {
                // Returns the same field as GetConnectString, so the two reads give the same
                // value.
                return _connStr;
            }

            set
            {
                // The value is stored as given, with no check; an empty or null string replaces
                // the current one.
                _connStr = value;
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 获取连接字符串
        /// </summary>
        /// <returns></returns>
        public static string GetConnectString()
        {
            // Same value as the p_sConn getter. clsCustomList reads it through this method, while
            // the other query classes in this code use the property.
            return _connStr;
        }

        /// <summary>
        /// 配置文件中的连接字符串类型
        /// </summary>
        /// <param name="type"></param>
        public static void SetDbType( int type )
        {
            // The int is cast to DBConnInfo.enumConnType without a range check, so an undefined
            // number is stored as is. The static setting is read elsewhere; for example,
            // clsPrintShow chooses its Oracle SQL from it.
            OleDataAcc.dbType = (DBConnInfo.enumConnType)type;
        }
        #endregion
        #region 机表对应行数组
        /// <summary>
        /// 机表对应行数组2008
        /// </summary>
        public static string[,] JiBiaoDuiYingHangShu2008 ={
                                {"T_JB1_1","1"},
                               {"T_JB1_2","3"},
                               {"T_JB1_3","2"},
                               {"T_JB2_1","1"},
                               {"T_JB2_2","1"},
                              {"T_JB2_3","2"},
                              {"T_JB3_1","1"},
                              {"T_JB3_2","1"},
                              {"T_JB3_3","2"},
                              {"T_JB4","1"},
                              {"T_JB5","1"}
                            };
        /// <summary>
        /// 机表对应行数组2009
        /// </summary>
        public static string[,] JiBiaoDuiYingHangShu2009 ={
                                {"T_JB1_1","1"},
                               {"T_JB1_2","3"},
                               {"T_JB1_3","2"},
                               {"T_JB2_1","1"},
                               {"T_JB2_2","1"},
                              {"T_JB2_3","2"},
                              {"T_JB3_1","1"},
                              {"T_JB3_2","1"},
                              {"T_JB3_3","2"},
                              {"T_JB1_4","2"},
                              {"T_JB2_4","2"},
                              {"T_JB3_4","2"},
                               {"T_JB4","1"},
                              {"T_JB5","1"}
                            };
        #endregion

        #region 合计总表、合计过录表常数
        /// <summary>
        /// Holds 16 names, four for each number from 3 to 6, with each base name followed by its F
        /// variant. The order matters because HeJiGuoLuBiao follows it index by index.
        /// </summary>
        public static string[] HeJiZongBiao = {"Z3_1","Z3_1F","Z3","Z3F","Z4_1","Z4_1F","Z4","Z4F","Z5_1","Z5_1F","Z5","Z5F","Z6_1","Z6_1F","Z6","Z6F"};
        /// <summary>
        /// Same suffixes in the same order as HeJiZongBiao, with G in place of Z, so entry i here
        /// corresponds to entry i there.
        /// </summary>
        public static string[] HeJiGuoLuBiao = { "G3_1", "G3_1F", "G3", "G3F", "G4_1", "G4_1F", "G4", "G4F", "G5_1", "G5_1F", "G5", "G5F", "G6_1", "G6_1F", "G6", "G6F" };
        #endregion
    }
}
