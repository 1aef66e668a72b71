/*
 * Maps validation formulas between the year-suffixed database tables T_JB_JY_{year} and, when it
 * exists, T_JB_JY_YSGS_{year}, which holds six per-formula bound values keyed by the same ID.
 * Static finders fill a DataSet with one or two tables and turn each main row into an object
 * through BindGongShiRow, attaching the matching YSGS row when one is found. Create, Update and
 * Delete write an instance back and use its Year to pick the tables, so objects built without a
 * year point at the unsuffixed table names. The list finders also call SetFieldUnitArray, which
 * splits the formula text into distinct tokens, rewrites it with numbered placeholders and builds
 * the FieldUnit array whose order matches those placeholders.
 */
using System ;
using System.Data;
using DataAcc;
namespace BLL
{
	/// <summary>
	/// 校验公式实体类
	/// </summary>
	public class clsJiaoYanGongShi
	{
		#region 数据库表名与xml的名称
		/// <summary>
		/// Used as the DataSet table name by the finders that read the unsuffixed T_JB_JY table.
		/// </summary>
		public const string JY =  "T_JB_JY";
		public const string JYYSCS =  "T_JB_JY_YSGS";
		
		#endregion
        #region 类型属性字段
        int id;//自增字段
        string name;//校验公式
        string message;//错误信息
        string tablename; //校验公式所属表的英文名称
        /// <summary>
        /// Stored in the database as its integer value in the GongshiType column and cast back from
        /// that integer when read.
        /// </summary>
        JiaoYanGongShiType jiaoyantype; //校验公式类型是目录内校验还是表间校验？
        /// <summary>
        /// Appended to the table names in every year-aware operation; a null year gives the bare
        /// prefix, such as "T_JB_JY_".
        /// </summary>
        string year;//年份
        string yuanGongShi = "";//============校验公式空间中的原公式
        string _shujuleixing=string.Empty;
        /// <summary>
        /// The six bound values start as DBNull, so Create and Update write database nulls for any
        /// that were never set.
        /// </summary>
        object  _dJYBZDZ=System.DBNull.Value;
        object  _dJYBZXZ=System.DBNull.Value;
        object  _dDQZDZ=System.DBNull.Value;
        object  _dDQZXZ=System.DBNull.Value;
        object  _sGSHYGS=System.DBNull.Value;
        object  _sGSHXSGS=System.DBNull.Value;
        /// <summary>
        /// Kept as a string and written as is; the finders turn a DBNull SortID into the empty
        /// string.
        /// </summary>
        string sortid=string.Empty;
        /// <summary>
        /// 20070828    用于保存表达式的信息，输出窗口用它来显示表达式。比如3/2(100.1%)；则有(100.1)%
        /// </summary>
        private FieldUnit[] unitArray;
        /// <summary>
        /// Null until SetFieldUnitArray runs; each row holds one formatted sub-formula and a token
        /// count.
        /// </summary>
        private string[,] gongshiFormatString;
        /// <summary>
        /// 保存效验公式格式化的信息，如：@@@-@@@@ 
        /// </summary>
        public string formatGongShi = string.Empty;
        /// <summary>
        /// 保存效验公式格式后的信息，{0}-{1}
        /// </summary>
        private string formatMessage = string.Empty;
         
        #endregion
        /// <summary>
        /// Leaves every field at its default, so Year stays null and the persistence methods would
        /// target unsuffixed table names.
        /// </summary>
        public clsJiaoYanGongShi()
        {}
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">每条公式用ID 作为唯一标识</param>
        /// <param name="name">该字段保存公式名称含有@@@字符串 like: T1+T2+T3=T4+Txx+Tyy+Tgg</param>
        /// <param name="message">错误提示原型  {0}-{1}</param>
        /// <param name="tablename">公式所属的报表代码名称 如J0101</param>
        /// <param name="jiaoyantype">公式类型，区分同表校验和目录校验公式</param>
        /// <param name="yuangongshi">原公式</param>
        /// <param name="formatgongshi">公式格式化信息</param>
        /// <param name="formatmessage">错误信息格式化信息，与格式化公式一一对应</param>
        public clsJiaoYanGongShi( int id,string name,string message,string tablename,JiaoYanGongShiType jiaoyantype,string yuangongshi,string formatgongshi, string formatmessage)
        {
			init(id ,name,message,tablename,jiaoyantype,yuangongshi,formatgongshi,formatmessage);
        }
        //构造函数过载
		public clsJiaoYanGongShi( int id,string name,string message,string tablename,JiaoYanGongShiType jiaoyantype,string yuangongshi,string formatgongshi, string formatmessage,string year)
        {
			init(id ,name,message,tablename,jiaoyantype,yuangongshi,formatgongshi,formatmessage,year);
        }
        //构造函数过载
		public clsJiaoYanGongShi( int id,string name,string message,string tablename,JiaoYanGongShiType jiaoyantype,string yuangongshi,string formatgongshi, string formatmessage,string year,
            object dJYBZDZ, object dJYBZXZ, object dDQZDZ, object dDQZXZ, object sGSHYGS, object sGSHXSGS)
        {
            init(id, name, message, tablename, jiaoyantype, yuangongshi, formatgongshi, formatmessage, year, dJYBZDZ, dJYBZXZ, dDQZDZ, dDQZXZ, sGSHYGS, sGSHXSGS);
        }
          #region 初始化
        /// <summary>
        /// The three init overloads chain: each calls the next smaller one and then sets its extra
        /// fields, so every constructor assigns the eight core fields the same way.
        /// </summary>
        private void init(int id,string name,string message,string tablename,JiaoYanGongShiType jiaoyantype,string yuangongshi,string formatgongshi,string formatmessage)
        {
			this.id = id;			
			this.name = name;
			this.message= message;
			this.tablename = tablename;
			this.jiaoyantype = jiaoyantype;			
			this.yuanGongShi = yuangongshi;	
			this.formatGongShi = formatgongshi;			
			this.formatMessage = formatmessage;

        }
		private void init(int id,string name,string message,string tablename,JiaoYanGongShiType jiaoyantype,string yuangongshi, string formatgongshi, string formatmessage,string year)
        {
            init(id, name, message, tablename, jiaoyantype, yuangongshi, formatgongshi, formatmessage);
            this.year = year;
        }
        /// <summary>
        /// The bound values are stored exactly as given, DBNull included, and are written to the
        /// YSGS table unchanged.
        /// </summary>
        private void init(int id, string name, string message, string tablename, JiaoYanGongShiType jiaoyantype, string yuangongshi, string formatgongshi, string formatmessage, string year,
            object dJYBZDZ, object dJYBZXZ, object dDQZDZ, object dDQZXZ, object sGSHYGS, object sGSHXSGS)
        {
            init(id, name, message, tablename, jiaoyantype, yuangongshi, formatgongshi, formatmessage, year);
            _dJYBZDZ = dJYBZDZ;
            _dJYBZXZ = dJYBZXZ;
            _dDQZDZ = dDQZDZ;
            _dDQZXZ = dDQZXZ;
            _sGSHYGS = sGSHYGS;
            _sGSHXSGS = sGSHXSGS;
        }
        #endregion
        #region 数值检验部分属性
        /// <summary>
        /// These six values are copied straight to and from the like-named columns of the YSGS
        /// table; no conversion or range check happens here.
        /// </summary>
        public object pJYBZDZ
        {
            get { return _dJYBZDZ; }
            set { _dJYBZDZ = value; }
        }
        public object pJYBZXZ
        {
            get { return _dJYBZXZ; }
            set { _dJYBZXZ = value; }
        }
        public object pDQZDZ
        {
            get { return _dDQZDZ; }
            set { _dDQZDZ = value; }
        }
        public object pDQZXZ
        {
            get { return _dDQZXZ; }
            set { _dDQZXZ = value; }
        }
        public object pGSHYGS
        {
            get { return _sGSHYGS; }
            set { _sGSHYGS = value; }
        }

        public object pGSHXSGS
        {
            get { return _sGSHXSGS; }
            set { _sGSHXSGS = value; }
        }
        #endregion
        #region 属性
        /// <summary>
        /// 年份
        /// </summary>
		public string Year
		{
			// Changing Year redirects later Create, Update and Delete calls to other tables.
			get{return year;}
			set{year = value;}
		}
		/// <summary>
		/// gongshi ID
		/// </summary>
		public int ID
		{
			// Read-only, so the ID can only come from a constructor; Update and Delete use it in
			// their WHERE clauses, while Create ignores it and computes a new one.
			get{return id;}
		}
        /// <summary>
        /// 排序号
        /// </summary>
        public string SortID
        {
            get { return sortid; }
            set { sortid = value; }
        }
        /// <summary>
        /// 数据类型
        /// </summary>
        public string ShuJuLeiXing
        {
            // A value of "3" decides which of the two year-table queries below include the row;
            // Create and Update write 0 when this is empty.
            get { return _shujuleixing; }
            set { _shujuleixing = value; }
        }
		/// <summary>
		/// 公式名称 保护 公式得数学形式 与具体 用标示符所替代的 形式
        /// 保存的是 T1+T2=T3 之类的 时间 2007/06/18
		/// </summary>
		public string Name
		{
			get{return name;}
			set{name = value;}
		}
		/// <summary>
		/// 错误提示信息，共version 提示{0}{2}{3}，一一对应
		/// </summary>
		public string Message
		{
			get{return message;}
			set{message = value;}
		}
		/// <summary>
		///VALUE 判断是同表校验 还是 目录校验
		/// </summary>
		public JiaoYanGongShiType JiaoYanType
		{
			get{return jiaoyantype;}
			set{jiaoyantype = value;}
		}
		/// <summary>
		/// 数据表名称
		/// </summary>
		public string TableName
		{
			get{return tablename;}
			set{tablename=value;}
		}
        /// <summary>
        /// 原公式
        /// </summary>
        public string YuanGongShi
        {
            get { return yuanGongShi; }
            set { yuanGongShi = value; }
        }
        /// <summary>
        /// 保存对公式进行拆分后 公式对象的对应 信息:公式元素名称，公式元素的系统ID,至于他们对应 关系的暂时 有调用若的窗体程序来处理！！！
        /// </summary>
        public FieldUnit[] UnitArray
        {
            // Set by SetFieldUnitArray in the order of first appearance, so element i belongs to
            // placeholder VARi in GongShiFormatString.
            get { return unitArray; }
            set { unitArray = value; }
        }
        /// <summary>
        /// 保存公式格式化信息；例如：计算:@@@;保存后是{0}；第一维存格式化后的信息；第二维存原公式的公式因子个数
        /// </summary>
        public string[,] GongShiFormatString
        {
            // Column 0 holds a formatted sub-formula and column 1 the token count as a string.
            get { return gongshiFormatString; }
            set { gongshiFormatString = value; }
        }
        /// <summary>
        /// 公式的格式
        /// </summary>
        public string FormatGongShi
        {
            get
            {
                return formatGongShi;
            }
            set
            {
                formatGongShi = value;
            }
        }
        /// <summary>
        /// 公式格式化
        /// </summary>
        public string FormatMessage
        {
            get
            {
                return formatMessage;
            }
            set
            {
                formatMessage = value;
            }
        }
		#endregion
	  #region 数据操作
		#region 添加操作
		public void Create()
		{
			
				// The "where 1<>1" selects below return no rows, only the column layout, giving
				// empty tables that the new rows are added to.
				OleDataAcc op = new OleDataAcc(ConstString.p_sConn);
				
				//判断YSGS表是否存在，如果存在的话使用两个表集合新建DataSet
				string[] strTableArr = null;
				string[] strSelectArr = null;
				// With the YSGS table present, table 0 is the main table and table 1 the YSGS
				// table; later code relies on that order.
				if(op.TableExist("T_JB_JY_YSGS_"+year))
				{
					string[] strtablenameArr = {"T_JB_JY_"+year,"T_JB_JY_YSGS_"+year};
					string[] strselectArr = {"select * from "+strtablenameArr[0]+" where 1<>1",
												"select * from "+strtablenameArr[1]+" where 1<>1"
										   };
					strTableArr = strtablenameArr;
					strSelectArr = strselectArr;
				}
				else
				{
					string[] strtablenameArr = {"T_JB_JY_"+year};
					string[] strselectArr = {"select * from "+strtablenameArr[0]+" where 1<>1"};
					strTableArr = strtablenameArr;
					strSelectArr = strselectArr;
				}
				DataSet ds = op.GetDataSet(strSelectArr,strTableArr);
				DataRow row = ds.Tables[0].NewRow();
				string strSql = "select max(ID) from "+strTableArr[0];
				// The next ID is the current maximum plus one, e.g. a maximum of 41 gives 42; the
				// read and the insert are separate steps.
				object objID = op.GetOnlyOneValue(strSql);
				// An empty table makes MAX return DBNull, whose ToString is empty, so the first
				// row gets ID 1.
				if(objID.ToString()==string.Empty)
				{
					row["ID"] = 1;
				}
				else
				{
					row["ID"] = int.Parse(objID.ToString())+1;
				}
				row["GongShi"] = Name;
				row["ErrorMessage"] = Message;
				row["TableName"] = TableName;
				row["GongshiType"] = (int)JiaoYanType;
				row["YuanGongShi"] = YuanGongShi;
				// An empty data type is stored as 0 rather than as an empty string.
				if(ShuJuLeiXing!=string.Empty)
				row["SHUJULEIXING"] = ShuJuLeiXing;
				else
				 row["SHUJULEIXING"] = 0;
				row["SortID"] = SortID;
				row["GONGSHIFORMAT"] = FormatGongShi;
				row["GONGSHIMESSAGEFORMAT"] = FormatMessage;
                ds.Tables[0].Rows.Add(row);
                // The YSGS row is created only when that table exists and reuses the main row's
                // ID, keeping the two rows one to one.
                if (ds.Tables.Count > 1)
                {
                    DataRow rowYs = ds.Tables[1].NewRow();
                    rowYs["ID"] = row["ID"];
					rowYs["JYBZDZ"] = this.pJYBZDZ;
					rowYs["JYBZXZ"] = this.pJYBZXZ;
					rowYs["DQZDZ"] = this.pDQZDZ;
					rowYs["DQZXZ"] = this.pDQZXZ;
					rowYs["GSHXSGS"] = this.pGSHXSGS;
					rowYs["GSHYGS"] = this.pGSHYGS;
                    ds.Tables[1].Rows.Add(rowYs);
                }
                // Both new rows go out in one call that receives the same select and table arrays
                // used to fill the DataSet.
                op.UpDateDataSet(ds,strSelectArr,strTableArr);
				
		}
		#endregion
		#region 更新操作
		/// <summary>
		/// Rewrites the stored row whose ID matches this object, in the tables named by its Year;
		/// if no such row exists nothing is written.
		/// </summary>
		public void Update()
		{
			
				OleDataAcc op = new OleDataAcc(ConstString.p_sConn);
				
				//判断YSGS表是否存在，如果存在的话使用两个表集合新建DataSet
				string[] strTableArr = null;
				string[] strSelectArr = null;
				if(op.TableExist("T_JB_JY_YSGS_"+year))
				{
					string[] strtablenameArr = {"T_JB_JY_"+year,"T_JB_JY_YSGS_"+year};
					// Both selects filter on the same ID, so each table holds at most the row for
					// this formula.
					string[] strselectArr = {"select * from "+strtablenameArr[0]+" where ID="+this.ID.ToString(),
												"select * from "+strtablenameArr[1]+" where ID="+this.ID.ToString()
										   };
					strTableArr = strtablenameArr;
					strSelectArr = strselectArr;
				}
				else
				{
					string[] strtablenameArr = {"T_JB_JY_"+year};
					string[] strselectArr = {"select * from "+strtablenameArr[0]+" where ID="+this.ID.ToString()};
					strTableArr = strtablenameArr;
					strSelectArr = strselectArr;
				}
				DataSet ds = op.GetDataSet(strSelectArr,strTableArr);
				// Every column is overwritten from the object, so fields left at their defaults
				// replace what was stored.
				if(ds!=null&&ds.Tables[0].Rows.Count>0)
				{
					ds.Tables[0].Rows[0]["GongShi"] = Name;
					ds.Tables[0].Rows[0]["ErrorMessage"] = Message;
					ds.Tables[0].Rows[0]["TableName"] = TableName;
					ds.Tables[0].Rows[0]["GongshiType"] = (int)JiaoYanType;
					ds.Tables[0].Rows[0]["YuanGongShi"] = YuanGongShi;
					if(ShuJuLeiXing!=string.Empty)
					ds.Tables[0].Rows[0]["SHUJULEIXING"] = ShuJuLeiXing;
					else
					 ds.Tables[0].Rows[0]["SHUJULEIXING"] = 0;
					ds.Tables[0].Rows[0]["SortID"] = SortID;
					ds.Tables[0].Rows[0]["GONGSHIFORMAT"] = FormatGongShi;
					ds.Tables[0].Rows[0]["GONGSHIMESSAGEFORMAT"] = FormatMessage;
                          
					if(ds.Tables.Count>1)
					{
						// A formula saved before the YSGS row existed gets one here, so after
						// Update both tables hold a row for this ID.
						if(ds.Tables[1].Rows.Count==0)
						{
							DataRow rowYs = ds.Tables[1].NewRow();
							rowYs["ID"] = ds.Tables[0].Rows[0]["ID"];
							ds.Tables[1].Rows.Add(rowYs);
						}
						// All six bound values are written, so DBNull values on the object clear
						// the stored ones.
						ds.Tables[1].Rows[0]["DQZDZ"] = this.pDQZDZ;
						ds.Tables[1].Rows[0]["DQZXZ"] = this.pDQZXZ;
						ds.Tables[1].Rows[0]["JYBZDZ"] = this.pJYBZDZ;
						ds.Tables[1].Rows[0]["JYBZXZ"] = this.pJYBZXZ;
						ds.Tables[1].Rows[0]["GSHXSGS"] = this.pGSHXSGS;
						ds.Tables[1].Rows[0]["GSHYGS"] = this.pGSHYGS;
					}
					op.UpDateDataSet(ds,strSelectArr,strTableArr);
				}
		}
		#endregion
		#region 删除操作
		/// <summary>
		/// Removes this formula's rows by ID from the year tables named by Year.
		/// </summary>
		public void Delete()
		{
			
				OleDataAcc op = new OleDataAcc(ConstString.p_sConn);
				
				string[] strtableArr =null;
				string[] strsqlArr = null;
				if(op.TableExist("T_JB_JY_YSGS_"+year))
				{
					string[] strtablenameArr = {"T_JB_JY_"+year,"T_JB_JY_YSGS_"+year};
					// The YSGS row is listed first, so it is deleted before the main row with the
					// same ID.
					string[] strselectArr = {"delete  from "+strtablenameArr[1]+" where ID="+this.ID.ToString(),
												"delete  from "+strtablenameArr[0]+" where ID="+this.ID.ToString()
										   };
					strtableArr = strtablenameArr;
					strsqlArr = strselectArr;

				}
				else
				{
					string[] strtablenameArr = {"T_JB_JY_"+year};
					string[] strselectArr = {"delete  from "+strtablenameArr[0]+" where ID="+this.ID.ToString()};
					strtableArr = strtablenameArr;
					strsqlArr = strselectArr;
				}
				// The statements are run in array order through one ExecuteNonQuery call.
				op.ExecuteNonQuery(strsqlArr);
		}

		#endregion
		#region  能够细分的查找方法
		/// <summary>
		/// Reads from the unsuffixed T_JB_JY table and loads neither a year nor bound values, so
		/// the result's Year is null; returns null when no row has this ID.
		/// </summary>
		public static clsJiaoYanGongShi GetByID(int id)
		{
			OleDataAcc op = null;
			try
			{
				op = new OleDataAcc(ConstString.p_sConn);
				string strSelect = "select * from T_JB_JY where ID="+id.ToString();
				DataSet ds = op.GetDataSet(strSelect,clsJiaoYanGongShi.JY);
				if(ds.Tables[0]!=null&&ds.Tables[0].Rows.Count>0)
				{
					int id1  = int.Parse(ds.Tables[0].Rows[0]["ID"].ToString());
					JiaoYanGongShiType jiaoyantype = (JiaoYanGongShiType)(int.Parse(ds.Tables[0].Rows[0]["GongshiType"].ToString()));
					string message = ds.Tables[0].Rows[0]["ErrorMessage"].ToString();
					string name = ds.Tables[0].Rows[0]["GongShi"].ToString();
					string tablename = ds.Tables[0].Rows[0]["TableName"].ToString();
					string yuangongshi = ds.Tables[0].Rows[0]["YuanGongShi"].ToString();
					string gongshiformat = ds.Tables[0].Rows[0]["GONGSHIFORMAT"].ToString();
					string gongshimessage = ds.Tables[0].Rows[0]["GONGSHIMESSAGEFORMAT"].ToString();
					clsJiaoYanGongShi gongshi = new clsJiaoYanGongShi(id1,name,message,tablename,jiaoyantype,yuangongshi,gongshiformat,gongshimessage);
					gongshi.ShuJuLeiXing = ds.Tables[0].Rows[0]["ShuJuLeiXing"].ToString();
					// A DBNull SortID becomes the empty string, while ShuJuLeiXing is taken by
					// ToString, which also yields empty for DBNull.
					gongshi.SortID = ds.Tables[0].Rows[0]["SortID"]==System.DBNull.Value  ?string.Empty:ds.Tables[0].Rows[0]["SortID"].ToString();
					return gongshi;
				}
				else
				{
					return null;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// The data-access object is disposed here on both the return and the exception
				// paths.
				if(op!=null)
				{
					op.Dispose();
				}
			}
		}
		/// <summary>
		/// Reads one formula from the year tables; bound values are attached only when both tables
		/// have a row for the ID, otherwise they stay DBNull.
		/// </summary>
		public static clsJiaoYanGongShi GetByID(int id,string year)
		{
			OleDataAcc op = null;
			try
			{
				op = new OleDataAcc(ConstString.p_sConn);
				//判断YSGS表是否存在，如果存在的话使用两个表集合新建DataSet
				string[] strTableArr = null;
				string[] strSelectArr = null;
				if(op.TableExist("T_JB_JY_YSGS_"+year))
				{
					string[] strtablenameArr = {"T_JB_JY_"+year,"T_JB_JY_YSGS_"+year};
					string[] strselectArr = {"select * from "+strtablenameArr[0]+" where ID="+id.ToString(),
												"select * from "+strtablenameArr[1]+" where ID="+id.ToString()
										   };
					strTableArr = strtablenameArr;
					strSelectArr = strselectArr;
				}
				else
				{
					string[] strtablenameArr = {"T_JB_JY_"+year};
					string[] strselectArr = {"select * from "+strtablenameArr[0]+" where ID="+id.ToString()};
					strTableArr = strtablenameArr;
					strSelectArr = strselectArr;
				}
				DataSet ds = op.GetDataSet(strSelectArr,strTableArr);
				
				clsJiaoYanGongShi gongshi = null;
				if(ds!=null)
				{
					// The table count shows whether the YSGS table was queried: 1 means it does
					// not exist for this year, 2 means it does.
					switch(ds.Tables.Count)
					{
						case 1:
							if(ds.Tables[0].Rows.Count>0)
							{
								gongshi = BindGongShiRow(ds.Tables[0].Rows[0],year);
							}
							break;
						case 2:
							//同时存在公式表和偏差公式表的情况
							if(ds.Tables[0].Rows.Count>0&&ds.Tables[1].Rows.Count>0)
							{
								// Returns null when the main table has no row, even if a YSGS row
								// exists; UnitArray and GongShiFormatString are not filled on this
								// path.
								gongshi = BindGongShiRow(ds.Tables[0].Rows[0],ds.Tables[1].Rows[0],year);
							}
							else if(ds.Tables[0].Rows.Count>0)
							{
								gongshi = BindGongShiRow(ds.Tables[0].Rows[0],year);
							}
							break;
						default:
							break;
					}
					
				}
				return gongshi;
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(op!=null)
				{
					op.Dispose();
				}
			}

		}
		#endregion

		#region 查询所有的校验公式
		/// <summary>
		/// Lists every formula in the unsuffixed T_JB_JY table ordered by SortID, or null when
		/// there are none.
		/// </summary>
		public static System.Collections.ArrayList GetAllJiaoYanGongShi()
		{
			
			OleDataAcc op = new OleDataAcc(ConstString.p_sConn);
			
			string strSelect = "select * from T_JB_JY ORDER BY SortID";
			DataSet ds = op.GetDataSet(strSelect,JY);
			if(ds!=null&&ds.Tables[0]!=null&&ds.Tables[0].Rows.Count>0)
			{
				System.Collections.ArrayList alist =  new System.Collections.ArrayList();
				foreach(DataRow dr in ds.Tables[0].Rows)
				{
					// Each row is fetched again through GetByID, so this issues one extra query
					// per formula, and IDs that GetByID no longer finds are skipped.
					clsJiaoYanGongShi gs =GetByID(int.Parse(dr["ID"].ToString()));
					if(gs!=null) alist.Add(gs);
				}
				return alist;
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Lists every formula of a year ordered by SortID with parsed units; unlike the
		/// parameterless version, it returns an empty list rather than null when nothing is found.
		/// </summary>
		public static System.Collections.ArrayList GetAllJiaoYanGongShi(string year)
		{
            OleDataAcc op=null;

            try
            {
                op = new OleDataAcc(ConstString.p_sConn);

                string[] strTableArr = null;
                string[] strSelectArr = null;
                if (op.TableExist("T_JB_JY_YSGS_" + year))
                {
                    string[] strtablenameArr = { "T_JB_JY_" + year, "T_JB_JY_YSGS_" + year };
                    string[] strselectArr = {"select * from "+strtablenameArr[0]+" ORDER BY SortID",
												"select * from "+strtablenameArr[1]
										   };
                    strTableArr = strtablenameArr;
                    strSelectArr = strselectArr;
                }
                else
                {
                    string[] strtablenameArr = { "T_JB_JY_" + year };
                    string[] strselectArr = {"select * from "+strtablenameArr[0]+" ORDER BY SortID"};
                    strTableArr = strtablenameArr;
                    strSelectArr = strselectArr;
                }
                System.Collections.ArrayList alist = new System.Collections.ArrayList();
                DataSet ds = op.GetDataSet(strSelectArr, strTableArr);
                if (ds != null)
                {
                    clsJiaoYanGongShi gs=null;
                    switch (ds.Tables.Count)
                    {
                        case 1:
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    gs = BindGongShiRow(dr, year);
                                    // SetFieldUnitArray runs on every listed formula, so UnitArray
                                    // and GongShiFormatString are ready for callers of this list.
                                    gs.SetFieldUnitArray();
                                    alist.Add(gs);
                                }
                            }
                            break;
                        case 2:
                            DataColumn[] parentKeyColumns = { ds.Tables[1].Columns["ID"] };
                            // Making ID the primary key lets Rows.Find look up a formula's bound
                            // values directly; setting it fails if the YSGS table holds the same
                            // ID twice.
                            ds.Tables[1].PrimaryKey = parentKeyColumns;
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    object[] keys = { int.Parse(dr["ID"].ToString()) };
                                    DataRow ysdr = ds.Tables[1].Rows.Find(keys);
                                    if (ysdr != null)
                                    {
                                        gs = BindGongShiRow(dr, ysdr, year);
                                        gs.SetFieldUnitArray();
                                        alist.Add(gs);
                                    }
                                    else
                                    {
                                        // A formula with no YSGS row is still listed, with its
                                        // bound values left as DBNull.
                                        gs = BindGongShiRow(dr, year);
                                        gs.SetFieldUnitArray();
                                        alist.Add(gs);
                                    }
                                }
                            }
                            break;
                    }
                }
                return alist;
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (op != null)
                {
                    op.Dispose();
                }
            }

               
		}
		/// <summary>
		/// Returns the raw rows of the unsuffixed T_JB_JY table ordered by SortID, or null when no
		/// table came back.
		/// </summary>
		public static System.Data.DataTable GetAllJiaoYanGongShiTable()
		{
			
			OleDataAcc op = new OleDataAcc(ConstString.p_sConn);
			
			string strSelect = "select * from T_JB_JY ORDER BY SortID";
			DataSet ds = op.GetDataSet(strSelect,JY);
			if(ds!=null&&ds.Tables[0]!=null)
			{
				return ds.Tables[0];
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Returns the year's formulas whose data type is not "3" as a raw table, optionally
		/// narrowed by table name and formula type; both string arguments must be non-null because
		/// they are trimmed.
		/// </summary>
		public static System.Data.DataTable GetAllJiaoYanGongShiTable(string year,string sTableName,string sFType)
		{
			string strTableName = "T_JB_JY_" + year;
			OleDataAcc op = new OleDataAcc(ConstString.p_sConn);
			string strSelect = "select * from " + strTableName + " where shujuleixing <> '3' ";
            if (sTableName.Trim() != "")
            {
                // Single quotes in the table name are doubled so the value stays inside its SQL
                // literal.
                strSelect += " and TABLENAME = '" + sTableName.Replace("'", "''") + "' ";
            }
            if (sFType.Trim() != "")
            {
                int nFType;
                // A non-numeric formula type is silently ignored, e.g. "abc" adds no clause, while
                // "2" adds " and GONGSHITYPE = 2 ".
                if (int.TryParse(sFType.Trim(), out nFType))
                {
                    strSelect += " and GONGSHITYPE = " + nFType.ToString() + " ";
                }
            }
            // With table name "J0101" and type "2" the final text is the base select, then " and
            // TABLENAME = 'J0101' ", then " and GONGSHITYPE = 2 ", then ORDER BY SortID.
            strSelect += " ORDER BY SortID";
			DataSet ds = op.GetDataSet(strSelect,strTableName);
			if(ds!=null&&ds.Tables[0]!=null)
			{
				return ds.Tables[0];
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// 获取 表名  J4  J5 以 单独数值为主的校验公式的列表
		/// </summary>
		/// <returns>列表对象</returns>
		public static System.Data.DataTable GetAllJ4J5DanDuJiaoYanGongShiTable(string year)
		{
			string strTableName = "T_JB_JY_" + year;
			OleDataAcc op = new OleDataAcc(ConstString.p_sConn);
			// This is the complement of the filter above: only rows whose data type is "3".
			string strSelect = "select * from " + strTableName + " where shujuleixing = '3' ORDER BY SortID";
			DataSet ds = op.GetDataSet(strSelect,strTableName);
			if(ds!=null&&ds.Tables[0]!=null)
			{
				return ds.Tables[0];
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// 获取单表的校验公式；
		/// 这个方法代替了以前的单表查询
		/// </summary>
		/// <param name="tablename"></param>
		/// <returns></returns>
		public static clsJiaoYanGongShi[] GetJiaoYanGongShiLikeTableName(string tablename,string year)
		{
            //如果是第三种表，只返回第一同表公式---参数传进来have to be: 如J0302 or J0303
            //参数改为了 完整的 表名如 J0301_3 这样的 无需选择逻辑了
			
            string strTableName = "T_JB_JY_" + year; //校验公式结果表
			
			// Only the first five characters of the name are used as a LIKE prefix, e.g. "J0301_3"
			// becomes "J0301" and matches every table name starting with it; a non-empty name
			// shorter than five characters makes Substring throw, and an empty name returns null
			// instead of an array.
			if(tablename!=string.Empty)
			{
				 tablename = tablename.Substring(0,5);
			}
			else
			{
                return null;
			}

			OleDataAcc op = new OleDataAcc(ConstString.p_sConn);
			
			// Quotes are doubled before the prefix is placed into the LIKE literal.
			string strLikeName = tablename.Replace("'", "''");
			string strSelect = string.Empty;
			string strSelect1 = string.Empty;
			// For names starting with J4 or J5, both selects leave out data type "3", matching
			// what GetAllJ4J5DanDuJiaoYanGongShiTable returns for those formulas.
			if(tablename.StartsWith("J4")||tablename.StartsWith("J5"))
			{
				strSelect =  "select * from " + strTableName + " where TableName like '"+strLikeName+"%' and shujuleixing <> '3'   ORDER BY SortID";
				// The second select joins back to the main table so it returns only the YSGS rows
				// of formulas that the first select also returns.
				strSelect1 = "select b.* from " + strTableName+" a,T_JB_JY_YSGS_"+year + 
					" b where a.TableName like '"+strLikeName+ @"%' and a.shujuleixing <> '3' and a.id = b.id  ORDER BY SortID";
			}
			else
			{
				strSelect =  "select * from " + strTableName + " where TableName like '"+strLikeName+"%'  ORDER BY SortID";
				strSelect1 = "select b.* from " + strTableName+" a,T_JB_JY_YSGS_"+year + 
					" b where TableName like '"+strLikeName+ @"%'  and a.id = b.id  ORDER BY SortID";
			}
			
			//判断YSGS表是否存在，如果存在的话使用两个表集合新建DataSet
			string[] strTableArr = null;
			string[] strSelectArr = null;
			// The join is sent only when the YSGS table exists; otherwise only the main select is
			// run.
			if(op.TableExist("T_JB_JY_YSGS_" + year))
			{
                string[] strtablenameArr = { strTableName, "T_JB_JY_YSGS_" + year };
				string[] strselectArr = { strSelect,strSelect1
										   };
				strTableArr = strtablenameArr;
				strSelectArr = strselectArr;
			}
			else
			{
                string[] strtablenameArr = { strTableName };
                string[] strselectArr = { strSelect };
				strTableArr = strtablenameArr;
				strSelectArr = strselectArr;
			}

			System.Collections.ArrayList aList = new System.Collections.ArrayList();
			DataSet ds = op.GetDataSet(strSelectArr,strTableArr);
			if(ds!=null)
			{
				clsJiaoYanGongShi gongshi =null;
				switch(ds.Tables.Count)
				{
					case 1:
						if(ds.Tables[0].Rows.Count>0)
						{
							foreach(DataRow dr in ds.Tables[0].Rows)
							{
								gongshi = BindGongShiRow(dr, year);
								gongshi.SetFieldUnitArray();
								aList.Add(gongshi);
							}
						}
						break;
					case 2:
						// 用两个表同时绑定的情况
						DataColumn[] parentKeyColumns = { ds.Tables[1].Columns["ID"] };
						// As in GetAllJiaoYanGongShi(year), the ID key lets each formula find its
						// bound values, and formulas without one keep DBNull.
						ds.Tables[1].PrimaryKey = parentKeyColumns;
						if(ds.Tables[0].Rows.Count>0)
						{
							foreach(DataRow dr in ds.Tables[0].Rows)
							{
								object[] keys = {int.Parse(dr["ID"].ToString())};
								DataRow ysdr = ds.Tables[1].Rows.Find(keys);
								if(ysdr!=null)
								{
									gongshi = BindGongShiRow(dr,ysdr, year);
									gongshi.SetFieldUnitArray();
									aList.Add(gongshi);
								}
								else
								{
									gongshi = BindGongShiRow(dr, year);
									gongshi.SetFieldUnitArray();
									aList.Add(gongshi);
								}
							}
						}
						break;
				}
			}
			// The list is copied into a typed array in SortID order; when nothing matched the
			// array is empty rather than null.
			clsJiaoYanGongShi[] gongshiArray = new clsJiaoYanGongShi[aList.Count];
            aList.CopyTo(gongshiArray);
			return gongshiArray;
		}
		#endregion
		

		#region 绑定数据实体
		/// <summary>
		/// Builds a formula from a main-table row without a year; the row must contain every column
		/// read here, and ID and GongshiType must parse as integers.
		/// </summary>
		public static clsJiaoYanGongShi BindGongShiRow(System.Data.DataRow dr)
		{
			int id1  = int.Parse(dr["ID"].ToString());
			JiaoYanGongShiType jiaoyantype = (JiaoYanGongShiType)(int.Parse(dr["GongshiType"].ToString()));
			string message = dr["ErrorMessage"].ToString();
			string name = dr["GongShi"].ToString();
			string tablename = dr["TableName"].ToString();
			string yuangongshi = dr["YuanGongShi"].ToString();
			string gongshiformat = dr["GONGSHIFORMAT"].ToString();
			string gongshimessage = dr["GONGSHIMESSAGEFORMAT"].ToString();
			clsJiaoYanGongShi gongshi = new clsJiaoYanGongShi(id1,name,message,tablename,jiaoyantype,yuangongshi,gongshiformat,gongshimessage);
			gongshi.ShuJuLeiXing = dr["ShuJuLeiXing"].ToString();
			gongshi.SortID = dr["SortID"]==System.DBNull.Value  ?string.Empty:dr["SortID"].ToString();
			return gongshi;
		}
		/// <summary>
		/// Same as the one-argument version but also records the year, so the result's Create,
		/// Update and Delete act on that year's tables.
		/// </summary>
		public static clsJiaoYanGongShi BindGongShiRow(System.Data.DataRow dr,string year)
		{
			int id1  = int.Parse(dr["ID"].ToString());
			JiaoYanGongShiType jiaoyantype = (JiaoYanGongShiType)(int.Parse(dr["GongshiType"].ToString()));
			string message = dr["ErrorMessage"].ToString();
			string name = dr["GongShi"].ToString();
			string tablename = dr["TableName"].ToString();
			string yuangongshi = dr["YuanGongShi"].ToString();
			string gongshiformat = dr["GONGSHIFORMAT"].ToString();
			string gongshimessage = dr["GONGSHIMESSAGEFORMAT"].ToString();
			clsJiaoYanGongShi gongshi = new clsJiaoYanGongShi(id1,name,message,tablename,jiaoyantype,yuangongshi,gongshiformat,gongshimessage,year);
			gongshi.ShuJuLeiXing = dr["ShuJuLeiXing"].ToString();
			gongshi.SortID = dr["SortID"]==System.DBNull.Value  ?string.Empty:dr["SortID"].ToString();
			return gongshi;
		}
		/// <summary>
		/// The six bound values are copied as the raw column objects, so database nulls stay
		/// DBNull.
		/// </summary>
		public static clsJiaoYanGongShi BindGongShiRow(System.Data.DataRow dr,System.Data.DataRow drYSGS,string year)
		{
			clsJiaoYanGongShi gongshi = BindGongShiRow(dr,year);
			gongshi.pDQZDZ = drYSGS["DQZDZ"];
			gongshi.pDQZXZ = drYSGS["DQZXZ"];
			gongshi.pGSHXSGS = drYSGS["GSHXSGS"];
			gongshi.pGSHYGS = drYSGS["GSHYGS"];
			gongshi.pJYBZDZ = drYSGS["JYBZDZ"];
			gongshi.pJYBZXZ = drYSGS["JYBZXZ"];
			return gongshi;
		}
		#endregion
		#endregion

        #region 解析校验公式涉及到的方法  信息填充到对象数组中，保证 格式化后的公式保存错误信息 以便 返回给 界面的时候 效验能够对应起来 时间 2007/06/18
        /// <summary>
        /// 方法给出公式对应的单元格信息，二维数组中存放着每项公式格式化的 信息 以及 公式格式化公式的长度 
        /// 时间:2007/06/18
        /// 其中 公式名称 @@@已经由格式化公式所替代
        /// </summary>
        private void SetFieldUnitArray()
        {
            //公式名称 含有 以标示符替代后的公式名称 如果有一个表达式则为JY_1@@@ 如果有两个则有两个这样的部分JY_1@@@|JY_2@@@!!! 时间：2007/06/18
            string[] sarray = clsJiaoYanGongShiChaiFen.FindGongShiString(Name);
            // The array has one row per part returned by FindGongShiString, filled below from the
            // split of the rewritten text.
            this.gongshiFormatString = new string[sarray.Length, 2];//二维数组保存公式大分块后单个公式的信息 时间：2007/06/18
            //如果有两个校验公式则，剔除 || 逻辑列算标志 
            string fn = string.Empty;
            // Only the first two parts are joined with "|"; the later split on "|" relies on this
            // separator.
            if (sarray.Length > 1)
            {
                fn = sarray[0] + "|" + sarray[1];
            }
            else
            {
                fn = sarray[0];
            }
            //获取公式的标识,以系统ID报表,报表行,报表列的形式组织每个FN 之间任然以 |来隔开！！！
            System.Collections.ArrayList alGongShiName = new System.Collections.ArrayList();
            // Tokens are returned in order of appearance and may repeat; the duplicates are kept
            // here for the count stored below.
            System.Collections.ArrayList alGongShiTemp = clsJiaoYanGongShiChaiFen.GetFnArrayByJiaoYanclsJiaoYanGongShi(fn);
            //排除冗余的公式标识
            System.Collections.ArrayList alGongShi = new System.Collections.ArrayList();
            // Distinct tokens keep their first-seen order, e.g. tokens A, B, A give A, B.
            foreach (object o in alGongShiTemp)
            {
                if (!alGongShi.Contains(o))
                {
                    alGongShi.Add(o);
                }
            }
            //将全部原始公式替换之
            for (int i = 0; i < alGongShi.Count; i++)
            {
                // Each distinct token is replaced by a spaced placeholder numbered by its
                // position, so A, B turn "A+B|A" into " VAR0 + VAR1 | VAR0 ".
                fn = fn.Replace(alGongShi[i].ToString(), " VAR" + i + " ");
                alGongShiName.Add(alGongShi[i]);
            }
            //显示诞生的 格式化的 公式，替代后
            string gongshiFormat = fn;

            // Splitting on "|" separates the sub-formulas again after the placeholders are in
            // place.
            string[] cutGongshi = gongshiFormat.Split('|');


            //将每个校验公式的格式化格式 包括
            for (int n = 0; n < cutGongshi.Length; n++)
            {
                // Each sub-formula then has its comparison operators normalised by GetNewGongShi.
                gongshiFormatString[n, 0] = GetNewGongShi(cutGongshi[n]);
                // Every row receives the same number, the token count with repeats included, e.g.
                // "3" for tokens A, B, A.
                gongshiFormatString[n, 1] = alGongShiTemp.Count.ToString();//记录每个校验公式中有几个公式因子 如T1!=T2+T3+T4类的
            }
            //将每个公式因子 转换为 报表信息 以便前台界面的调用
            this.unitArray = new FieldUnit[alGongShiName.Count];
            // Units are built from the distinct tokens in placeholder order, so unitArray[i]
            // describes VARi.
            for (int i = 0; i < this.unitArray.Length; i++)
            {
                // Each token is turned into a FieldUnit by the splitting helper; this method only
                // keeps the order.
                this.unitArray[i] = clsJiaoYanGongShiChaiFen.GetFnContainString(alGongShiName[i].ToString());
            }
        }
        /// <summary>
        /// 获得公式非格式化信息 校验公式 ：{0}-{1} 这种形式
        /// 与SetFieldUnitArray函数完全 相同的功能 但是主要是对公式后台
        /// 数值检验有用
        /// </summary>
        /// <param name="gongshi"></param>
        /// <returns></returns>
        public string GetGongshiFarmatString(string gongshi)
        {
            //公式名称 含有 以标示符替代后的公式名称 如果有一个表达式则为JY_1@@@ 如果有两个则有两个这样的部分JY_1@@@|JY_2@@@!!! 时间：2007/06/18

            string[] sarray = clsJiaoYanGongShiChaiFen.FindGongShiString(gongshi);
            //如果有两个校验公式则，剔除 || 逻辑列算标志 
            string fn = string.Empty;
            // Works on the argument rather than Name and changes no field; the steps match
            // SetFieldUnitArray up to the placeholder form.
            if (sarray.Length > 1)
            {
                fn = sarray[0] + @"|" + sarray[1];
            }
            else
            {
                fn = sarray[0];
            }
            //获取公式的标识,以系统ID报表,报表行,报表列的形式组织每个FN 之间任然以 |来隔开！！！
            System.Collections.ArrayList alGongShiTemp = clsJiaoYanGongShiChaiFen.GetFnArrayByJiaoYanclsJiaoYanGongShi(fn);
            //排除冗余的公式标识
            System.Collections.ArrayList alGongShi = new System.Collections.ArrayList();
            foreach (object o in alGongShiTemp)
            {
                if (!alGongShi.Contains(o))
                {
                    alGongShi.Add(o);
                }
            }
            //将全部原始公式替换之
            for (int i = 0; i < alGongShi.Count; i++)
            {
                // Placeholders here take the form " {i} ", so the result can be filled with
                // string.Format, e.g. " {0} - {1} " for tokens A, B.
                fn = fn.Replace(alGongShi[i].ToString(), " {" + i + "} ");
            }
            //显示诞生的 格式化的 公式，替代后
            return this.GetNewGongShi(fn);

        }
        
        #endregion
        #region 将判断运算符格式化为样例数据需要的 格式
        /// <summary>
        /// 将判断运算符，格式化
        /// 如将原来的 <> 改为 not = ；
        /// 如将原来的>= 改为 >==
        /// 以便以后正则表达式的数学公式可以解析之
        /// 这个方法是在分解公式的时候调用的
        /// </summary>
        /// <param name="oldGongshi">公式旧的格式</param>
        /// <returns>公式新的格式</returns>
        private string GetNewGongShi(string oldGongshi)
        {
            //函数所有的 逻辑判断运算符 处理之
            for (int i = 0; i < ConstString.OperatorOldArray.Length; i++)
            {
                // Each entry of OperatorOldArray is replaced by the entry at the same index in
                // OperatorNewArray, in array order, so the two arrays must line up and the new
                // array must be at least as long.
                oldGongshi = oldGongshi.Replace(ConstString.OperatorOldArray[i], ConstString.OperatorNewArray[i]);
            }


            #region 调换运算指令
            //先将 >= 与 <= 暂换为占位符，给 > 与 < 两侧加空格后再换回来
            oldGongshi = oldGongshi.Replace(">=", " ## ");
            // The two-character operators are swapped for placeholders first, so padding ">" and
            // "<" below does not split them; any "##" or "^^" already in the text is also turned
            // into an operator by this sequence.
            oldGongshi = oldGongshi.Replace("<=", " ^^ ");
            
            
            // Single comparison signs get spaces on both sides, e.g. "a>b" becomes "a > b".
            oldGongshi = oldGongshi.Replace(">", " > ");
            oldGongshi = oldGongshi.Replace("<", " < ");
            
            
            // The placeholders are restored with padding, e.g. "a>=b" passes through "a ## b" and
            // ends as "a  >=  b".
            oldGongshi = oldGongshi.Replace("##", " >= ");
            oldGongshi = oldGongshi.Replace("^^", " <= ");            
            #endregion

            // The rewritten formula is returned; the caller's string is left unchanged.
            return oldGongshi;
        } 
        #endregion

    }
}
