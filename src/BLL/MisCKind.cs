/*
 * Maps the CKind info stored procedures onto the base helpers. Add and Update return the success
 * flag, and GetAll and GetOne return a table, or null on failure.
 */
using System.Data;
using System.Collections;

namespace BLL
{
	public class MisCKind:DataAccessBase
	{
    #region 固定的內容
    private const string SP_tblMisCkindInfo_ADD = "SP_tblMisCkindInfo_Add";
    private const string SP_tblMisCkindInfo_UPDATE = "SP_tblMisCkindInfo_Modify";
    private const string SP_tblMisCkindInfo_GETALL = "SP_tblMisCkindInfo_GetAll";
    private const string SP_tblMisCkindInfo_GETONE = "SP_tblMisCkindInfo_GetOne";
    #endregion
    public MisCKind()
		{
		}
    /// <summary>
    /// The Command table gains the FLAG key during this call, so reusing it for another Add or
    /// Update throws.
    /// </summary>
    public bool Add(Hashtable Command)
    {
      return ExeSpReturnbool(Command, SP_tblMisCkindInfo_ADD);
    }
    public bool Update(Hashtable Command)
    {
      return ExeSpReturnbool(Command, SP_tblMisCkindInfo_UPDATE);
    }
    public DataTable GetAll()
    {
      return ExeSpReturnTable(SP_tblMisCkindInfo_GETALL);
    }
    public DataTable GetOne(string ckind)
    {
      Hashtable Command = new Hashtable();
      // GetOne builds its own parameter table, so "CKind" is the only parameter sent.
      Command.Add("CKind", ckind);
      return ExeSpReturnTable(Command, SP_tblMisCkindInfo_GETONE);
    }
  }

}
