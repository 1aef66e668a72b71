/*
 * Evaluates stored check formulas against report table data, either loaded from the database for a
 * region or taken from a supplied DataSet. It returns a flat ArrayList of clsJiaoYanResult items,
 * one per failed formula and POID. Both entry points load the formulas for the first table name
 * and year, and append the year to each name in the caller's array. ValidateJiBiaoDataByJiaoYanQi
 * walks the first table grouped by POID. GetRowArray gathers that POID's rows from every table,
 * and ValidateDataByYunSuanQi evaluates the formulas, parsing them once into a shared JiaoYanQi.
 * The failures are then flattened and annotated with each formula's real values.
 */
using System;
using System.Data;
using System.Collections;
using DataAcc;
using GongShiYunSuan;
using CommonLib;

namespace BLL
{
	/// <summary>
	/// JiaoYanHandle 的摘要说明。
	/// </summary>
	public class JiaoYanHandle
	{
		public JiaoYanHandle()
		{
		}

        /// <summary>
        /// These tables are matched before the year suffix is added. In the database path only
        /// their PFL &gt; '1' rows are queried, ordered by POID then PFL.
        /// </summary>
        public static string[] PFLTables = new string[]{"T_JB1_2",			//小计
															"T_JB1_3",			//小计
															"T_JB1_4",			//小计
															"T_JB2_3",			//小计
															"T_JB2_4",			//小计
															"T_JB3_3",			//小计
															"T_JB3_4"
														};

        /// <summary>
        /// 用数据库中数据进行校验
        /// </summary>
        /// <param name="tablenames"></param>
        /// <param name="year"></param>
        /// <param name="gongshiarray"></param>
		/// <returns>返回校验的错误结果集ArrayList</returns>
        public static ArrayList ValidateJiBiaoDataFromDataBase(string[] tablenames, int year, clsJiaoYanGongShi[] gongshiarray, string dqdm)
        {
            //从数据库中获取校验公式
            gongshiarray = clsJiaoYanGongShi.GetJiaoYanGongShiLikeTableName(tablenames[0], year.ToString());

            // Formulas are looked up by the first table name only, so the first entry decides the
            // formula set. When none are found, an empty list is returned and no query runs.
            if (gongshiarray == null)
            {
                return new ArrayList();
            }

            //表名及SQL
            OleDataAcc acc = new OleDataAcc(ConstString.p_sConn);

            // Single quotes are doubled so the region code can sit inside a SQL string literal. A
            // null code concatenates as empty and gives like '%'.
            string safeDqdm = dqdm == null ? null : dqdm.Replace("'", "''");

            //0105 明细为小计的序列
            string[] sqlstr = new string[tablenames.Length];

            //获得查询语句
            for (int i = 0; i < sqlstr.Length; i++)
            {
                bool hasexisted = false;
                //若是小计的表，只需拿PFL > '1'的记录来参与公式运算
                foreach (string tablename in PFLTables)
                {
                    if (tablename.Equals(tablenames[i]))
                    {
                        // The year suffix is written back into the caller's array, so the DataSet
                        // table names and every later step use the suffixed form.
                        tablenames[i] += "_" + year;

                        //联结地区代码时用
                        if (dqdm != "00")
                        {
                            sqlstr[i] = "select * from " + tablenames[i] + " WHERE PSJLX <> '10' and PDQDM like '" + safeDqdm + "%' ORDER BY POID,PFL";                                                                                                                                                      
                        }
                        else
                        {
                            sqlstr[i] = "select * from " + tablenames[i] + " WHERE PSJLX <> '10' ORDER BY POID,PFL";
                        }

                        // The PFL filter is inserted before the ORDER BY of whichever query was
                        // built. For example, T_JB1_2 with year 2010 and code 11 gives "... WHERE
                        // PSJLX <> '10' and PDQDM like '11%' and PFL > '1' ORDER BY POID,PFL".
                        sqlstr[i] = sqlstr[i].Replace(" ORDER BY POID,PFL", " and PFL > '1' ORDER BY POID,PFL");

                        hasexisted = true;
                        break;
                    }
                }

                //若非小计的表，需拿所有记录来参与公式运算
                if (hasexisted == false)
                {
                    // Tables outside PFLTables keep all rows except PSJLX '10', ordered by POID
                    // alone.
                    tablenames[i] += "_" + year;

                    // A code of "00" means no region filter. Any other code restricts rows to
                    // PDQDM values starting with it.
                    if (dqdm != "00")
                    {
                        sqlstr[i] = "select * from " + tablenames[i] + " WHERE PSJLX <> '10' and PDQDM like '" + safeDqdm + "%'  ORDER BY POID";
                    }
                    else
                    {
                        sqlstr[i] = "select * from " + tablenames[i] + " WHERE PSJLX <> '10'  ORDER BY POID";
                    }
                }
            }

            //filldataset
            DataSet ds = acc.GetDataSet(sqlstr, tablenames);

			ArrayList tmpResult = new ArrayList();	//校验结果

			//根据校验期数来进行校验公式的运算
            object validataresult = ValidateJiBiaoDataByJiaoYanQi(ds, tablenames, gongshiarray, year);
     
			// ValidateJiBiaoDataByJiaoYanQi returns one list per POID, and this call flattens them
			// into tmpResult.
			GetArrayListFromObject (validataresult, tmpResult);
 
			//加入等号的显示信息
			tmpResult = GetJiaoYanResultAddDengHaoInfo(tmpResult, ds, tablenames, year);

			return tmpResult;
        }


        /// <summary>
        /// 用数据集ds中的数据进行校验
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="tablenames"></param>
        /// <returns></returns>
        public static ArrayList ValidateJiBiaoDataFromDataSet(DataSet ds, string[] tablenames, int year, clsJiaoYanGongShi[] gongshiarray)
        {
            //从数据库中获取校验公式
            gongshiarray = clsJiaoYanGongShi.GetJiaoYanGongShiLikeTableName(tablenames[0], year.ToString());

            if (gongshiarray == null)
            {
                return new ArrayList();
            }

            // Unlike the database path, every name gets the year suffix here. The supplied DataSet
            // must therefore already hold tables named like T_JB1_1_2010, or GetRowArray fails.
            for (int i = 0; i < tablenames.Length; i++)
            {
                tablenames[i] += "_" + year;
            }

            ArrayList tmpResult = new ArrayList();	//校验结果

            //根据校验期数来进行校验公式的运算
			object validataresult = ValidateJiBiaoDataByJiaoYanQi(ds, tablenames, gongshiarray, year);

			GetArrayListFromObject (validataresult, tmpResult);
			
			//加入等号的显示信息
			tmpResult = GetJiaoYanResultAddDengHaoInfo(tmpResult, ds, tablenames, year);

			return tmpResult;
        }


		/// <summary>
		/// 返回数据给前台过录功能
		/// </summary>
		/// <param name="resultlist"></param>
		/// <param name="ds"></param>
		/// <param name="tablenames"></param>
		/// <returns></returns>
		private static ArrayList GetJiaoYanResultAddDengHaoInfo(ArrayList resultlist, DataSet ds, string[] tablenames, int year)
		{
			// Each item is changed in place and the same list is returned. For each failure, a
			// fresh ExpressionSwitchJF reads that POID's rows through a YunSuanDataRead, with the
			// formula's UnitArray as parameters. The formula's Name, rewritten with the real
			// values, is stored in JiaoYanGuoCheng.
			if (resultlist != null && resultlist.Count > 0)
			{
				foreach (object obj in resultlist)
				{
					clsJiaoYanResult result = (clsJiaoYanResult)obj;

					IExpressionSwitch _expression = new ExpressionSwitchJF();
					_expression.DataReader = new YunSuanDataRead();
					_expression.DataReader.ParamsList = result.JiaoYanGongShi.UnitArray;
					_expression.DataReader.RowCollection = GetRowArray(ds, tablenames, result.Poid, year);

					string _switchedExpression = _expression.GetSwitchedExpressionWithRealValue(result.JiaoYanGongShi.Name);

					result.JiaoYanGuoCheng = _switchedExpression;
				}
			}
			return resultlist;
		}


		/// <summary>
		/// Returns an ArrayList with one DataRow[] per table, in the same order as tablenames,
		/// holding that POID's rows except PSJLX '10'. A table missing from the DataSet leaves
		/// _table null, and Select then throws.
		/// </summary>
		private static ArrayList GetRowArray(DataSet ds, string[] tablenames, string poid, int year)
		{
			try
			{
				// Quotes in the POID are doubled so it fits inside the Select filter's string
				// literal.
				string safePoid = poid == null ? null : poid.Replace("'", "''");
				ArrayList _array = new ArrayList();
				for(int i=0;i<tablenames.Length;i++)
				{
					DataTable _table =  ds.Tables[tablenames[i]];
					DataRow[] _rows= _table.Select("POID = '"+safePoid+"' and PSJLX <> '10'");
					_array.Add(_rows);
				}		
				return _array;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Checks five table groups in a fixed order, each only if its first table with the year
		/// suffix is in ds. The first group with a failed Must formula ends the search, and its
		/// whole list is returned, non-Must failures included. Groups with only non-Must failures
		/// are passed over. If no group stops the search, an empty list is returned.
		/// </summary>
		public static ArrayList ValidateReturnErrorList(DataSet ds,int year)
		{
			try
			{
				string[] ShouRuJBTable = null;		//0101,102按预算科目分类的预算收
				string[] ShiChuJBTable = null;   //明细为小计的支出
				string[] SRFLJBTable = null;		//收入分类
				string[] SRLBJBTable = null;		//收入类别
				string[] ZhiChuJBTable = null;   //0201，0202 支出按为功能分类或按经济分类的支出（含转出）部分

				//为移动做的基表接口调整
				switch(year) 
				{
					// For 2007 and 2008 the first three groups have three tables each; every other
					// year adds the _4 table.
					case 2007:
					case 2008:
						ShouRuJBTable = new string[]{"T_JB1_1","T_JB1_2","T_JB1_3"};	//0101 按预算科目分类的预算收
						ShiChuJBTable = new string[]{"T_JB2_1","T_JB2_2","T_JB2_3"};	//明细为小计的支出
						SRFLJBTable = new string[]{"T_JB3_1","T_JB3_2","T_JB3_3"};	//收入分类						
						SRLBJBTable = new string[]{"T_JB4"};							//收入类别
						ZhiChuJBTable = new string[]{"T_JB5"};	//0101 支出按为功能分类或按经济分类的支出（含转出）部分
						break;
					default:
						ShouRuJBTable = new string[]{"T_JB1_1","T_JB1_2","T_JB1_3","T_JB1_4"};	//0101 按预算科目分类的预算收
						ShiChuJBTable = new string[]{"T_JB2_1","T_JB2_2","T_JB2_3","T_JB2_4"};	//明细为小计的支出
						SRFLJBTable = new string[]{"T_JB3_1","T_JB3_2","T_JB3_3","T_JB3_4"};	//收入分类						
						SRLBJBTable = new string[]{"T_JB4"};							//收入类别
						ZhiChuJBTable = new string[]{"T_JB5"};	//0101 支出按为功能分类或按经济分类的支出（含转出）部分
						break;
				}

				ArrayList list = null;
	
				//1.获取收入科目表“按预算科目分类的预算收入”不平衡的校验错误
				if(ds.Tables.Contains(ShouRuJBTable[0] + "_"+year))
				{
					// Fresh arrays are passed here, since the call appends the year to each name
					// in place.
					list = ValidateJiBiaoDataFromDataSet(ds, ShouRuJBTable, year, null);

					if (list.Count > 0)
					{
						// Every result comes from CreateAndReturnJiaoYanResult with ResultValue
						// false, so this test in effect looks for a failed formula of type Must.
						foreach (clsJiaoYanResult result in list)
						{
							//几乎必须
							if (result.ResultValue!=null && ((bool)result.ResultValue)==false && (result.JiaoYanGongShi.JiaoYanType == JiaoYanGongShiType.Must))
							{
								return list;
							}
						}
					}
				}

				//2.获取明细为小计的支出表不平衡的校验错误
				if(ds.Tables.Contains(ShiChuJBTable[0] + "_"+year))
				{
					list = ValidateJiBiaoDataFromDataSet(ds, ShiChuJBTable, year, null);

					if (list.Count > 0)
					{
						foreach (clsJiaoYanResult result in list)
						{
							if (result.ResultValue!=null && ((bool)result.ResultValue)==false && (result.JiaoYanGongShi.JiaoYanType == JiaoYanGongShiType.Must))
							{
								return list;
							}
						}
					}
				}

				//3 获取收入分类表不平衡的校验错误
				if(ds.Tables.Contains(SRFLJBTable[0] + "_"+year))
				{
					list = ValidateJiBiaoDataFromDataSet(ds, SRFLJBTable, year, null);

					if (list.Count > 0)
					{
						foreach (clsJiaoYanResult result in list)
						{
							if (result.ResultValue!=null && ((bool)result.ResultValue)==false && (result.JiaoYanGongShi.JiaoYanType == JiaoYanGongShiType.Must))
							{
								return list;
							}
						}
					}
				}

				//4 获取收入类别科目表不平衡的校验错误
				if(ds.Tables.Contains(SRLBJBTable[0]+ "_"+year)) 
				{
					list = ValidateJiBiaoDataFromDataSet(ds, SRLBJBTable, year, null);

					if (list.Count > 0)
					{
						foreach (clsJiaoYanResult result in list)
						{
							if (result.ResultValue!=null && ((bool)result.ResultValue) == false && (result.JiaoYanGongShi.JiaoYanType == JiaoYanGongShiType.Must))
							{
								return list;
							}
						}
					}
				}

				//5 获取支出科目表不平衡的校验错误
				if(ds.Tables.Contains(ZhiChuJBTable[0]+"_"+year)) 
				{
					list = ValidateJiBiaoDataFromDataSet(ds, ZhiChuJBTable, year, null);

					if (list.Count > 0)
					{
						foreach (clsJiaoYanResult result in list)
						{
							if (result.ResultValue!=null && ((bool)result.ResultValue)==false && (result.JiaoYanGongShi.JiaoYanType == JiaoYanGongShiType.Must))
							{
								return list;
							}
						}
					}
				}

				// Reached when no group had a failed Must formula, even if other formulas failed.
				return new ArrayList();
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}


		/// <summary>
		/// 根据校验运算期进行数据的校验运算（主要分为每期全校验与只有一个校验公式需校验两种情况）
		/// </summary>
		/// <param name="rows"></param>
		/// <param name="gongshiArray"></param>
		/// <param name="poid"></param>
		/// <param name="jiaoyanqi"></param>
		/// <returns></returns>
		private static ArrayList ValidateDataByYunSuanQi(ArrayList rows, clsJiaoYanGongShi[] gongshiArray,string poid,JiaoYanQi jiaoyanqi,IYunSuanDataRead yunsuanreader)
		{
			// Returns a clsJiaoYanResult for each formula that yields False for this POID. A
			// formula is either a single test, or a condition plus a check: when the condition is
			// True the check decides, otherwise the formula passes. On the first POID jiaoyanqi is
			// not yet full, so each formula is parsed and its expressions are stored at its index.
			// Later POIDs reuse the stored expressions without parsing. The shared reader gets
			// this POID's rows once, and each formula's UnitArray before that formula is
			// evaluated.
			try
			{
				ArrayList unbalancelist = new ArrayList();
				yunsuanreader.RowCollection = rows;

				//1:当运算期公式数组不为空时，则说明为每期全校验，否则为按相应的收入支出要求只需校验一个公式
				if (jiaoyanqi.IsFull())
				{
					object result = null;
					for(int i=0; i < gongshiArray.Length ; i++)
					{
						yunsuanreader.ParamsList = gongshiArray[i].UnitArray;

						// A null second expression marks a single-test formula.
						if (jiaoyanqi.ExpressArray[i,1] == null)
						{
							result =  jiaoyanqi.ExpressArray[i,0].Evaluate(yunsuanreader);
						}
						else
						{
							result =  jiaoyanqi.ExpressArray[i,0].Evaluate(yunsuanreader);
							if(result.ToString().Equals("True"))
							{
								result = jiaoyanqi.ExpressArray[i,1].Evaluate(yunsuanreader);
							}
							else
							{
								// A false condition means the check does not apply, so the formula
								// counts as passed.
								result = true;
							}
						}

						// Results are compared by their text, so only a value that prints as False
						// counts as a failure.
						if (result.ToString().Equals("False"))
						{
							clsJiaoYanResult jiaoyanresult = CreateAndReturnJiaoYanResult(gongshiArray[i],poid);
							unbalancelist.Add(jiaoyanresult);
						}
					}
				}
				else
				{
					Parser _p = new Parser();

					for (int i=0;i<gongshiArray.Length;i++)
					{
						yunsuanreader.ParamsList = gongshiArray[i].UnitArray;

						object _result = null;
						
						clsJiaoYanGongShi _jiaoyangongshi = gongshiArray[i];

						// Length counts all elements of the two-dimensional array. With two or
						// fewer, only [0,0] is parsed and used as the whole test. Otherwise [0,0]
						// is the condition and [1,0] the check.
						if(_jiaoyangongshi.GongShiFormatString.Length <= 2)
						{
							GongShiYunSuan.ObjectExpression _if = _p.Parse(_jiaoyangongshi.GongShiFormatString[0, 0]);
							// Stores the parsed test at index i. Once the last index is filled,
							// IsFull returns true and later POIDs take the cached branch.
							jiaoyanqi.FillOjectExpression(_if, null, i);
							_result = _if.Evaluate(yunsuanreader);
						}
						else
						{
							GongShiYunSuan.ObjectExpression _if = _p.Parse(_jiaoyangongshi.GongShiFormatString[0, 0]);
							GongShiYunSuan.ObjectExpression _then = _p.Parse(_jiaoyangongshi.GongShiFormatString[1, 0]);
							jiaoyanqi.FillOjectExpression(_if, _then, i);
							_result = _if.Evaluate(yunsuanreader);
							if(_result.ToString().Equals("True"))
							{
								_result = _then.Evaluate(yunsuanreader);
							}
							else
							{
								_result = true;
							}
						}

						if (_result.ToString().Equals("False"))
						{
							clsJiaoYanResult jiaoyanresult = CreateAndReturnJiaoYanResult(gongshiArray[i],poid);
							unbalancelist.Add(jiaoyanresult);
						}
					}
				}

				return unbalancelist;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		/// <summary>
		/// 根据校验期进行数据的校验跌装运算
		/// </summary>
		/// <param name="ds">数据集</param>
		/// <param name="tablenames">表名数组</param>
		/// <param name="gongshiarray">校验公式数组</param>
		/// <param name="year">年份</param>
		/// <returns></returns>
		private static ArrayList ValidateJiBiaoDataByJiaoYanQi(DataSet ds, string[] tablenames, clsJiaoYanGongShi[] gongshiarray, int year)
		{
			// Validates once per POID, treating a POID as new when it differs from the previous
			// row's POID. This relies on the first table being ordered by POID, as the database
			// queries are; a POID that reappears later is validated again. One JiaoYanQi, sized to
			// the formula count, and one reader serve all POIDs. A null or empty DataSet gives an
			// empty list.
			try
			{
				ArrayList resultlist = new ArrayList();

				if(ds!=null && ds.Tables.Count>0)
				{
					ArrayList poidlist = new ArrayList();	//当前POID

					JiaoYanQi jiaoyanqi = new JiaoYanQi(gongshiarray.Length);

					IYunSuanDataRead yunsuanreader = new YunSuanDataRead();

					for (int j=0;j<ds.Tables[tablenames[0]].Rows.Count;j++)
					{
						DataRow _row = ds.Tables[tablenames[0]].Rows[j];
						//拿POID
						string tmpPoid = _row["POID"].ToString();

						//根据POID判断数据要换了。
						if (poidlist.Count == 0 || !tmpPoid.Equals(poidlist[poidlist.Count - 1].ToString()))
						{
							poidlist.Add(_row["POID"].ToString());

							ArrayList rows = GetRowArray(ds, tablenames, tmpPoid, year);
							
							if (rows!=null)
							{
								resultlist.Add(ValidateDataByYunSuanQi(rows, gongshiarray, tmpPoid, jiaoyanqi, yunsuanreader));
							}
						}
					}
				}

				return resultlist;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}


		/// <summary>
		/// 根据公式、Poid创建and返回校验结果
		/// </summary>
		/// <param name="gongshi"></param>
		/// <param name="poid"></param>
		/// <returns></returns>
		private static clsJiaoYanResult CreateAndReturnJiaoYanResult(clsJiaoYanGongShi gongshi, string poid)
		{
			// Every result built here marks a failure: ResultValue is false, and it carries the
			// formula and the POID.
			clsJiaoYanResult result = new clsJiaoYanResult();
			result.ResultValue = false;
			result.JiaoYanGongShi = gongshi;
			result.Poid = poid;

			return result;
		}


		/// <summary>
		/// 从一个对象中获取ArrayList
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="newlist"></param>
		private static void GetArrayListFromObject(object obj, ArrayList newlist)
		{
			// Recursively flattens nested ArrayLists into newlist, keeping leaf order. Only
			// objects whose exact type is ArrayList are opened, and nulls and items whose ToString
			// is empty are dropped. For example, [[r1], [], [r2, r3]] becomes [r1, r2, r3].
			if (obj != null)
			{
				if(obj.GetType().Equals(typeof(ArrayList)))
				{
					ArrayList arrlist = (ArrayList)obj;
					if(arrlist.Count > 0)
					{
						foreach(object o in arrlist)
						{
							GetArrayListFromObject(o, newlist);
						}
					}
				}
				else
				{
					if(obj.ToString() != string.Empty)
					{
						newlist.Add(obj);
					}
				}
			}
		}
	}
}
