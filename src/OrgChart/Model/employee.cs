/*
 * Holds one employee row for Commn, which maps each private field to the column of the same name.
 * Search converts each value with Convert.ChangeType and skips NULL columns, so rssj needs a value
 * convertible to DateTime or stays at its default. NonSearch leaves id out of inserts and uses it
 * as the update key.
 */
using System;

namespace Model
{
    /// <summary>An employee (table employee): staff number num, department mart, position msrid, date of entry rssj.</summary>
    public class employee
    {
        private int id;
        private string num;
        private string name;
        private string mart;
        private string msrid;
        private DateTime rssj;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Num
        {
            get { return num; }
            set { num = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Mart
        {
            get { return mart; }
            set { mart = value; }
        }

        public string Msrid
        {
            get { return msrid; }
            set { msrid = value; }
        }

        public DateTime Rssj
        {
            get { return rssj; }
            set { rssj = value; }
        }
    }
}
