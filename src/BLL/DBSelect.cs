/*
 * Assembles SQL SELECT statements as plain text from caller-supplied table names, column
 * expressions, WHERE conditions and an optional ORDER BY column. It then either returns that text
 * or passes it to a CBase method from the DAL namespace that runs it. Every public method follows
 * the same pipeline: join the table names, join the column list, join the conditions with " and ",
 * pick a statement shape from whether conditions and an order column are present, then hand off.
 * The methods share no state; they differ in the table-list separator, whether ordering is offered
 * and which CBase call receives the text. Each piece is inserted verbatim, so callers must pass
 * text that already reads as valid SQL where it lands.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using DAL;


namespace BLL
{
	/// <summary>
	/// A holder for static query-building helpers with no fields, so its methods can be called in
	/// any order without any setup.
	/// </summary>
	public class DBSelect
	{
		/// <summary>
		/// Nothing needs constructing, because every other member is static and an instance would
		/// carry no state.
		/// </summary>
		public DBSelect()
		{
		}

        /// <summary>
        /// Returns the assembled statement text without running it. Example: tables {"A","B"},
        /// columns {"x","y"} and conditions {"a=1","b=2"} give "Select x,y from A,B where a=1 and
        /// b=2". A null array throws NullReferenceException on Length. An empty array leaves its
        /// joined string empty, and trimming one character from that makes Substring throw
        /// ArgumentOutOfRangeException. ArrCondition may be null or empty; in either case no where
        /// clause is added.
        /// </summary>
        public static string GetSqlByCondition(string[] strTablename, string[] ArrContent, ArrayList ArrCondition)
        {
            // Each accumulator starts empty, so the later emptiness test on strCondition can tell
            // "no conditions" apart from a clause that was built.
            string strcontent = "";
            string strtable = "";
            string strCondition = "";
            string SqlStr = "";

            //读取TablName
            for (int i = 0; i < strTablename.Length; i++)
            {
                // Unlike the other methods, this one separates names with a bare comma, so the
                // trim below removes exactly one character. Changing the separator means changing
                // that count too. A null element adds nothing but its comma.
                strtable += System.Convert.ToString(strTablename[i]) + ",";
            }
            // Removes the single trailing comma, so "A,B," becomes "A,B".
            strtable = strtable.Substring(0, strtable.Length - 1);
            //读取所要输出列字段列表
            for (int i = 0; i < ArrContent.Length; i++)
            {
                strcontent += System.Convert.ToString(ArrContent[i]) + ",";
            }
            // The same one-character trim is applied to the column list, so "x,y," becomes "x,y".
            strcontent = strcontent.Substring(0, strcontent.Length - 1);
            //读取条件列表
            if (ArrCondition != null)
            {
                // The ArrayList is walked through its enumerator. Each element, whatever its type,
                // is turned into text with Convert.ToString and appended, followed by " and ".
                IEnumerator textEnum = ArrCondition.GetEnumerator();
                while (textEnum.MoveNext())
                {
                    // Every element gets the suffix, including the last one, which is why the
                    // final five characters are cut below.
                    strCondition += System.Convert.ToString(textEnum.Current) + " and ";
                }

                //将最后的 and 去掉
                if (strCondition.Length > 0)
                {
                    // " and " is five characters long, so "a=1 and b=2 and " becomes "a=1 and
                    // b=2". The length guard skips the cut when the list held no elements, since
                    // Substring would otherwise get a negative length.
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }


            }

            // An empty string here means either a null list or an empty one; both produce a
            // statement with no where clause.
            if (strCondition != "")
            {

                SqlStr = "Select " + strcontent + " from " + strtable
                    + " where " + strCondition;

            }

            else
            {

                SqlStr = "Select " + strcontent + " from " + strtable;
            }

            // The caller receives the text only; nothing is executed here.
            return SqlStr;
        }

		/// <summary>
		/// Builds a statement against one table, which is passed as a single string and not joined.
		/// It returns whatever reader CBase.ExecuteReader gives for that statement. Example: table
		/// "T", columns {"id","name"} and conditions {"id&gt;5"} give "Select id , name from T
		/// where id&gt;5". ArrContent must be non-null and non-empty, for the same Substring reason
		/// as in GetSqlByCondition.
		/// </summary>
		public static IDataReader SeletTable(string strTablename,string[]ArrContent,ArrayList ArrCondition)
		{
			string strcontent = "";
			string strCondition = "";
			string SqlStr = "";
			
			//读取所要输出列字段列表
			for(int i=0;i<ArrContent.Length;i++)
			{
				// Here the separator is " , " with spaces, three characters long, so the trim that
				// follows removes three: "id , name , " becomes "id , name".
				strcontent += System.Convert.ToString (ArrContent[i]) + " , ";
			}

			//将strcontent最后面的，去掉
			strcontent = strcontent.Substring(0,strcontent.Length-3);


			//读取条件列表
			if (ArrCondition != null)
			{
				// Conditions are joined exactly as in GetSqlByCondition, and the text of each is
				// used as-is.
				IEnumerator textEnum = ArrCondition.GetEnumerator();
				while (textEnum.MoveNext())
				{
					strCondition += System.Convert.ToString(textEnum.Current) + " and ";
				}

				//将最后的 and 去掉
                if (strCondition.Length > 0)
                {
                    // Cuts the final five-character " and ". The cut is skipped for an empty list
                    // so that Substring is not given a negative length.
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }

				
			}
          else
            {
                strCondition = "";
            }
			
			
			// Chooses between the two possible statement shapes; this method offers no ordering.
			if(strCondition!="")
           {

               SqlStr = "Select " + strcontent + " from " + strTablename
                   + " where " + strCondition;
              
			}
            
			else
			{

               SqlStr = "Select " + strcontent + " from " + strTablename;
              
            }

            // CBase produces the reader from the finished text; this method neither reads from it
            // nor closes it.
            return CBase.ExecuteReader(SqlStr);
		}


        /// <summary>
        /// Builds the statement the same way as the single-table SeletTable. The text goes to
        /// CBase.myDataTable, so a DataTable comes back instead of a reader.
        /// </summary>
        public static DataTable SeletView(string strTablename, string[] ArrContent, ArrayList ArrCondition)
        {
            string strcontent = "";
            string strCondition = "";
            string SqlStr = "";

            //读取所要输出列字段列表
            for (int i = 0; i < ArrContent.Length; i++)
            {
                // The three-character separator is used again, and the trim after the loop depends
                // on that length.
                strcontent += System.Convert.ToString(ArrContent[i]) + " , ";
            }

            //将strcontent最后面的，去掉
            strcontent = strcontent.Substring(0, strcontent.Length - 3);


            //读取条件列表
            if (ArrCondition != null)
            {
                // Each condition is appended with the " and " suffix, whatever its element type.
                IEnumerator textEnum = ArrCondition.GetEnumerator();
                while (textEnum.MoveNext())
                {
                    strCondition += System.Convert.ToString(textEnum.Current) + " and ";
                }

                //将最后的 and 去掉
                if (strCondition.Length > 0)
                {
                    // Removes the trailing five-character " and ", leaving only the joined
                    // conditions.
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }


            }
            else
            {
                strCondition = "";
            }


            if (strCondition != "")
            {

                SqlStr = "Select " + strcontent + " from " + strTablename
                    + " where " + strCondition;

            }

            else
            {

                SqlStr = "Select " + strcontent + " from " + strTablename;

            }

            // CBase.myDataTable receives the finished statement, and its result is returned
            // unchanged.
            return CBase.myDataTable(SqlStr);
        }


        /// <summary>
        /// Adds optional ordering to the single-table DataTable query. When strOrder is null or
        /// empty, the statement is identical to the one the three-argument SeletView builds.
        /// Otherwise " ORDER BY ", strOrder, and ASC or DESC from OrderMethod are appended after
        /// any where clause. Example: table "T", columns {"id"}, no conditions, strOrder "id" and
        /// bOrder false give "Select id from T ORDER BY id DESC".
        /// </summary>
        public static DataTable SeletView(string strTablename, string[] ArrContent, ArrayList ArrCondition,string strOrder,bool bOrder)
        {
            string strcontent = "";
            string strCondition = "";
            string SqlStr = "";

            //读取所要输出列字段列表
            for (int i = 0; i < ArrContent.Length; i++)
            {
                strcontent += System.Convert.ToString(ArrContent[i]) + " , ";
            }

            //将strcontent最后面的，去掉
            strcontent = strcontent.Substring(0, strcontent.Length - 3);


            //读取条件列表
            if (ArrCondition != null)
            {
                IEnumerator textEnum = ArrCondition.GetEnumerator();
                while (textEnum.MoveNext())
                {
                    strCondition += System.Convert.ToString(textEnum.Current) + " and ";
                }

                //将最后的 and 去掉
                if (strCondition.Length > 0)
                {
                    // A list with no elements leaves strCondition empty here, which selects the
                    // shapes without a where clause below.
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }


            }
            else
            {
                strCondition = "";
            }


            if (strCondition != "")
            {
                // C# string equality handles null, so comparing a null strOrder with "" first does
                // not throw. Either value means no ORDER BY is added, and bOrder is then ignored.
                if (strOrder == "" || strOrder == null)
                {
                    SqlStr = "Select " + strcontent + " from " + strTablename
                        + " where " + strCondition;
                }
                else
                {
                    // SQL requires ORDER BY to follow WHERE, so it is appended after the condition
                    // text.
                    SqlStr = "Select " + strcontent + " from " + strTablename
                        + " where " + strCondition
                        + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }

            else
            {
                // With no conditions, the same null-or-empty test decides whether the bare select
                // gets an ORDER BY.
                if (strOrder == "" || strOrder == null)
                {
                    SqlStr = "Select " + strcontent + " from " + strTablename;
                }
                else
                {

                    // Example: strOrder "name" with bOrder true adds " ORDER BY name ASC".
                    SqlStr = "Select " + strcontent + " from " + strTablename
                        + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }

            // Whichever of the four shapes was chosen goes to CBase.myDataTable.
            return CBase.myDataTable(SqlStr);
        }

        //返回总的数据记录数
        public static int DataRows(string strTablename, string[] ArrContent, ArrayList ArrCondition)
        {
            // Builds the same select as the three-argument SeletView and returns the int that
            // CBase.isHavaData produces for it; CBase decides what that number means. The column
            // list still needs at least one entry, or the trim throws.
            string strcontent = "";
            string strCondition = "";
            string SqlStr = "";

            //读取所要输出列字段列表
            for (int i = 0; i < ArrContent.Length; i++)
            {
                // The three-character separator is trimmed by three characters after the loop.
                strcontent += System.Convert.ToString(ArrContent[i]) + " , ";
            }

            //将strcontent最后面的，去掉
            strcontent = strcontent.Substring(0, strcontent.Length - 3);


            //读取条件列表
            if (ArrCondition != null)
            {
                IEnumerator textEnum = ArrCondition.GetEnumerator();
                while (textEnum.MoveNext())
                {
                    // Conditions are joined with " and ", so every one of them must hold for a row
                    // to be covered.
                    strCondition += System.Convert.ToString(textEnum.Current) + " and ";
                }

                //将最后的 and 去掉
                if (strCondition.Length > 0)
                {
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }


            }
            else
            {
                strCondition = "";
            }


            // Conditions narrow the rows the statement covers; with none, the whole table is
            // covered.
            if (strCondition != "")
            {

                SqlStr = "Select " + strcontent + " from " + strTablename
                    + " where " + strCondition;

            }

            else
            {

                SqlStr = "Select " + strcontent + " from " + strTablename;

            }

            //返回数据记录数
            return CBase.isHavaData(SqlStr); 
        }


        /// <summary>
        /// Multi-table reader query with optional ordering. Table names are joined with " , " into
        /// a comma-separated FROM list, and no join predicate is generated. In SQL the tables are
        /// therefore combined as a cross product unless ArrCondition supplies the matching
        /// conditions. Example: tables {"A","B"}, columns {"A.id","B.v"}, conditions
        /// {"A.id=B.aid"}, strOrder "A.id" and bOrder true give "Select A.id , B.v from A , B where
        /// A.id=B.aid ORDER BY A.id ASC".
        /// </summary>
        public static IDataReader SeletTable(string[] strTablename, string[] ArrContent, ArrayList ArrCondition,string strOrder,bool bOrder)
        {
            string strcontent = "";
            string strtable = "";
            string strCondition = "";
            string SqlStr = "";

            //读取TablName
            for (int i = 0; i < strTablename.Length; i++)
            {
                // Both arrays use the three-character " , " separator, and each trim below removes
                // exactly that. So strTablename and ArrContent must each hold at least one
                // element.
                strtable += System.Convert.ToString(strTablename[i]) + " , ";
            }
            //将strtable最后面的，去掉
            strtable = strtable.Substring(0, strtable.Length - 3);

            //读取所要输出列字段列表
            for (int i = 0; i < ArrContent.Length; i++)
            {
                strcontent += System.Convert.ToString(ArrContent[i]) + " , ";
            }
            //将strcontent最后面的，去掉
            strcontent = strcontent.Substring(0, strcontent.Length - 3);


            //读取条件列表
            if (ArrCondition != null)
            {
                // Join conditions between the listed tables belong in this list, alongside any
                // filters.
                IEnumerator textEnum = ArrCondition.GetEnumerator();
                while (textEnum.MoveNext())
                {
                    strCondition += System.Convert.ToString(textEnum.Current) + " and ";
                }

                //将最后的 and 去掉
                if (strCondition.Length > 0)
                {
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }


            }




            // Four shapes follow, chosen by whether conditions and an order column are present.
            // OrderMethod supplies a direction only when strOrder is set.
            if (strCondition != "")
            {
                if (strOrder=="" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                        + " where " + strCondition;

                }
                else
                {
                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " where " + strCondition
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder); 
                }

            }

            else
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable;
                }
                else
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder); 
                }

            }


            // The reader from CBase.ExecuteReader is returned as-is.
            return CBase.ExecuteReader(SqlStr);
        }


        //多表多字段
        public static DataView SeletMutView(string[] strTablename, string[] ArrContent, ArrayList ArrCondition, string strOrder, bool bOrder)
        {
            // Builds the same multi-table, optionally ordered statement as the ordered SeletTable
            // and returns the DataView that CBase.myDataView gives for it.
            string strcontent = "";
            string strtable = "";
            string strCondition = "";
            string SqlStr = "";

            //读取TablName
            for (int i = 0; i < strTablename.Length; i++)
            {
                // Example: {"A","B"} becomes "A , B , ", which the three-character trim turns into
                // "A , B".
                strtable += System.Convert.ToString(strTablename[i]) + " , ";
            }
            //将strtable最后面的，去掉
            strtable = strtable.Substring(0, strtable.Length - 3);

            //读取所要输出列字段列表
            for (int i = 0; i < ArrContent.Length; i++)
            {
                strcontent += System.Convert.ToString(ArrContent[i]) + " , ";
            }
            //将strcontent最后面的，去掉
            strcontent = strcontent.Substring(0, strcontent.Length - 3);


            //读取条件列表
            if (ArrCondition != null)
            {
                // Each condition becomes text through Convert.ToString before the " and " suffix
                // is added.
                IEnumerator textEnum = ArrCondition.GetEnumerator();
                while (textEnum.MoveNext())
                {
                    strCondition += System.Convert.ToString(textEnum.Current) + " and ";
                }

                //将最后的 and 去掉
                if (strCondition.Length > 0)
                {
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }


            }




            if (strCondition != "")
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                        + " where " + strCondition;

                }
                else
                {
                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " where " + strCondition
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }

            else
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable;
                }
                else
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }


            // Returns CBase.myDataView's result for the finished text.
            return CBase.myDataView(SqlStr);
        }

        //多表多字段
        public static DataSet SeletMutDS(string[] strTablename, string[] ArrContent, ArrayList ArrCondition, string strOrder, bool bOrder)
        {
            // Statement building here matches SeletMutView; only the final call differs, returning
            // the DataSet from CBase.myDataSet.
            string strcontent = "";
            string strtable = "";
            string strCondition = "";
            string SqlStr = "";

            //读取TablName
            for (int i = 0; i < strTablename.Length; i++)
            {
                strtable += System.Convert.ToString(strTablename[i]) + " , ";
            }
            //将strtable最后面的，去掉
            strtable = strtable.Substring(0, strtable.Length - 3);

            //读取所要输出列字段列表
            for (int i = 0; i < ArrContent.Length; i++)
            {
                strcontent += System.Convert.ToString(ArrContent[i]) + " , ";
            }
            //将strcontent最后面的，去掉
            strcontent = strcontent.Substring(0, strcontent.Length - 3);


            //读取条件列表
            if (ArrCondition != null)
            {
                IEnumerator textEnum = ArrCondition.GetEnumerator();
                while (textEnum.MoveNext())
                {
                    strCondition += System.Convert.ToString(textEnum.Current) + " and ";
                }

                //将最后的 and 去掉
                if (strCondition.Length > 0)
                {
                    // Trims the last " and ". With an empty ArrCondition this is skipped and no
                    // where clause is produced.
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }


            }




            if (strCondition != "")
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                        + " where " + strCondition;

                }
                else
                {
                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " where " + strCondition
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }

            else
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable;
                }
                else
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }


            // Passes the statement to CBase.myDataSet and returns its DataSet.
            return CBase.myDataSet(SqlStr);
        }
        /// <summary>
        /// Builds the same text as the ordered multi-table SeletTable, and that text reaches the
        /// same CBase.ExecuteReader call.
        /// </summary>
        public static IDataReader SeletMutSDR(string[] strTablename, string[] ArrContent, ArrayList ArrCondition, string strOrder, bool bOrder)
        {
            string strcontent = "";
            string strtable = "";
            string strCondition = "";
            string SqlStr = "";

            //读取TablName
            for (int i = 0; i < strTablename.Length; i++)
            {
                strtable += System.Convert.ToString(strTablename[i]) + " , ";
            }
            //将strtable最后面的，去掉
            strtable = strtable.Substring(0, strtable.Length - 3);

            //读取所要输出列字段列表
            for (int i = 0; i < ArrContent.Length; i++)
            {
                strcontent += System.Convert.ToString(ArrContent[i]) + " , ";
            }
            //将strcontent最后面的，去掉
            strcontent = strcontent.Substring(0, strcontent.Length - 3);


            //读取条件列表
            if (ArrCondition != null)
            {
                // Conditions are joined the same way as in every other method here.
                IEnumerator textEnum = ArrCondition.GetEnumerator();
                while (textEnum.MoveNext())
                {
                    strCondition += System.Convert.ToString(textEnum.Current) + " and ";
                }

                //将最后的 and 去掉
                if (strCondition.Length > 0)
                {
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }


            }




            if (strCondition != "")
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                        + " where " + strCondition;

                }
                else
                {
                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " where " + strCondition
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }

            else
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable;
                }
                else
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }

            // Returns the reader from CBase.ExecuteReader, as SeletTable does.
            return CBase.ExecuteReader(SqlStr);
        }
        /// <summary>
        /// Builds the same statement as SeletMutDS. The only difference is that the text goes to
        /// CBase.myDataSet1 rather than CBase.myDataSet, so any difference in the returned DataSet
        /// comes from CBase.
        /// </summary>
        public static DataSet SeletMutDS1(string[] strTablename, string[] ArrContent, ArrayList ArrCondition, string strOrder, bool bOrder)
        {
            string strcontent = "";
            string strtable = "";
            string strCondition = "";
            string SqlStr = "";

            //读取TablName
            for (int i = 0; i < strTablename.Length; i++)
            {
                strtable += System.Convert.ToString(strTablename[i]) + " , ";
            }
            //将strtable最后面的，去掉
            strtable = strtable.Substring(0, strtable.Length - 3);

            //读取所要输出列字段列表
            for (int i = 0; i < ArrContent.Length; i++)
            {
                strcontent += System.Convert.ToString(ArrContent[i]) + " , ";
            }
            //将strcontent最后面的，去掉
            strcontent = strcontent.Substring(0, strcontent.Length - 3);


            //读取条件列表
            if (ArrCondition != null)
            {
                // Each element is appended with the " and " suffix, which is removed from the last
                // one below.
                IEnumerator textEnum = ArrCondition.GetEnumerator();
                while (textEnum.MoveNext())
                {
                    strCondition += System.Convert.ToString(textEnum.Current) + " and ";
                }

                //将最后的 and 去掉
                if (strCondition.Length > 0)
                {
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }


            }




            if (strCondition != "")
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                        + " where " + strCondition;

                }
                else
                {
                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " where " + strCondition
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }

            else
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable;
                }
                else
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }
            // Returns what CBase.myDataSet1 builds from the statement.
            return CBase.myDataSet1(SqlStr);
        }


        //多表多字段
        public static DataTable SeletDataTable(string[] strTablename, string[] ArrContent, ArrayList ArrCondition, string strOrder, bool bOrder)
        {
            // Multi-table form of the ordered SeletView: the statement is built as in
            // SeletMutView, and the DataTable from CBase.myDataTable is returned.
            string strcontent = "";
            string strtable = "";
            string strCondition = "";
            string SqlStr = "";

            //读取TablName
            for (int i = 0; i < strTablename.Length; i++)
            {
                strtable += System.Convert.ToString(strTablename[i]) + " , ";
            }
            //将strtable最后面的，去掉
            strtable = strtable.Substring(0, strtable.Length - 3);

            //读取所要输出列字段列表
            for (int i = 0; i < ArrContent.Length; i++)
            {
                strcontent += System.Convert.ToString(ArrContent[i]) + " , ";
            }
            //将strcontent最后面的，去掉
            strcontent = strcontent.Substring(0, strcontent.Length - 3);


            //读取条件列表
            if (ArrCondition != null)
            {
                // Condition text is inserted as-is between " and " separators.
                IEnumerator textEnum = ArrCondition.GetEnumerator();
                while (textEnum.MoveNext())
                {
                    strCondition += System.Convert.ToString(textEnum.Current) + " and ";
                }

                //将最后的 and 去掉
                if (strCondition.Length > 0)
                {
                    // Cuts the final five-character " and ", but only when at least one element
                    // was appended.
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }


            }




            if (strCondition != "")
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                        + " where " + strCondition;

                }
                else
                {
                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " where " + strCondition
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }

            else
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable;
                }
                else
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }

            // CBase.myDataTable receives the finished statement, and its result is returned.
            return CBase.myDataTable(SqlStr);
        }

        /// <summary>
        /// Another multi-table method that returns a reader; its statement text and its
        /// CBase.ExecuteReader call match those of SeletMutSDR.
        /// </summary>
        public static IDataReader SeletSqlDataReader(string[] strTablename, string[] ArrContent, ArrayList ArrCondition, string strOrder, bool bOrder)
        {
            string strcontent = "";
            string strtable = "";
            string strCondition = "";
            string SqlStr = "";

            //读取TablName
            for (int i = 0; i < strTablename.Length; i++)
            {
                strtable += System.Convert.ToString(strTablename[i]) + " , ";
            }
            //将strtable最后面的，去掉
            strtable = strtable.Substring(0, strtable.Length - 3);

            //读取所要输出列字段列表
            for (int i = 0; i < ArrContent.Length; i++)
            {
                strcontent += System.Convert.ToString(ArrContent[i]) + " , ";
            }
            //将strcontent最后面的，去掉
            strcontent = strcontent.Substring(0, strcontent.Length - 3);


            //读取条件列表
            if (ArrCondition != null)
            {
                // Conditions are gathered here; a null ArrCondition skips this block and leaves
                // strCondition empty.
                IEnumerator textEnum = ArrCondition.GetEnumerator();
                while (textEnum.MoveNext())
                {
                    strCondition += System.Convert.ToString(textEnum.Current) + " and ";
                }

                //将最后的 and 去掉
                if (strCondition.Length > 0)
                {
                    strCondition = strCondition.Substring(0, strCondition.Length - 5);
                }


            }




            if (strCondition != "")
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                        + " where " + strCondition;

                }
                else
                {
                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " where " + strCondition
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }

            else
            {
                if (strOrder == "" || strOrder == null)
                {

                    SqlStr = "Select " + strcontent + " from " + strtable;
                }
                else
                {

                    SqlStr = "Select " + strcontent + " from " + strtable
                                               + " ORDER BY " + strOrder + " " + OrderMethod(bOrder);
                }

            }

            // Returns the reader that CBase.ExecuteReader gives for the finished statement.
            return CBase.ExecuteReader(SqlStr);
        }


		#region 排序方法
		/// <summary>
		/// 排序方法
		/// </summary>
		/// <param name="bOrder">True---ASC,反之--DESC</param>
		/// <returns></returns>
		private static string OrderMethod(bool bOrder)
		{
			//若bOrder=true 为正序(ASC)  否则为倒序(DESC)

			if (bOrder == true)
				return "ASC";
			// Any false value selects descending order, and true returns "ASC" above, so the
			// result is always one of those two keywords. Callers place it right after the order
			// column.
			return "DESC";
		}

		#endregion



	}


}
