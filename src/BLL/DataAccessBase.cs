/*
 * Runs stored procedures through DAL.DBCommand for derived classes. Each helper creates a new
 * DBCommand, runs the named procedure, disposes the command, and returns a result based on the
 * success flag. The fields mbSuccess and mdtResult are overwritten by every call, so they hold
 * only the latest outcome.
 */
using System;
using System.Data;
using System.Collections;
using DAL;

namespace BLL
{
	public class DataAccessBase
	{
    #region 常數定義--變數名稱
    /// <summary>
    /// Key the bool-returning helpers add to the caller's parameter table, always with value "0".
    /// </summary>
    protected const string FLAG = "0:Flag";
		#endregion

    #region 變數宣告
    protected bool mbSuccess;
		protected DataTable mdtResult;
		protected DBCommand mDba;
		#endregion 變數宣告

    #region 建構式
    public DataAccessBase()
		{
    }
    #endregion

    #region 編號為0 的 SP只有回傳一個Table，參數只有SP名稱
    public DataTable ExeSpReturnTable(string parStoredProcedure)
    {
      mDba = new DBCommand();
			mDba.ExecSpRecord(parStoredProcedure, out mbSuccess, out mdtResult);
			mDba.Dispose();

      // A failed call returns null instead of mdtResult, so callers must check for null.
      if ( mbSuccess)
      {
        return mdtResult;
      }
      else
      {
        return null;
      }
    }
    #endregion
    #region 編號為1 的 SP 多回傳一個Table，多一個參數，其餘與上式相同
    protected System.Data.DataTable ExeSpReturnTable(Hashtable parCommand, string parStoredProcedure)
		{
			mDba = new DAL.DBCommand();
      mDba.ExecSpRecord(parCommand, parStoredProcedure, out mbSuccess, out mdtResult);
			mDba.Dispose();
      if ( mbSuccess )
      {
        return mdtResult;
      }
			else
			{
				return null;
			}
		}
    #endregion
    #region 編號為2的SP指只回傳boolean
    protected bool ExeSpReturnbool(Hashtable parCommand, string parStoredProcedure)
		{
			mDba = new DBCommand();
      // Hashtable.Add throws if FLAG is already present, and the key stays in the caller's table
      // afterwards, so a table cannot be passed to a second call.
      parCommand.Add(FLAG, "0");
			mDba.ExecSpNonRec(parCommand, parStoredProcedure, out mbSuccess);
			mDba.Dispose();

			return mbSuccess;
		}
    #endregion    
    #region 編號為3的SP回傳true or False和另一個hashtable
    protected Boolean ExeSpReboolAndHashTable(Hashtable parCommand, string parStoredProcedure, out Hashtable parOutHash)
    {
      mDba = new DBCommand();
      parCommand.Add(FLAG, "0");
      mDba.ExecSpReturn(parCommand, parStoredProcedure, out mbSuccess,out parOutHash);
      mDba.Dispose();

      return mbSuccess;
    }
    #endregion
  }
}
