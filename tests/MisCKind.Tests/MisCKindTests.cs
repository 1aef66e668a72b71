/*
 * Tests the MisCKind business class, which takes each kind as a Hashtable mapping column names to
 * values. It runs against a fresh database whose connection string KindDb stores as
 * ConnectionString. Kind builds such a command table. The tests add, update and read kinds, check
 * that unknown or duplicate keys are refused, and check that Add writes an extra key into the
 * table it is given.
 */
using System.Collections;
using System.Linq;
using Example;
using Xunit;

namespace MisCKindTests
{
    /// <summary>A fresh database from src/MisCKind/schema.sql.</summary>
    public class KindDb
    {
        public KindDb()
        {
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(Db.Create("MisCKind")));
        }
    }

    public class MisCKindTests : IClassFixture<KindDb>
    {
        /// <summary>
        /// The fixture parameter is unused, but it must be requested so that xUnit creates KindDb,
        /// and with it the database, before the tests run.
        /// </summary>
        public MisCKindTests(KindDb db)
        {
        }

        private static Hashtable Kind(string ckind, string name)
        {
            Hashtable command = new Hashtable();
            command.Add("CKind", ckind);
            command.Add("CKindName", name);
            return command;
        }

        [Fact]
        public void AddModifyListAndGetOne()
        {
            BLL.MisCKind kinds = new BLL.MisCKind();
            Assert.True(kinds.Add(Kind("A1", "Toner")));
            Assert.True(kinds.Add(Kind("A2", "Paper")));
            Assert.True(kinds.Update(Kind("A2", "Paper A4")));
            Assert.Equal("Paper A4", kinds.GetOne("A2").Rows[0]["CKindName"]);
            Assert.Contains(kinds.GetAll().Rows.Cast<System.Data.DataRow>(), r => (string)r["CKind"] == "A1");
        }

        [Fact]
        public void UnknownOrDuplicateKindFails()
        {
            BLL.MisCKind kinds = new BLL.MisCKind();
            Assert.False(kinds.Update(Kind("ZZ", "none")));
            Assert.Empty(kinds.GetOne("ZZ").Rows);
            kinds.Add(Kind("B1", "Drum"));
            // A duplicate CKind is refused and leaves the first name untouched.
            Assert.False(kinds.Add(Kind("B1", "Drum again")));
            Assert.Equal("Drum", kinds.GetOne("B1").Rows[0]["CKindName"]);
        }

        [Fact]
        public void CommandTableGainsTheFlagAndCannotBeReused()
        {
            Hashtable command = Kind("C1", "Ink");
            BLL.MisCKind kinds = new BLL.MisCKind();
            Assert.True(kinds.Add(command));
            Assert.True(command.ContainsKey("0:Flag"));
            // The test expects reuse to throw ArgumentException, so each call needs a fresh table
            // from Kind.
            Assert.Throws<System.ArgumentException>(() => kinds.Update(command));
        }
    }
}
