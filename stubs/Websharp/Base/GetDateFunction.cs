// A replacement for the outside library Websharp, written from its callers: SQL Server's getdate()
// for the SQL that the callers write, registered on every SQLite connection.
using System;
using Mono.Data.Sqlite;

namespace Websharp.Base
{
    [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal class GetDateFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
