/*
 * Caches the rows of T_JBZDDY_2009 or T_JBZDDY_2010 whose P_JBMC starts with J, and answers
 * lookups between a field's code, its intro name and its meaning within one base table. Each class
 * reads all rows once, sorted by P_JBMC, into a shared static array and records where each P_JBMC
 * group begins and ends; group n is taken to be the table at position n of its name list. Every
 * public lookup except GetTableNameStr first calls LoadInfo, which returns at once when the cache
 * is filled, so callers need no setup call. FreeMem drops the rows, and the next lookup reads them
 * again.
 */
using System;
using System.Data;
using CommonLib;
using System.Data.OleDb;
using DataAcc;

namespace BLL.RangeCalc.Explain
{
	/// <summary>
	/// 基表说明2009
	/// </summary>
	public class clsJBExplain2009
	{
       /// <summary>
       /// Row cache, one row per field: column 0 is P_JBMC, 1 is P_ZDMC, 2 is P_ZDDM and 3 is
       /// P_GSFH, all trimmed. Null means not loaded yet or the last load failed.
       /// </summary>
       private static string[,] _info = null;
       /// <summary>
       /// Table names in the order their groups appear in the sorted rows; a name's position here
       /// is the group index used in _beginPosition and _endPosition.
       /// </summary>
       private static string [] _tableName = null;
       private static string [] _tableCode = null;
       /// <summary>
       /// Display names, parallel to _tableName, returned by GetTableNameStr.
       /// </summary>
       private static string [] _tableNameStr = null;
       /// <summary>
       /// First row of each group in _info. Group 0 always starts at row 0, so LoadInfo never sets
       /// it; the others are set when P_JBMC changes.
       /// </summary>
       private static int[] _beginPosition = new int[]{0,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
       /// <summary>
       /// Last row of each group, inclusive. LoadInfo sets each one when the next group begins, and
       /// sets the final entry up front to rowCount-1.
       /// </summary>
       private static int[] _endPosition = new int[]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};

       /// <summary>
       /// Fills the three name lists in the same order; no database access happens here.
       /// </summary>
       static clsJBExplain2009()
       {
           _tableName=new string[14];
           _tableName[0]="T_JB1_1";
           _tableName[1]="T_JB1_2";
           _tableName[2]="T_JB1_3";
           _tableName[3]="T_JB1_4";
           _tableName[4]="T_JB2_1";
           _tableName[5]="T_JB2_2";
           _tableName[6]="T_JB2_3";
           _tableName[7]="T_JB2_4";
           _tableName[8]="T_JB3_1";
           _tableName[9]="T_JB3_2";
           _tableName[10]="T_JB3_3";
           _tableName[11]="T_JB3_4";
           _tableName[12]="T_JB4";
           _tableName[13]="T_JB5";
           _tableCode=new string[14];
           _tableCode[0]="J1_1";
           _tableCode[1]="J1_2";
           _tableCode[2]="J1_3";
           _tableCode[3]="J1_4";
           _tableCode[4]="J2_1";
           _tableCode[5]="J2_2";
           _tableCode[6]="J2_3";
           _tableCode[7]="J2_4";
           _tableCode[8]="J3_1";
           _tableCode[9]="J3_2";
           _tableCode[10]="J3_3";
           _tableCode[11]="J3_4";
           _tableCode[12]="J4";
           _tableCode[13]="J5";

           _tableNameStr=new string[14];
           _tableNameStr[0]="基表1_1";
           _tableNameStr[1]="基表1_2";
           _tableNameStr[2]="基表1_3";
           _tableNameStr[3]="基表1_4";
           _tableNameStr[4]="基表2_1";
           _tableNameStr[5]="基表2_2";
           _tableNameStr[6]="基表2_3";
           _tableNameStr[7]="基表2_4";
           _tableNameStr[8]="基表3_1";
           _tableNameStr[9]="基表3_2";
           _tableNameStr[10]="基表3_3";
           _tableNameStr[11]="基表3_4";
           _tableNameStr[12]="基表4";
           _tableNameStr[13]="基表5";
       }

       /// <summary>
       /// Private, so the class is used only through its static members.
       /// </summary>
       private clsJBExplain2009()
       {
       }

       /// <summary>
       /// Reads the rows into _info on first use and splits them into groups by P_JBMC. The query
       /// sorts by P_JBMC so each group's rows are contiguous and the groups arrive in _tableName
       /// order; under a character-code ordering J1_1 through J3_4 come first, then J4 and J5.
       /// </summary>
       private static void LoadInfo()
       {
           OleDataAcc dataAcc=null;
           System.Data.IDataReader reader=null;
           // Year suffix of the source table; both queries use it.
           string year="2009";
           // Already loaded: later calls cost nothing until FreeMem clears the cache.
           if(_info!=null)
           {
               return;
           }

           try
           {
               object countValue=null;
               int rowCount=0;
               int counter=0;
               int startValuePosition=0;
               dataAcc=new OleDataAcc(ConstString.GetConnectString());
               // If the count comes back null, _info stays null. Every lookup then retries the
               // load, and the table lookups find nothing.
               countValue=dataAcc.GetOnlyOneValue("SELECT COUNT(0) FROM T_JBZDDY_"+year+" WHERE P_JBMC LIKE 'J%'");
               if(countValue==null)
               {
                   return;
               }
               // The array is sized from the count. If rows are added between the COUNT and the
               // reader, writing past rowCount throws, and the catch drops _info.
               rowCount=System.Convert.ToInt32(countValue);
               _info=new string[rowCount,4];
               // No group change follows the final group, so its end is set here rather than in
               // the loop. With 50 rows, _endPosition[13] becomes 49.
               _endPosition[_endPosition.Length-1]=rowCount-1;
               // Reads the same rows the count covered, ordered by P_JBMC so a change in column 0
               // marks a group boundary.
               reader=dataAcc.GetDataReader("SELECT P_JBMC,P_ZDMC,P_ZDDM,P_GSFH FROM T_JBZDDY_"+year+"  WHERE P_JBMC LIKE 'J%' ORDER BY P_JBMC");
               while(reader.Read())
               {
                   _info[counter,0]=reader.GetString(0).Trim();
                   _info[counter,1]=reader.GetString(1).Trim();
                   _info[counter,2]=reader.GetString(2).Trim();
                   _info[counter,3]=reader.GetString(3).Trim();
                   // Row 0 has no predecessor, and its group already starts at 0.
                   if(counter!=0)
                   {
                       // Worked case: rows J1_1, J1_1, J1_2 give, at counter 2, _endPosition[0]=1,
                       // _beginPosition[1]=2 and startValuePosition 1.
                       if(_info[counter,0]!=_info[counter-1,0])
                       {
                           _endPosition[startValuePosition]=counter-1;
                           _beginPosition[startValuePosition+1]=counter;
                           startValuePosition=startValuePosition+1;
                       }
                   }
                   counter=counter+1;
               }
           }
           catch(Exception ex)
           {
               // The error goes to the shared handler and is not rethrown. Nulling _info makes the
               // lookups that check it return their empty result, and the next call retries the
               // load.
               clsManageException.ManageException(ex);
               _info=null;
           }
           finally
           {
               // The reader is closed before the data access object it came from is disposed.
               if(reader!=null)
               {
                   reader.Close();
                   reader.Dispose();
                   reader=null;
               }
               if(dataAcc!=null)
               {
                   dataAcc.Dispose();
                   dataAcc=null;
               }
           }
       }

       /// <summary>
       /// 释放内存
       /// </summary>
       public static void FreeMem()
       {
           // Clears only the rows; the group positions stay and are rewritten by the next load.
           _info=null;
       }

       #region GetTableIndex 获取基表名称序号
       /// <summary>
       /// Linear, case-insensitive match against _tableName that returns -1 for an unknown name.
       /// The position found is the group index into _beginPosition and _endPosition.
       /// </summary>
       private static int GetTableIndex(string aJBName)
       {
           for(int i=0;i<_tableName.Length;++i)
           {
               if(_tableName[i].ToLower()==aJBName.ToLower())
               {
                   return i;
               }
           }
           return -1;
       }
       #endregion

       /// <summary>
       /// Maps a table name to its display name from the fixed list alone, with no database read;
       /// an unknown name gives an empty string.
       /// </summary>
       public static string GetTableNameStr(string aJBName)
       {
           int index=GetTableIndex(aJBName);
           if(index==-1)
           {
               return "";
           }
           return _tableNameStr[index];
       }

       #region GetFieldNameByIntroName 介绍名称 --> 字段名称
       /// <summary>
       /// 介绍名称 --> 字段名称
       /// </summary>
       /// <returns></returns>
       public static string GetFieldNameByIntroName(string aJBName,string aIntroName)
       {
           
           // Loads on first use; if loading failed, _info stays null and the check below returns
           // empty.
           LoadInfo();
           int index=GetTableIndex(aJBName);
           if(index==-1 || _info==null)
           {
               return "";
           }
           // Scans only this table's group, inclusive at both ends. The first row whose intro name
           // equals aIntroName exactly, case included, wins. Stored values are trimmed, so a
           // padded argument never matches.
           for(int i=_beginPosition[index];i<=_endPosition[index];++i)
           {
               if(_info[i,3]==aIntroName)
               {
                   return _info[i,2];
               }
           }
           return "";
       }
       #endregion

       #region GetIntroNameByFieldName 字段名称 --> 介绍名称
       /// <summary>
       /// 字段名称 --> 介绍名称
       /// </summary>
       /// <returns></returns>
       public static string GetIntroNameByFieldName(string aJBName,string aFieldName)
       {
           
           // Reverse of GetFieldNameByIntroName: matches column 2 and returns column 3, with the
           // same group range and an empty result when nothing matches.
           LoadInfo();
           int index=GetTableIndex(aJBName);
           if(index==-1 || _info==null)
           {
               return "";
           }
           for(int i=_beginPosition[index];i<=_endPosition[index];++i)
           {
               if(_info[i,2]==aFieldName)
               {
                   return _info[i,3];
               }
           }
           return "";
       }
       #endregion
        
       #region GetExplainByIntroName 介绍获得含义
       /// <summary>
       /// 介绍名称 --> 含义
       /// </summary>
       /// <returns></returns>
       public static string GetExplainByIntroName(string aJBName,string aIntroName)
       {
           // Same search as GetFieldNameByIntroName, but returns column 1, the meaning, instead of
           // the field code.
           LoadInfo();
           int index=GetTableIndex(aJBName);
           if(index==-1 || _info==null)
           {
               return "";
           }
           for(int i=_beginPosition[index];i<=_endPosition[index];++i)
           {
               if(_info[i,3]==aIntroName)
               {
                   return _info[i,1];
               }
           }
           return "";
       }
       #endregion

       #region GetIndexByIntorName根据介绍名称获得下标
       /// <summary>
       /// Returns the absolute row in _info, not a position inside the table, so the result can go
       /// straight to GetFieldNameByIndex or GetExplainByIndex. -1 means an unknown table, a failed
       /// load or no match.
       /// </summary>
       public static int GetIndexByIntorName(string aJBName,string aIntroName)
       {
           LoadInfo();
           int index=GetTableIndex(aJBName);
           if(index==-1 || _info==null)
           {
               return -1;
           }
           for(int i=_beginPosition[index];i<=_endPosition[index];++i)
           {
               if(_info[i,3]==aIntroName)
               {
                   return i;
               }
           }
           return -1;
       }
       #endregion

       #region GetFieldNameByIndex 根据字段名称下标获得字段名称
       /// <summary>
       /// 名称下标 --> 名称
       /// </summary>
       /// <returns></returns>
       public static string GetFieldNameByIndex(int aIndex)
       {
           // aIndex is an absolute _info row, as returned by GetIndexByIntorName. There is no
           // range or null check, so it must come from the current load, because rows read after
           // FreeMem can differ if the table changed.
           LoadInfo();
           return _info[aIndex,2];
       }
       #endregion

       #region GetExplainByIndex 根据字段名称下标获得字段含义
       /// <summary>
       /// 名称下标 --> 含义
       /// </summary>
       /// <returns></returns>
       public static string GetExplainByIndex(int aIndex)
       {
           // Same row addressing as GetFieldNameByIndex, returning column 1.
           LoadInfo();
           return _info[aIndex,1];
       }
       #endregion

       #region 根据基表名返回此基表所有字段的字段名
       /// <summary>
       /// Returns null, not an empty array, for an unknown table or a failed load.
       /// </summary>
       public static string[] GetFieldsByTableName(string aJBName)
       {
           LoadInfo();
           int index=GetTableIndex(aJBName);
           if(index==-1 || _info==null)
           {
               return null;
           }
           // Size comes from the inclusive range: begin 2 and end 5 give 4 field codes.
           int count=_endPosition[index]-_beginPosition[index]+1;
           string [] retValue=new string[count];
           for(int i=_beginPosition[index];i<(_endPosition[index]+1);++i)
           {
               // Shifts the absolute row to a 0-based slot; in that example row 2 lands at slot 0.
               retValue[i-_beginPosition[index]]=_info[i,2];
           }
           return retValue;
       }
       #endregion
    }

	/// <summary>
	/// 基表说明
	/// </summary>
	public class clsJBExplain2010
	{
       /// <summary>
       /// Same layout and rules as in clsJBExplain2009, but in a separate cache, so freeing one
       /// year leaves the other loaded.
       /// </summary>
       private static string[,] _info = null;
       private static string [] _tableName = null;
       private static string [] _tableCode = null;
       private static string [] _tableNameStr = null;
       /// <summary>
       /// Sixteen groups here: the fourteen of clsJBExplain2009 plus T_JBBC1 and T_JBBC2.
       /// </summary>
       private static int[] _beginPosition = new int[]{0,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
       private static int[] _endPosition = new int[]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};

       /// <summary>
       /// The two extra tables sit at positions 14 and 15, after T_JB5. This assumes their P_JBMC
       /// groups sort after the J5 group in the rows LoadInfo reads.
       /// </summary>
       static clsJBExplain2010()
       {
           _tableName=new string[16];
           _tableName[0]="T_JB1_1";
           _tableName[1]="T_JB1_2";
           _tableName[2]="T_JB1_3";
           _tableName[3]="T_JB1_4";
           _tableName[4]="T_JB2_1";
           _tableName[5]="T_JB2_2";
           _tableName[6]="T_JB2_3";
           _tableName[7]="T_JB2_4";
           _tableName[8]="T_JB3_1";
           _tableName[9]="T_JB3_2";
           _tableName[10]="T_JB3_3";
           _tableName[11]="T_JB3_4";
           _tableName[12]="T_JB4";
           _tableName[13]="T_JB5";
           _tableName[14]="T_JBBC1";
           _tableName[15]="T_JBBC2";
           _tableCode=new string[16];
           _tableCode[0]="J1_1";
           _tableCode[1]="J1_2";
           _tableCode[2]="J1_3";
           _tableCode[3]="J1_4";
           _tableCode[4]="J2_1";
           _tableCode[5]="J2_2";
           _tableCode[6]="J2_3";
           _tableCode[7]="J2_4";
           _tableCode[8]="J3_1";
           _tableCode[9]="J3_2";
           _tableCode[10]="J3_3";
           _tableCode[11]="J3_4";
           _tableCode[12]="J4";
           _tableCode[13]="J5";
           _tableCode[14]="JBBC1";
           _tableCode[15]="JBBC2";

           _tableNameStr=new string[16];
           _tableNameStr[0]="基表1_1";
           _tableNameStr[1]="基表1_2";
           _tableNameStr[2]="基表1_3";
           _tableNameStr[3]="基表1_4";
           _tableNameStr[4]="基表2_1";
           _tableNameStr[5]="基表2_2";
           _tableNameStr[6]="基表2_3";
           _tableNameStr[7]="基表2_4";
           _tableNameStr[8]="基表3_1";
           _tableNameStr[9]="基表3_2";
           _tableNameStr[10]="基表3_3";
           _tableNameStr[11]="基表3_4";
           _tableNameStr[12]="基表4";
           _tableNameStr[13]="基表5";
           _tableNameStr[14]="基补1";
           _tableNameStr[15]="基补2";
       }

       private clsJBExplain2010()
       {
       }

       private static void LoadInfo()
       {
           OleDataAcc dataAcc=null;
           System.Data.IDataReader reader=null;
           // Reads T_JBZDDY_2010; the rest of the load matches clsJBExplain2009.LoadInfo.
           string year="2010";
           if(_info!=null)
           {
               return;
           }

           try
           {
               object countValue=null;
               int rowCount=0;
               int counter=0;
               int startValuePosition=0;
               dataAcc=new OleDataAcc(ConstString.GetConnectString());
               countValue=dataAcc.GetOnlyOneValue("SELECT COUNT(0) FROM T_JBZDDY_"+year+" WHERE P_JBMC LIKE 'J%'");
               if(countValue==null)
               {
                   return;
               }
               rowCount=System.Convert.ToInt32(countValue);
               _info=new string[rowCount,4];
               // The final entry is group 15 here, so with 60 rows _endPosition[15] becomes 59.
               _endPosition[_endPosition.Length-1]=rowCount-1;
               reader=dataAcc.GetDataReader("SELECT P_JBMC,P_ZDMC,P_ZDDM,P_GSFH FROM T_JBZDDY_"+year+"  WHERE P_JBMC LIKE 'J%' ORDER BY P_JBMC");
               while(reader.Read())
               {
                   _info[counter,0]=reader.GetString(0).Trim();
                   _info[counter,1]=reader.GetString(1).Trim();
                   _info[counter,2]=reader.GetString(2).Trim();
                   _info[counter,3]=reader.GetString(3).Trim();
                   if(counter!=0)
                   {
                       if(_info[counter,0]!=_info[counter-1,0])
                       {
                           _endPosition[startValuePosition]=counter-1;
                           _beginPosition[startValuePosition+1]=counter;
                           startValuePosition=startValuePosition+1;
                       }
                   }
                   counter=counter+1;
               }
           }
           catch(Exception ex)
           {
               // A failed load leaves _info null, and the next lookup tries again.
               clsManageException.ManageException(ex);
               _info=null;
           }
           finally
           {
               if(reader!=null)
               {
                   reader.Close();
                   reader.Dispose();
                   reader=null;
               }
               if(dataAcc!=null)
               {
                   dataAcc.Dispose();
                   dataAcc=null;
               }
           }
       }

       /// <summary>
       /// 释放内存
       /// </summary>
       public static void FreeMem()
       {
           _info=null;
       }

       #region GetTableIndex 获取基表名称序号
       private static int GetTableIndex(string aJBName)
       {
           for(int i=0;i<_tableName.Length;++i)
           {
               if(_tableName[i].ToLower()==aJBName.ToLower())
               {
                   return i;
               }
           }
           return -1;
       }
       #endregion

       /// <summary>
       /// Needs no load, as in clsJBExplain2009.
       /// </summary>
       public static string GetTableNameStr(string aJBName)
       {
           int index=GetTableIndex(aJBName);
           if(index==-1)
           {
               return "";
           }
           return _tableNameStr[index];
       }

       #region GetFieldNameByIntroName 介绍名称 --> 字段名称
       /// <summary>
       /// 介绍名称 --> 字段名称
       /// </summary>
       /// <returns></returns>
       public static string GetFieldNameByIntroName(string aJBName,string aIntroName)
       {
           
           LoadInfo();
           int index=GetTableIndex(aJBName);
           if(index==-1 || _info==null)
           {
               return "";
           }
           for(int i=_beginPosition[index];i<=_endPosition[index];++i)
           {
               if(_info[i,3]==aIntroName)
               {
                   return _info[i,2];
               }
           }
           return "";
       }
       #endregion

       #region GetIntroNameByFieldName 字段名称 --> 介绍名称
       /// <summary>
       /// 字段名称 --> 介绍名称
       /// </summary>
       /// <returns></returns>
       public static string GetIntroNameByFieldName(string aJBName,string aFieldName)
       {
           
           LoadInfo();
           int index=GetTableIndex(aJBName);
           if(index==-1 || _info==null)
           {
               return "";
           }
           for(int i=_beginPosition[index];i<=_endPosition[index];++i)
           {
               if(_info[i,2]==aFieldName)
               {
                   return _info[i,3];
               }
           }
           return "";
       }
       #endregion
        
       #region GetExplainByIntroName 介绍获得含义
       /// <summary>
       /// 介绍名称 --> 含义
       /// </summary>
       /// <returns></returns>
       public static string GetExplainByIntroName(string aJBName,string aIntroName)
       {
           LoadInfo();
           int index=GetTableIndex(aJBName);
           if(index==-1 || _info==null)
           {
               return "";
           }
           for(int i=_beginPosition[index];i<=_endPosition[index];++i)
           {
               if(_info[i,3]==aIntroName)
               {
                   return _info[i,1];
               }
           }
           return "";
       }
       #endregion

       #region GetIndexByIntorName根据介绍名称获得下标
       public static int GetIndexByIntorName(string aJBName,string aIntroName)
       {
           LoadInfo();
           int index=GetTableIndex(aJBName);
           if(index==-1 || _info==null)
           {
               return -1;
           }
           for(int i=_beginPosition[index];i<=_endPosition[index];++i)
           {
               if(_info[i,3]==aIntroName)
               {
                   return i;
               }
           }
           return -1;
       }
       #endregion

       #region GetFieldNameByIndex 根据字段名称下标获得字段名称
       /// <summary>
       /// 名称下标 --> 名称
       /// </summary>
       /// <returns></returns>
       public static string GetFieldNameByIndex(int aIndex)
       {
           LoadInfo();
           // Takes an absolute row from this class's GetIndexByIntorName, not from
           // clsJBExplain2009, because the two caches hold different rows.
           return _info[aIndex,2];
       }
       #endregion

       #region GetExplainByIndex 根据字段名称下标获得字段含义
       /// <summary>
       /// 名称下标 --> 含义
       /// </summary>
       /// <returns></returns>
       public static string GetExplainByIndex(int aIndex)
       {
           LoadInfo();
           return _info[aIndex,1];
       }
       #endregion

       #region 根据基表名返回此基表所有字段的字段名
       public static string[] GetFieldsByTableName(string aJBName)
       {
           LoadInfo();
           int index=GetTableIndex(aJBName);
           if(index==-1 || _info==null)
           {
               return null;
           }
           // Inclusive range size, computed as in clsJBExplain2009.GetFieldsByTableName.
           int count=_endPosition[index]-_beginPosition[index]+1;
           string [] retValue=new string[count];
           for(int i=_beginPosition[index];i<(_endPosition[index]+1);++i)
           {
               retValue[i-_beginPosition[index]]=_info[i,2];
           }
           return retValue;
       }
       #endregion
    }
}
