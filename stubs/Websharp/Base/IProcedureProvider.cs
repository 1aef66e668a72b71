// A replacement for the outside library Websharp, written from its callers: on SQLite, which has no
// stored procedures, the application supplies the body of each procedure it calls by name.
namespace Websharp.Base
{
    /// <summary>
    /// Gives the SQLite statements that do the work of a stored procedure, for the parameters of one call.
    /// The statements use the call's parameter names (@name); a name the call does not give is NULL.
    /// Returns null when the procedure does not exist.
    /// </summary>
    public interface IProcedureProvider
    {
        string GetProcedureText(string procedureName, QueryParameterCollection parameters);
    }
}
