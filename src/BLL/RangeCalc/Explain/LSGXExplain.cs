/*
 * Holds lookup tables that turn codes into their meanings, each read from the database into an
 * array of code and meaning rows. clsLSGXExplain and clsXXLBExplain keep one static cache and
 * reload it on demand. They answer a code with its exact meaning or, failing that, with the
 * meanings of all longer codes that start with it. clsXXExplain keeps its own rows per instance,
 * read from a year-specific table when it is constructed, and also returns the OID stored with a
 * code. A year goes into a table name only after clsTableSuffixCheck.IsSafe accepts it.
 */
using System;
using CommonLib;
using System.Data;
using DataAcc;

namespace BLL.RangeCalc.Explain
{
	/// <summary>
	/// LSGXExplain 的摘要说明。
	/// </summary>
	public class clsLSGXExplain
	{
      /// <summary>
      /// Static, so the cache is shared by all instances. FreeMem on one instance clears it for
      /// every instance, and the next lookup loads it again.
      /// </summary>
      private static string [,] _info=null;

       /// <summary>
       /// Loads at construction so the first lookup does not pay for it; later instances find the
       /// cache already filled.
       /// </summary>
       public clsLSGXExplain()
		{
            LoadInfo();
		}

       public void LoadInfo()
       {
           OleDataAcc dataAcc=null;
           System.Data.IDataReader reader=null;
           // Returns at once when the cache is filled, which keeps the LoadInfo call at the start
           // of each lookup cheap.
           if(_info != null)
           {
               return; 
           }
     
           try
           {
               int rowCount=0;
               int counter=0;
               dataAcc=new OleDataAcc(ConstString.GetConnectString());
               rowCount=System.Convert.ToInt32(dataAcc.GetOnlyOneValue("SELECT COUNT(0) FROM T_LSGX"));
               _info=new string[rowCount,2];
               // Ordered by code so rows sharing a prefix are contiguous, which the prefix pass in
               // GetExplainByCode relies on.
               reader=dataAcc.GetDataReader("SELECT PLSGXDM,PLSGXMC FROM T_LSGX ORDER BY PLSGXDM");
               while(reader.Read())
               {
                   _info[counter,0]=reader.GetString(0).Trim();
                   _info[counter,1]=reader.GetString(1).Trim();
                   counter=counter+1;
               }
           }
           catch(Exception ex)
           {
               // Dropping the partial array lets the next LoadInfo call try again.
               _info=null;
               clsManageException.ManageException(ex);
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
       public void FreeMem()
       {
           // Clears the static cache for every instance; the next lookup reloads it.
           _info=null;
       }

        #region GetExplainByCode
        /// <summary>
        /// 代码 --> 含义
        /// </summary>
        /// <param name="aCode">代码</param>
        /// <returns></returns>
        public string GetExplainByCode(string aCode)
        {
            // Reloads if FreeMem has cleared the cache.
            LoadInfo();
            int i = 0;
            // First pass looks for an exact code match; the length check only skips rows before
            // the full comparison.
            for (i = 0; i < _info.GetLength(0); ++i)
            {
                if (_info[i, 0].Length == aCode.Length)
                {
                    if (_info[i, 0] == aCode)
                    {
                        return _info[i, 1];
                    }
                }
            }

            // The second pass runs only when no code matched exactly. It joins the meanings of all
            // longer codes beginning with aCode, each followed by a space. Codes 0101 (A), 0102
            // (B) and 0201 (C) with aCode 01 give "A B ", stopping at 0201. An empty aCode matches
            // every non-empty code, and no match returns an empty string.
            string retValue = string.Empty;
            for (int j = 0; j < _info.GetLength(0); ++j)
            {
                if (_info[j, 0].Length > aCode.Length)
                {
                    if (_info[j, 0].Substring(0, aCode.Length) == aCode)
                    {
                        retValue = retValue + _info[j, 1] + " ";
                    }
                    else
                    {
                        // Once matches have begun, the first non-matching row ends the run, since
                        // the sort keeps all matches together.
                        if (retValue.Length > 0)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    if (retValue.Length > 0)
                    {
                        break;
                    }
                }
            }

            return retValue;
        }  
        #endregion
	}

    /// <summary>
    /// 表名后缀检查
    /// </summary>
    internal static class clsTableSuffixCheck
    {
        /// <summary>
        /// Accepts only a non-empty string of letters, digits and underscores, so the value can be
        /// appended to a table name such as T_XX_ plus the year. 2010 passes and 2010; fails.
        /// char.IsLetterOrDigit also accepts non-ASCII letters.
        /// </summary>
        public static bool IsSafe(string aSuffix)
        {
            if (string.IsNullOrEmpty(aSuffix))
            {
                return false;
            }
            foreach (char c in aSuffix)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// XXExplain 的摘要说明。
    /// </summary>
    public class clsXXExplain
    {
        /// <summary>
        /// Per-instance rows of code and meaning, with _oid parallel to them by row.
        /// </summary>
        private string[,] _info = null;
        private string[] _oid=null;
        public clsXXExplain(string aYear)
        {
            // Only the constructor calls LoadInfo, so the lookups search the rows read here.
            LoadInfo(aYear);
        }


        private void LoadInfo(string aYear)
        {
            OleDataAcc dataAcc = null;
            System.Data.IDataReader reader = null;
            if (_info != null)
            {
                return;
            }
            // A rejected year leaves _info null, and no query runs.
            if (!clsTableSuffixCheck.IsSafe(aYear))
            {
                return;
            }

            try
            {
                int rowCount = 0;
                int counter = 0;
                dataAcc = new OleDataAcc(ConstString.GetConnectString());
                rowCount = System.Convert.ToInt32(dataAcc.GetOnlyOneValue("SELECT COUNT(0) FROM T_XX_" + aYear));
                _info = new string[rowCount, 2];
                _oid = new string[rowCount];
                // Rows come in PDQDM order. The code lookups scan every row and return the first
                // match, so the order matters only when a code appears more than once.
                reader = dataAcc.GetDataReader("SELECT PXXDM,PXXMC,POID FROM T_XX_" + aYear + " ORDER BY PDQDM");
                while (reader.Read())
                {
                    _info[counter, 0] = reader.GetString(0).Trim();
                    _info[counter, 1] = reader.GetString(1).Trim();
                    _oid[counter] = reader.GetString(2).Trim();
                    counter = counter + 1;
                }
            }
            catch (Exception ex)
            {
                clsManageException.ManageException(ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                }
                if (dataAcc != null)
                {
                    dataAcc.Dispose();
                    dataAcc = null;
                }
            }
        }

        /// <summary>
        /// 释放内存
        /// </summary>
        public void FreeMem()
        {
            _info = null;
        }

        #region GetExplainByCode
        /// <summary>
        /// 代码 --> 含义
        /// </summary>
        /// <param name="aCode">代码</param>
        /// <returns></returns>
        public string GetExplainByCode(string aCode)
        {
            // Exact match only, with no prefix fallback; returns an empty string when no code
            // matches.
            for (int i = 0; i < _info.GetLength(0); ++i)
            {
                if (_info[i, 0].Length == aCode.Length)
                {
                    if (_info[i, 0] == aCode)
                    {
                        return _info[i, 1];
                    }
                }
            }
            return "";
        }
        #endregion

        #region GetOIDByCode
        /// <summary>
        /// 代码 --> OID
        /// </summary>
        /// <param name="aCode">代码</param>
        /// <returns></returns>
        public string GetOIDByCode(string aCode)
        {
            // Same exact search as GetExplainByCode, returning the OID from the same row of _oid.
            for (int i = 0; i < _info.GetLength(0); ++i)
            {
                if (_info[i, 0].Length == aCode.Length)
                {
                    if (_info[i, 0] == aCode)
                    {
                        return _oid[i];
                    }
                }
            }
            return "";
        }
        #endregion
    }

    /// <summary>
    /// XXLBExplain 的摘要说明。
    /// </summary>
    public class clsXXLBExplain
	{
        /// <summary>
        /// Static, so every instance shares one cache whatever year it was given. The first
        /// instance to load decides which T_XXLB table fills it, until FreeMem clears it.
        /// </summary>
        private static string [,] _info=null;
        private string _year = string.Empty;
		/// <summary>
		/// Stores the year before LoadInfo, which reads it to build the table name.
		/// </summary>
		public clsXXLBExplain(string year)
		{
            _year = year;
            LoadInfo();
		}

        public void LoadInfo()
        {
            OleDataAcc dataAcc=null;
            System.Data.IDataReader reader=null;
            if(_info!=null)
            {
                return;
            }
            // A year with characters other than letters, digits and underscore skips the load,
            // leaving _info null.
            if(!clsTableSuffixCheck.IsSafe(_year))
            {
                return;
            }
     
            try
            {
                int rowCount=0;
                int counter=0;
                dataAcc=new OleDataAcc(ConstString.GetConnectString());
                rowCount=System.Convert.ToInt32(dataAcc.GetOnlyOneValue("SELECT COUNT(0) FROM T_XXLB_"+ _year + ""));
                _info=new string[rowCount,2];
                // Code order keeps codes that share a prefix together for the prefix pass in
                // GetExplainByCode.
                reader=dataAcc.GetDataReader("SELECT PLBDM,PLBMC FROM T_XXLB_"+ _year + " ORDER BY PLBDM");
                while(reader.Read())
                {
                    _info[counter,0]=reader.GetString(0).Trim();
                    _info[counter,1]=reader.GetString(1).Trim();
                    counter=counter+1;
                }
            }
            catch(Exception ex)
            {
                _info=null;
                clsManageException.ManageException(ex);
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
        public void FreeMem()
        {
            _info=null;
        }

        #region GetExplainByCode
        /// <summary>
        /// 代码 --> 含义
        /// </summary>
        /// <param name="aCode">代码</param>
        /// <returns></returns>
        public string GetExplainByCode(string aCode)
        {
            // Same two-pass search as clsLSGXExplain.GetExplainByCode: an exact match first, then
            // the joined meanings of longer codes with this prefix.
            LoadInfo();
            int i=0;
            for(i=0;i<_info.GetLength(0);++i)
            {
                if(_info[i,0].Length==aCode.Length)
                {
                    if(_info[i,0]==aCode)
                    {
                        return _info[i,1];
                    }
                }
            }

            string retValue=string.Empty;
            for(int j=0;j<_info.GetLength(0);++j)
            {
                if(_info[j,0].Length>aCode.Length)
                {
                    if(_info[j,0].Substring(0,aCode.Length)==aCode)
                    {
                        retValue=retValue + _info[j,1] +" ";
                    }
                    else
                    {
                        if(retValue.Length>0)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    if(retValue.Length>0)
                    {
                        break;
                    }
                }
            }

            return retValue;
        }  
        #endregion
	}

    /// <summary>
	/// ZBExplain 的摘要说明。
	/// </summary>
    public class clsZBExplain
    {
        public clsZBExplain()
        {
        }
    }
}
