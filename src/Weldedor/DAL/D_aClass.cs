/*
 * Runs the SQL for the article-class tree and the title styles through SqlHelper, with values
 * bound as @p0, @p1 and so on. Both list methods use one query sorted by ParentID and then
 * ClassID, so the children of each parent come together in ClassID order. Add and update take a
 * four-string array in the order ClassName, ParentID, EnableAdd, EnableIP, and they stamp
 * lastUpdate with the current local time as text.
 */
using System;
using System.Data;
using Weldedor.Model;

namespace Weldedor.DAL
{
    /// <summary>The article classes (table T_aClass), a tree by ParentID; the title styles (T_TitleCss).</summary>
    public class D_aClass
    {
        private const string List = "select * from T_aClass order by ParentID, ClassID";

        public DataTable GetClassDataTable()
        {
            return SqlHelper.Table(List);
        }

        public DataSet GetClassDataSet()
        {
            return SqlHelper.Set(List);
        }

        public DataTable GetTitleCss()
        {
            return SqlHelper.Table("select * from T_TitleCss");
        }

        public T_aClass GetClassObject(string ClassID)
        {
            // Row gives null when no class has this id, and Fill then returns null as well.
            return SqlHelper.Fill<T_aClass>(SqlHelper.Row("select * from T_aClass where ClassID=@p0", ClassID));
        }

        public string GetClassName(string ClassID)
        {
            // When no class has this id the scalar is null, and Convert.ToString turns it into an
            // empty string.
            return Convert.ToString(SqlHelper.Scalar("select ClassName from T_aClass where ClassID=@p0", ClassID));
        }

        /// <summary>The classes of this name.</summary>
        public int check(string ClassName)
        {
            return Convert.ToInt32(SqlHelper.Scalar("select count(*) from T_aClass where ClassName=@p0", ClassName));
        }

        /// <summary>The other classes of this name.</summary>
        public int check(string ClassName, string ClassID)
        {
            // Leaving out the class's own row means a rename that keeps the same name counts 0.
            return Convert.ToInt32(SqlHelper.Scalar("select count(*) from T_aClass where ClassName=@p0 and ClassID<>@p1", ClassName, ClassID));
        }

        /// <summary>Msg: ClassName, ParentID, EnableAdd, EnableIP.</summary>
        public bool addaClass(string[] Msg)
        {
            return SqlHelper.Execute("insert into T_aClass (ClassName, ParentID, EnableAdd, EnableIP, lastUpdate) values (@p0,@p1,@p2,@p3,@p4)",
                Msg[0], Msg[1], Msg[2], Msg[3], DateTime.Now.ToString()) > 0;
        }

        /// <summary>Msg: ClassName, ParentID, EnableAdd, EnableIP.</summary>
        public bool UpdateClass(string[] Msg, string ClassID)
        {
            return SqlHelper.Execute("update T_aClass set ClassName=@p0, ParentID=@p1, EnableAdd=@p2, EnableIP=@p3, lastUpdate=@p4 where ClassID=@p5",
                Msg[0], Msg[1], Msg[2], Msg[3], DateTime.Now.ToString(), ClassID) > 0;
        }

        public void delete(string ClassID)
        {
            SqlHelper.Execute("delete from T_aClass where ClassID=@p0", ClassID);
        }

        /// <summary>1 when articles may be added to the class, else 0.</summary>
        public int IsAddNews(string ClassID)
        {
            // When no class has this id the scalar is null, and Convert.ToInt32 turns it into 0.
            return Convert.ToInt32(SqlHelper.Scalar("select EnableAdd from T_aClass where ClassID=@p0", ClassID));
        }
    }
}
