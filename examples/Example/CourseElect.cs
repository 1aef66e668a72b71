/*
 * Sets up a term, a teacher, a lesson, its opening and a student in a fresh CourseElect database.
 * It then adds an election row for the student, authorizes it and prints the elections and the
 * student's lessons.
 */
using System;
using System.Data;
using BLL;
using Model;

namespace Example
{
    /// <summary>Example.exe CourseElect: a term, a teacher, a lesson opened in the term and a student; the student elects it.</summary>
    public static class CourseElectExample
    {
        public static void Run()
        {
            string file = Db.Create("CourseElect");
            Db.SetAppSetting("ConnectionString", Db.ConnectionString(file));
            // Class and student rows go in by plain SQL with explicit ids, so the student is stID
            // 1 in every later call.
            Db.Exec(file, "insert into T_class (classID,className) values (1,'Class 1'); insert into T_student (stID,stName,stRealName,classID,statusID) values (1,'amy','Amy',1,4)");

            new B_term().addTerm(new T_term { termName = "Spring 2024", termBeginTime = new DateTime(2024, 3, 1), termEndTime = new DateTime(2024, 7, 1), termOrder = 1 });
            // The term id is passed as the text "1", which relies on the new term being the first
            // row of its table.
            new B_term().updataTerm("1");
            // insert and InsertLessonOpen take positional string arrays, so each value's slot, not
            // a name, decides which field it fills.
            new B_teacher().insert(new[] { "wang", "pw", "Wang Li", "Dr", "1", "1", "", "", "", "", "", "", "2024-01-01", "", "0", "", "M", "4" });
            new B_lesson().addlesson(new T_lesson { lsName = "Databases", lsNum = "DB1", lsCredits = 3, lsPrice = 100, lsLength = 32, addDate = DateTime.Today, lsExpLength = 8 });
            new B_lessonOpen().InsertLessonOpen(new[] { "1", "1", "1", "2024-03-01", "", "", "", "", "", "", "", "1", "Databases (spring)", "", "1" });
            Console.WriteLine("term in use: " + new B_term().GetTerm());

            // the student elects the lesson opening; the admin authorizes the election
            Db.Exec(file, "insert into T_elect (stID,loID,authorized,electDate) values (1,1,0,'2024-03-02')");
            // The election row starts with authorized 0, so Auth acts on an election not yet
            // authorized.
            new B_elect().Auth("1", 1);
            int count = 0;
            foreach (DataRow row in new B_elect().GetAllElect(1, ref count, 10, 0).Tables[0].Rows)
                Console.WriteLine("elected: " + row["stRealName"] + " -> " + row["lsName"] + " (" + row["tcRealName"] + ", " + row["termName"] + ")");
            foreach (DataRow row in new B_student_E_lo().Get_Sercher("stID=1").Tables[0].Rows)
                Console.WriteLine("Amy's lesson: " + row["lsNum"] + " " + row["lsName"]);
        }
    }
}
