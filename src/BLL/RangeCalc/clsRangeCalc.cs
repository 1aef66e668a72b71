/*
 * Builds SQL aggregate queries over year-suffixed statistics tables and runs them into a DataSet.
 * A caller sets the properties and then calls Calc. Year and Table must be set before Fields,
 * because the Fields setter uses them to translate intro names into column names. Calc takes the
 * FROM/WHERE text from GetSQLFromPartAndWherePart, the column list from GetDataFields and a
 * region-code predicate, then picks a query shape by ListType. The school-category list types are
 * built by AccessGetSQL, which makes one UNION query, or by SQLGetSQL, which makes one query per
 * category, depending on the database type. GetDataSet then executes the queries.
 */
using System;
using System.Data;
using System.Text;

using DataAcc;
using BLL;
using BLL.RangeCalc.Explain;

namespace BLL.RangeCalc
{
	/// <summary>
	/// clsRangeCalc 统计数量的业务逻辑类. 指定各种统计条件，得到以DataSet类型返回.
	/// </summary>
	public class clsRangeCalc
	{
		#region 静态变量.

		/// <summary>
		/// Full region-code length, used to work out how many trailing zeros the level patterns in
		/// the school-category branch of Calc require.
		/// </summary>
		internal const int DQDM_MAX_LEN = 8;
		#endregion

		#region 定义变量.

		
		/// <summary>
		/// 表名.
		/// </summary>
		private string _Table = string.Empty;
		
		/// <summary>
		/// 要统计的字段名称.
		/// </summary>
		private string _Fields = string.Empty;

		/// <summary>
		/// 要统计的字段名称的说明.
		/// </summary>
		private string _IntroNames = string.Empty;
		
		/// <summary>
		/// 指定的主体对象的列编号.
		/// </summary>
		private int[] _ColumnPositions = null;
		
		/// <summary>
		/// 年份, 如果是2004年，则填写 2004.
		/// </summary>
		private string _Year = string.Empty;
		
		/// <summary>
		/// 学校类别代码, 如果是普通学校，确定专业学校的过滤条件.
		/// (主体是学校，对普通学校起作用, 如果是专业学校无效)
		/// </summary>
		private string _XXLBDM = string.Empty;

        /// <summary>
        /// 隶属关系代码.
        /// </summary>
        private string _LSGXDM = string.Empty;
		
		/// <summary>
		/// 单位代码，用于统计下级单位时使用.
		/// </summary>
		private string _RootDQDM = string.Empty;
		
		/// <summary>
		/// 关联级次, 当Table为JB2_m、JB3_m、JB4_m有效, 
		/// 用于替代Type为K2或K3或B3 这种获取统计数据意义, 以k2为例,
		/// 设置最大支持到4级.
		/// </summary>
		private int _GLJC = -1;
		
		/// <summary>
		/// 区县类型. 城市 = 1  农村 = 2.
		/// 仅在填报级次是<b>JB3_3、JB4_C、JB4_L和JB5相关表</b>时起作用.
		/// </summary>
		private enumQSLX _QSLX = enumQSLX.NoCare;
		
		/// <summary>
		/// 民办 = 0  公办 = 1(仅在填报级次是JB3_3、JB4_C、JB4_L和JB5相关表时起作用 .
		/// 注意注意, 民办公办在2008年的库中不存在, 参数设计时
		/// 还应加上年度的验证, 当为2008年时不起作用.
		/// </summary>
		private enumFL _FL = enumFL.NoCare;

		/// <summary>
		/// 列表类型, 用于判断需返回的结果集.
		/// </summary>
		private enumListType _ListType = enumListType.None;

		/// <summary>
		/// 关联的表和字段索引.
		/// </summary>
		private clsRangeCalcParse _clsRangeCalcParse = null;
		
		#endregion

		#region 构造、析构函数.
		
		/// <summary>
		/// 默认构造.
		/// </summary>
		public clsRangeCalc()
		{
        }
		#endregion
		
		#region 公共函数.

		/// <summary>
		/// 得到用于数据替换的字段字符串.
		/// </summary>
		/// <param name="isSum">要得到合计的SQL or 要得到明细的SQL.</param>
		/// <returns>得到用于数据替换的字段字符串.</returns>
		private string GetDataFields(bool isSum)
		{
			//如果不是合计，直接返回字段列表.
			if (!isSum)
			{
				// Detail queries use the translated column list as is.
				return _Fields;
			}
			
			//以下代码生成SUM字符串,当数据库为ORACLE时，要对这些脚本进行改变.
			string[] arrFields = _Fields.Split(',');
			// Wraps each comma-separated column in SUM, so "A,B" becomes "SUM(A),SUM(B)".
			string retSum = "";
			for (int i = 0; i < arrFields.Length; i++)
			{
				retSum += "SUM(" + arrFields[i] + ")";
				if (i < arrFields.Length - 1)
				{
					retSum += ",";
				}
			}
			return retSum;
		}

		/// <summary>
		/// 转义SQL字符串常量中的单引号.
		/// </summary>
		/// <param name="value">原始值.</param>
		/// <returns>可放入单引号内的值.</returns>
		private static string EscapeSqlLiteral(string value)
		{
			// Doubles single quotes so the value can sit inside '...' in SQL; null is returned
			// unchanged.
			return value == null ? value : value.Replace("'", "''");
		}
		
		/// <summary>
		/// 得到FROM子句和WHERE子句.
		/// </summary>
		/// <returns>FROM子句和WHERE子句.</returns>
		private string GetSQLFromPartAndWherePart()
		{
			// isHaveS becomes true only when _Table appears in the year's parse list, which
			// selects the S-suffixed physical table.
			bool isHaveS = false;	//i是否表名有S.
			bool haveFL = false;	//该表是否有FL相关字段.
		
			//因2002 2003 年度的主表(JB2,JB3,JB4中没有S字样)
			clsRangeCalcParse arrCalcParse = new clsRangeCalcParse(Year);

			// The parse object supplies parallel arrays, so the index of a matching name also
			// selects its FL flag. Names are compared case-insensitively and the first match wins.
			string[] tmpTables = arrCalcParse._tableName;
			bool[] tmpFLs = arrCalcParse._haveFLField;
			for (int iTable = 0; iTable < tmpTables.Length; iTable++)
			{
				if (tmpTables[iTable].ToLower() == _Table.ToLower())
				{
					isHaveS = true;
					haveFL = tmpFLs[iTable];
					break;
				}
			}

			// The four per-school list types always read the table without the S suffix, even when
			// the name is listed.
			if (_ListType == enumListType.XueXiao_DiFang 
				|| _ListType == enumListType.XueXiao_QiYe 
				|| _ListType == enumListType.XueXiao_SheHui 
				|| _ListType == enumListType.XueXiao_ZhongYang)
			{
				isHaveS = false;
			}

			System.Text.StringBuilder retFromAndWhere = new System.Text.StringBuilder();
			// The table name is _Table, plus "S" when listed, plus "_" and _Year. For example,
			// listed table JB3 in year 2005 gives JB3S_2005.
			retFromAndWhere.Append(" FROM ");
			retFromAndWhere.Append(_Table);
			if (isHaveS)
			{
				retFromAndWhere.Append("S");
			}
			retFromAndWhere.Append("_");
			retFromAndWhere.Append(_Year);

			// S tables start with a tautology so that every later clause can begin with AND. Other
			// tables keep only rows whose PSJLX starts with '1'.
			if (isHaveS)
			{
				//对S表来说，仅指定学校类型.
				retFromAndWhere.Append(" WHERE (1=1) ");
			}
			else
			{
				//对P表来说，指需是总计的结果.
				retFromAndWhere.Append(" WHERE (PSJLX LIKE '1%') ");
			}

			//设定学校类别.
			if (_XXLBDM.Length > 0)
			{
				// _XXLBDM is a condition template in which '$' stands for column PXXLBDM. It is
				// inserted as given.
				retFromAndWhere.Append(@"AND (");
				retFromAndWhere.Append(_XXLBDM.Replace("$","PXXLBDM"));
				retFromAndWhere.Append(@") ");
			}

			if (_LSGXDM.Length > 0)
			{
				retFromAndWhere.Append(@"AND (");
				// Same template rule as above, with '$' mapped to PLSGXDM.
				retFromAndWhere.Append(_LSGXDM.Replace("$","PLSGXDM"));
				retFromAndWhere.Append(@") ");
			}

			//设定民办公办类型，使得不用关联.
			if (FL != enumFL.NoCare)
			{
				// The FL filter is added only when the matched table has an FL field. Tables not
				// in the parse list never get it. The value written is the enum's integer inside
				// quotes.
				if (haveFL)
				{
					//Fl需要有真实的查询条件
					retFromAndWhere.Append("AND (PFL='");
					retFromAndWhere.Append(((int)FL).ToString().Trim());
					retFromAndWhere.Append("') ");
				}
			}

			//返回结果.
			return retFromAndWhere.ToString();
		}


		/// <summary>
		/// 退查询得到DataSet对象.
		/// </summary>
		/// <returns>DataSet类型.</returns>
		public DataSet Calc()
		{
			//定义各种查询句子.
			string[] sqlRecords = null;
			string[] sqlTables = null;
			
			// Built once and shared by every ListType branch below.
			string sqlFromAndWherePart = GetSQLFromPartAndWherePart();

			//第一步准备待统计的列...
			string colNumber = GetDataFields(true);
			string hqDQDM = string.Empty;
			// "00" and an empty root both mean no region filter. Otherwise the filter is a prefix
			// match, so "11" gives PDQDM LIKE '11%'.
			if (_RootDQDM == "00")
			{
				//全国直接查，不用管单位代码谓词
				hqDQDM = string.Empty;
			}
			else if (_RootDQDM.Length > 0)
			{
				hqDQDM = "AND (PDQDM LIKE '" + EscapeSqlLiteral(_RootDQDM) + "%') ";
			}
			switch (_ListType)
			{
				case enumListType.XueXiao_SheHui:
				case enumListType.XueXiao_DiFang:
				case enumListType.XueXiao_QiYe:
				case enumListType.XueXiao_ZhongYang:
					// Year is parsed as an integer here, so a non-numeric Year throws
					// FormatException. From 2010 the branch sums per school and region. Earlier
					// years return raw detail rows ordered by region, LSGXDM and XXLBDM.
					if (int.Parse(Year) >= 2010)
					{
						sqlRecords = new string[]{"SELECT PXXDM AS PKEY,PDQDM AS DQDM," + 
													colNumber + " " + 
													sqlFromAndWherePart + 
													hqDQDM +
													"GROUP BY PXXDM,PDQDM ORDER BY PXXDM"};
					}
					else
					{
						sqlRecords = new string[]{"SELECT PXXDM AS PKEY,PDQDM AS DQDM," + 
													_Fields + " " + 
													sqlFromAndWherePart + 
													hqDQDM +
													"ORDER BY PDQDM,PLSGXDM,PXXLBDM"};						
					}
					sqlTables = new string[]{"tab1"};
					break;
				case enumListType.Sheng:
					// Province list: only rows whose trimmed region code is two characters long.
					sqlRecords = new string[]{"SELECT PDQDM AS PKEY, PDQDM AS DQDM," + 
												colNumber + " " + 
												sqlFromAndWherePart + 
												hqDQDM +
												"AND LEN(RTRIM(PDQDM))=2 GROUP BY PDQDM ORDER BY PDQDM"};
					sqlTables = new string[]{"tab1"};
					break;
				case enumListType.ShengBenJi:
					// For tables whose name lacks "T_JB5", province-level rows are 8-character
					// codes ending in 000000, keyed by their first two characters. For the rest,
					// the two-character codes are used.
					if (_Table.IndexOf("T_JB5") == -1)
					{
						/*只得到省本级的数据统计*/
						sqlRecords = new string[]{"SELECT LEFT(PDQDM,2) AS PKEY, LEFT(PDQDM,2) AS DQDM," + 
													   colNumber + " " + 
													   sqlFromAndWherePart + 
													   hqDQDM +
													   "AND LEN(RTRIM(PDQDM))=8 AND PDQDM LIKE '%000000' GROUP BY PDQDM ORDER BY PDQDM"}; 
					}
					else
					{
						/*得到省本级的数据统计*/
						sqlRecords = new string[]{"SELECT PDQDM AS PKEY, PDQDM AS DQDM," + 
													   colNumber + " " + 
													   sqlFromAndWherePart + 
													   hqDQDM +
													   "AND LEN(RTRIM(PDQDM))=2  "  + 
													   "GROUP BY PDQDM ORDER BY PDQDM"}; 					
					}
					sqlTables = new string[]{"tab1"};
					break;
				case enumListType.DiXian:
					// Keeps codes of length 4 or 6, or 8-character codes ending in 0000 whose
					// third and fourth characters are not "00". For example, 11010000 qualifies
					// but 11000000 does not.
					sqlRecords = new string[]{"SELECT PDQDM AS PKEY,PDQDM AS DQDM," +
												   colNumber + " " + 
												   sqlFromAndWherePart + 
												   hqDQDM +
												   "AND ((LEN(RTRIM(PDQDM))=4)" +
												   " OR (LEN(RTRIM(PDQDM))=8 AND PDQDM LIKE '%0000' AND (NOT RIGHT(LEFT(PDQDM,4),2) ='00'))" +
												   " OR (LEN(RTRIM(PDQDM))=6)" +
												   ") GROUP BY PDQDM ORDER BY PDQDM"};
					sqlTables = new string[]{"tab1"};
					break;
				case enumListType.XueXiaoLeiXing_Main:
				case enumListType.XueXiaoLeiXing_Attach:
					string strDQDMWherePart = string.Empty;
					// GLJC greater than 0 selects codes down to that many levels below the root.
					// Otherwise only the exact root code matches, and -1 is the default.
					if (_GLJC > 0)
					{
						if (_RootDQDM == "00")
						{
							StringBuilder zeroBuilder = new StringBuilder();
							// With root "00" and GLJC 2, there are 8-2=6 zeros, giving LEN<=4 OR
							// PDQDM LIKE '%000000'.
							zeroBuilder.Append('0', DQDM_MAX_LEN - ((_GLJC - 1) * 2));
							strDQDMWherePart = " (LEN(RTRIM(PDQDM))<=" + (_GLJC * 2).ToString()
								+ @" OR PDQDM LIKE '%" + zeroBuilder + @"') ";
						}
						else
						{
							StringBuilder zeroBuilder = new StringBuilder();
							// With root "11" and GLJC 2, there are 8-(2+2)=4 zeros, giving a
							// prefix '11%' AND (LEN<=6 OR LIKE '%0000'). Math.Max keeps the repeat
							// count non-negative, since StringBuilder.Append throws on a negative
							// count.
							zeroBuilder.Append('0', Math.Max(0, DQDM_MAX_LEN - (_RootDQDM.Length + (_GLJC - 1) * 2)));
							strDQDMWherePart = 
								" PDQDM LIKE '" + EscapeSqlLiteral(_RootDQDM) + "%' "
								 + @"AND (LEN(RTRIM(PDQDM))<=" + (_RootDQDM.Length + _GLJC * 2).ToString()
								+ @" OR PDQDM LIKE '%" + zeroBuilder + @"') ";
						}
					}
					else
					{
						strDQDMWherePart = " PDQDM='" + EscapeSqlLiteral(_RootDQDM) + "' ";
					}
					
					//ACCESS库不支持CASE WHEN SQL.
					if (DataAcc.OleDataAcc.dbType == DataAcc.DBConnInfo.enumConnType.ACCESS)
					{	
						AccessGetSQL(colNumber
							, sqlFromAndWherePart + "AND (" + strDQDMWherePart + ")"
							, out sqlRecords, out sqlTables);
					}
					else
					{	
						SQLGetSQL(colNumber
							, sqlFromAndWherePart + "AND (" + strDQDMWherePart + ")",
							out sqlRecords, out sqlTables);
					}
					
					break;
				default:
					return null;
			}

			//返回调用函数的记录合计.
			return GetDataSet(sqlRecords, sqlTables);
		}
		
		private void AccessGetSQL(string strSumFields, string strFromAndWhere
			, out string[] arrSQL, out string[] arrTab)
		{
			// Main or attached category list for the year. Entries marked IsTotalRow are skipped,
			// so no query is built for them.
			clsXXLBListInfo xxlbList = clsXXLBListInfo.GetXXLBListInfo(
				_ListType == enumListType.XueXiaoLeiXing_Main, Year);

			System.Text.StringBuilder sbSQL = new StringBuilder();

			for (int i = 0; i < xxlbList.GetKeyCount(); i++)
			{
				if (!xxlbList.GetKeyAt(i).IsTotalRow)
				{
					// Category selects are joined with UNION, and the single ORDER BY at the end
					// sorts the combined result.
					if (sbSQL.Length > 0)
					{
						sbSQL.Append(" UNION ");
					}
					sbSQL.Append("SELECT ");
					// PKEY carries each category's Index, so rows can be matched back to their
					// category.
					sbSQL.Append(xxlbList.GetKeyAt(i).Index);
					sbSQL.Append(" AS PKEY,PDQDM AS DQDM,");
					sbSQL.Append(strSumFields);
					sbSQL.Append(" ");
					sbSQL.Append(strFromAndWhere);
					if (xxlbList.GetKeyAt(i).XXLBDM.Length > 0)
					{
						sbSQL.Append(" AND ("); 
						sbSQL.Append(xxlbList.GetKeyAt(i).XXLBDM.Replace("$","PXXLBDM"));
						sbSQL.Append(")");
					}
					sbSQL.Append(" GROUP BY PDQDM");
				}
			}

			sbSQL.Append(" ORDER BY PKEY,DQDM");

			arrSQL = new string[]{sbSQL.ToString()};
			arrTab = new string[]{"tab1"};
		}

		/// <summary>
		/// Builds one standalone grouped and ordered query per non-total category, each paired with
		/// the table name "tab1".
		/// </summary>
		private void SQLGetSQL(string strSumFields, string strFromAndWhere
			, out string[] arrSQL, out string[] arrTab)
		{
			
			System.Collections.ArrayList alSQL = new System.Collections.ArrayList();
			System.Collections.ArrayList alTab = new System.Collections.ArrayList();

			clsXXLBListInfo xxlbList = clsXXLBListInfo.GetXXLBListInfo(
				_ListType == enumListType.XueXiaoLeiXing_Main, Year);

			System.Text.StringBuilder sbSQL = new StringBuilder();

			for (int i = 0; i < xxlbList.GetKeyCount(); i++)
			{
				if (!xxlbList.GetKeyAt(i).IsTotalRow)
				{
					// The builder is reused, so it is cleared before each category's query.
					sbSQL.Length = 0;
					sbSQL.Append("SELECT ");
					sbSQL.Append(xxlbList.GetKeyAt(i).Index);
					sbSQL.Append(" AS PKEY,PDQDM AS DQDM,");
					sbSQL.Append(strSumFields);
					sbSQL.Append(" ");
					sbSQL.Append(strFromAndWhere);
					if (xxlbList.GetKeyAt(i).XXLBDM.Length > 0)
					{
						sbSQL.Append(" AND ("); 
						sbSQL.Append(xxlbList.GetKeyAt(i).XXLBDM.Replace("$","PXXLBDM"));
						sbSQL.Append(")");
					}
					sbSQL.Append(" GROUP BY PDQDM");
					sbSQL.Append(" ORDER BY PKEY,DQDM");

					alSQL.Add(sbSQL.ToString());
					alTab.Add("tab1");
				}
			}

			// Converts the ArrayLists to typed arrays; they stay parallel, one table name per SQL.
			arrSQL = (string[])alSQL.ToArray(typeof(string));
			arrTab = (string[])alTab.ToArray(typeof(string));
		}

		/// <summary>
		/// 根据FROM和WHERE获取指定的记录集.
		/// </summary>
		/// <param name="strSQLs">要执行的SQL语句.</param>
		/// <param name="strTableNames">对应的结果表名.</param>
		/// <returns></returns>
		private DataSet GetDataSet(string[] strSQLs, string[] strTableNames)
		{
			//最终返回的数据集对象.
			DataSet retSet = null;
			
			OleDataAcc p = null;

			try
			{
				// The connection string comes from ConstString, and the finally block disposes the
				// accessor on success and on failure.
				p = new OleDataAcc(ConstString.GetConnectString());
				retSet = p.GetDataSet(strSQLs, strTableNames);

				return retSet;
			}
			catch (System.Exception exp)
			{
				throw exp;
			}
			finally
			{
				if (null != p)
				{
					p.Dispose();
					p = null;
				}
			}
		}
		#endregion

		#region 公共属性.
		/// <summary>
		/// 表名.
		/// </summary>
		public string Table
		{
			set
			{
				_Table = value;
			}
			get
			{
				return _Table;
			}
		}

		/// <summary>
		/// 要统计的数据对象标识, 多个字段以","分割.
		/// </summary>
		public string Fields
		{
			// The getter returns the intro names as set, not the translated column list.
			get
			{
				return _IntroNames;
			}
			set
			{
				// The setter tokenizes the text. A token is X or F followed by digits, and
				// lowercase letters are also accepted outside 2008/2009. Each token is replaced by
				// the explainer's column name for _Table, and other characters are copied. For
				// example, "X1+F23" becomes lookup(X1)+"+"+lookup(F23). Changing Year or Table
				// later does not re-translate.
				_IntroNames = value;

				//将IntroName替换成FieldName.
				//解析年度、性质字符串.
					System.Text.StringBuilder sbIntroNames = new StringBuilder();
					string _word = string.Empty;
					bool _pstate = false;

					// Years 2008 and 2009 use static explainer classes. Every other year builds a
					// clsJBExplain for _Year.
					if (_Year == "2008")
					{
						for (int i = 0; i < _IntroNames.Length; i++)
						{
							if (_IntroNames[i] == 'X' || _IntroNames[i] == 'F')
							{
								_pstate = true;
								_word = _IntroNames[i].ToString();
							}
							else if ("0123456789".IndexOf(_IntroNames[i]) != -1 && _pstate != false)
							{
								// Digits extend a token only while one is open; elsewhere they are
								// copied through.
								_word += _IntroNames[i];
							}
							else
							{
								// Any other character closes the open token and looks it up before
								// the character itself is appended.
								if (_pstate)
								{
									_pstate = false;
									sbIntroNames.Append(clsJBExplain2008.GetFieldNameByIntroName(_Table, _word));

									_word = string.Empty;
								}

								sbIntroNames.Append(_IntroNames[i]);
							}
						}

						// Flushes a token that runs to the end of the text.
						if (_word.Length > 0)
						{
							sbIntroNames.Append(clsJBExplain2008.GetFieldNameByIntroName(_Table , _word));
						}
					}
                    else if (_Year == "2009")
                    {
                        for (int i = 0; i < _IntroNames.Length; i++)
                        {
                            if (_IntroNames[i] == 'X' || _IntroNames[i] == 'F')
                            {
                                _pstate = true;
                                _word = _IntroNames[i].ToString();
                            }
                            else if ("0123456789".IndexOf(_IntroNames[i]) != -1 && _pstate != false)
                            {
                                _word += _IntroNames[i];
                            }
                            else
                            {
                                if (_pstate)
                                {
                                    _pstate = false;
                                    sbIntroNames.Append(clsJBExplain2009.GetFieldNameByIntroName(_Table, _word));

                                    _word = string.Empty;
                                }

                                sbIntroNames.Append(_IntroNames[i]);
                            }
                        }

                        if (_word.Length > 0)
                        {
                            sbIntroNames.Append(clsJBExplain2009.GetFieldNameByIntroName(_Table, _word));
                        }
                    }
					else
					{
					     // Generic explainer for years without a dedicated class; it is created
					     // per assignment.
					     clsJBExplain _oExplain = new clsJBExplain(_Year);
						for (int i = 0; i < _IntroNames.Length; i++)
						{
							if (_IntroNames[i] == 'X' || _IntroNames[i] == 'F' || _IntroNames[i] == 'x' || _IntroNames[i] == 'f' )
							{
								_pstate = true;
								_word = _IntroNames[i].ToString();
							}
							else if ("0123456789".IndexOf(_IntroNames[i]) != -1 && _pstate != false)
							{
								_word += _IntroNames[i];
							}
							else
							{
								if (_pstate)
								{
									_pstate = false;		
									sbIntroNames.Append(_oExplain.GetFieldNameByIntroName(_Table,_word));
									_word = string.Empty;
								}

								sbIntroNames.Append(_IntroNames[i]);
							}
						}

						if (_word.Length > 0)
						{
							sbIntroNames.Append(_oExplain.GetFieldNameByIntroName(_Table,_word));
						}
					}
					_Fields = sbIntroNames.ToString();
			}
		}

		/// <summary>
		/// 指定的主体对象的列编号.
		/// </summary>
		public int[] ColumnPositions
		{
			set
			{
				_ColumnPositions = value;
			}
			get
			{
				return _ColumnPositions;
			}
		}

		/// <summary>
		/// 年份, 如果是2004年，则填写 2004.
		/// </summary>
		public string Year
		{
			// Read by the Fields setter, by table naming and by the parse lookup, so it must be
			// set before Fields.
			set
			{
				_Year = value;
			}

			get
			{
				return _Year;
			}
		}
		
		/// <summary>
		/// 学校类别代码, 如果是普通学校，确定专业学校的过滤条件.
		/// (主体是学校，对普通学校起作用, 如果是专业学校无效)
		/// </summary>
		public string XXLBDM
		{
			set
			{
				_XXLBDM = value; 
			}
			get
			{
				return _XXLBDM;
			}
		}

        /// <summary>
        /// 隶属关系代码.
        /// </summary>
        public string LSGXDM
        {
            set
            {
                _LSGXDM = value;
            }
            get
            {
                return _LSGXDM;
            }
        }
		
		/// <summary>
		/// 单位代码，用于统计下级单位时使用.
		/// </summary>
		public string RootDQDM
		{
			set
			{
				_RootDQDM = value;
			}
			get
			{
				return _RootDQDM;
			}
		}

		/// <summary>
		/// 关联级次, 当Type为K2或K3或B3，以k2为例, 设置最大支持到4级.
		/// </summary>
		public int GLJC
		{
			set
			{
				// Values above 4 are capped at 4. Zero and negative values are stored as given and
				// make Calc match the root code exactly.
				if (value > 4)
				{
					_GLJC = 4;
				}
				else
				{
					_GLJC = value;
				}
			}
			get
			{
				return _GLJC;
			}
		}
	
		/// <summary>
		/// 区县类型. 城市 = 1  农村 = 2.
		/// 仅在填报级次是<b>JB3_3、JB4_C、JB4_L和JB5相关表</b>时起作用.
		/// </summary>
		public enumQSLX QSLX
		{
			set
			{
				_QSLX = value;
			}
			get
			{
				return _QSLX;
			}
		}
	
		/// <summary>
		/// 民办 = 0  公办 = 1(仅在填报级次是JB3_3、JB4_C、JB4_L和JB5相关表时起作用 .
		/// 注意注意, 民办公办在2008年的库中不存在, 参数设计时
		/// 还应加上年度的验证, 当为2008年时不起作用.
		/// </summary>
		public enumFL FL
		{
			set
			{
				_FL = value;
			}
			get
			{
				return _FL;
			}
		}

		/// <summary>
		/// 列表类型, 用于判断需返回的结果集.
		/// </summary>
		public enumListType ListType
		{
			set
			{
				_ListType = value;
			}
			get
			{
				return _ListType;
			}
		}

		/// <summary>
		/// 关联的表和字段索引.
		/// </summary>
		public clsRangeCalcParse CalcParse
		{
			set
			{
				_clsRangeCalcParse = value;
			}
			get
			{
				return _clsRangeCalcParse;
			}
		}
		#endregion
	}
}
