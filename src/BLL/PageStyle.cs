/*
 * Fetches one page of rows from SQL Server through stored procedures and builds the HTML pager bar
 * shown with that page. GetList copies PageSize and PageIndex from the query and calls
 * GetPageList, which also writes the total row count into TotalRecord. GetShowPageStr then reads
 * those three fields to work out the page count, build the links and jump box, and fill the
 * placeholders in PageString. GetList must therefore run before GetShowPageStr on the same
 * instance; otherwise TotalRecord keeps its constructor value of 0 and the "no records" pager is
 * produced. The label fields are overwritten in place while rendering, so one instance holds the
 * state for a single page render.
 */
using System;
using System.Text;
using System.Data;
using DAL;
using System.Data.SqlClient;

namespace BLL
{
    /// <summary>
    /// The public fields act both as settings a caller may change before rendering and as state
    /// that GetList and GetShowPageStr overwrite.
    /// </summary>
    public class PageStyle
    {
        /// <summary>
        /// 分页样式
        /// </summary>
        public string PageString;

        /// <summary>
        /// 页面全局URL前缀
        /// </summary>
        public string TurnUrlStr;

        /// <summary>
        /// 页面参数
        /// </summary>
        public string Parameters;

        /// <summary>
        /// 每页显示的条数
        /// </summary>
        public int PageSize;

        /// <summary>
        /// 当前页码
        /// </summary>
        public int PageIndex;

        /// <summary>
        /// 信息总数
        /// </summary>
        public int TotalRecord;

        /// <summary>
        /// 首页
        /// </summary>
        public string FirstStr;

        /// <summary>
        /// 上一页
        /// </summary>
        public string PrevStr;

        /// <summary>
        /// 下一页
        /// </summary>
        public string NextStr;

        /// <summary>
        /// 尾页
        /// </summary>
        public string LastStr;

        /// <summary>
        /// 没有任何信息显示字符
        /// </summary>
        public string NoRecord;

        /// <summary>
        /// 按钮上的字符
        /// </summary>
        public string ButtonStr;

        /// <summary>
        /// Page count, computed from TotalRecord and PageSize at the start of each GetShowPageStr
        /// call.
        /// </summary>
        private int TotalPage;
        /// <summary>
        /// HTML for the page-number input box, plus a GO link in styles other than "4"; style "1"
        /// clears it.
        /// </summary>
        private string TurnControl;
        /// <summary>
        /// HTML for the numbered page links; only style "2" fills it, and styles "1" and "4" clear
        /// it.
        /// </summary>
        private string PageNumber;
        /// <summary>
        /// Result of the last GetShowPageStr call, built by replacing the placeholders in
        /// PageString.
        /// </summary>
        private string ShowPageStr;

        /// <summary>
        /// 初始化分页的样式，并设置一些默认变量值
        /// </summary>
        /// <param name="Language">语言</param>
        public PageStyle(string Language)
        {
            // The comparison is exact and case-sensitive, so "en", null or any other value gets
            // the Chinese labels.
            if (Language == "EN")
            {
                // Each bracketed token is replaced in GetShowPageStr; a token removed from the
                // template simply disappears from the output.
                PageString = "Page&nbsp;[PageIndex]/[TotalPage]&nbsp;&nbsp;Info&nbsp;[PageSize]/[TotalRecord]&nbsp;&nbsp;[FirstStr]&nbsp;[PrevStr]&nbsp;[PageNumber]&nbsp;[NextStr]&nbsp;[LastStr]&nbsp;&nbsp;[TurnControl]";
                TurnUrlStr = "";
                PageSize = 20;
                PageIndex = 1;
                TotalRecord = 0;
                FirstStr = "<<";
                PrevStr = "<";
                NextStr = ">";
                LastStr = ">>";
                NoRecord = "Total 0";
                ButtonStr = " GO ";
                TotalPage = 0;
                TurnControl = "";
                PageNumber = "";
                ShowPageStr = "";
            }
            else
            {
                PageString = "第[PageIndex]页/共[TotalPage]页&nbsp;&nbsp;第每[PageSize]条/共[TotalRecord]条&nbsp;&nbsp;[FirstStr]&nbsp;[PrevStr]&nbsp;[PageNumber]&nbsp;[NextStr]&nbsp;[LastStr]&nbsp;&nbsp;[TurnControl]";
                TurnUrlStr = "";
                PageSize = 20;
                PageIndex = 1;
                TotalRecord = 0;
                FirstStr = "首页";
                PrevStr = "上一页";
                NextStr = "下一页";
                LastStr = "尾页";
                NoRecord = "共有 0 条信息";
                ButtonStr = "跳转";
                TotalPage = 0;
                TurnControl = "";
                PageNumber = "";
                ShowPageStr = "";
            }
        }
        /// <summary>
        /// 分页获取列表
        /// </summary>
        /// <param name="qp">普通查询对象</param>
        /// <returns>分页之后的列表</returns>
        public DataTable GetList(CommonQuery qp)
        {
            TotalRecord = 0;
            PageSize = qp.PageSize;
            PageIndex = qp.PageIndex;
            // The out argument is the TotalRecord field itself, so the count from GetPageList
            // lands directly in the state that GetShowPageStr reads.
            DataTable dt = GetPageList(qp, out TotalRecord);//获取当前页数据
            return dt;
        }
        /// <summary>
        /// 显示分页字符
        /// </summary>
        /// <param name="Style">分页样式</param>
        public string GetShowPageStr(string Style, int PlaceIn, int ShowNum)
        {
            // Ceiling division, for example 45 records at 20 per page gives (45 + 19) / 20 = 3
            // pages. A PageSize of 0 throws DivideByZeroException here.
            TotalPage = (TotalRecord + PageSize - 1) / PageSize;
            // The two clamps run in this order, so with no records (TotalPage 0) PageIndex is
            // first raised to 1 and then lowered to 0, and the template shows page 0 of 0.
            if (PageIndex < 1) { PageIndex = 1; }
            if (PageIndex > TotalPage) { PageIndex = TotalPage; }
            if (Style=="4")
            {
                // Style "4" renders only the input box; maxpage carries the page count for client
                // script, and the box is named txtPageGo like the one in the other branch.
                TurnControl = "<input value='" + PageIndex.ToString() + "' name='txtPageGo' maxpage='" + TotalPage + "' type='text'>";
            }
            else
            {
                // The GO link passes the value of the first element named txtPageGo to the page's
                // ExecSearch function, which is also the target of every other link built here.
                TurnControl = "<input value='" + PageIndex.ToString() + "' name='txtPageGo' maxpage='" + TotalPage + "' type='text'> <a href=\"javascript:\" id='pagehref' onclick=\"ExecSearch(document.getElementsByName('txtPageGo')[0].value)\">GO</a>";
            }            
            if (TotalRecord <= 0)
            {
                ShowPageStr = NoRecord;
            }
            else
            {
                if (TotalPage <= 1)
                {
                    ShowPageStr = "共有 " + TotalRecord.ToString() + " 条信息";

                    // With a single page in style "4", all four navigation buttons use the
                    // greyed-out images with no click handler.
                    if (Style == "4")
                    {
                        FirstStr = "<img src=\"../Image/img/pagination_dfirst.gif\" align=\"absmiddle\" hspace=\"3\" disabled=\"1\" class=\"imgfilter\" />";
                        PrevStr = "<img src=\"../Image/img/pagination_dprev.gif\" align=\"absmiddle\" hspace=\"3\" disabled=\"1\" class=\"imgfilter\" />";
                        NextStr = "<img src=\"../Image/img/pagination_dnext.gif\" align=\"absmiddle\" hspace=\"3\" disabled=\"1\" class=\"imgfilter\" />";
                        LastStr = "<img src=\"../Image/img/pagination_dlast.gif\" align=\"absmiddle\" hspace=\"3\" disabled=\"1\" class=\"imgfilter\" />";
                    }
                }
                else//分页数大于1
                {
                    if (Style=="4")
                    {
                        // In style "4", First/Prev are active only when not on page 1, and
                        // Next/Last only when not on the last page; each active image calls
                        // ExecSearch with its target page number.
                        if (PageIndex != 1)
                        {
                            FirstStr = "<img src=\"../Image/img/pagination_first.gif\" align=\"absmiddle\" hspace=\"3\" style=\"cursor:pointer;\" onclick=\"ExecSearch(1)\" />";
                            PrevStr = "<img src=\"../Image/img/pagination_prev.gif\" align=\"absmiddle\" hspace=\"3\" style=\"cursor:pointer;\" onclick=\"ExecSearch(" + Convert.ToString(PageIndex - 1) + ")\" />";
                        }
                        else
                        {
                            FirstStr = "<img src=\"../Image/img/pagination_dfirst.gif\" align=\"absmiddle\" hspace=\"3\" disabled=\"1\" class=\"imgfilter\" />";
                            PrevStr = "<img src=\"../Image/img/pagination_dprev.gif\" align=\"absmiddle\" hspace=\"3\" disabled=\"1\" class=\"imgfilter\" />";
                        }
                        if (PageIndex != TotalPage)
                        {
                            NextStr = "<img src=\"../Image/img/pagination_next.gif\" align=\"absmiddle\" hspace=\"3\" style=\"cursor:pointer;\" onclick=\"ExecSearch(" + Convert.ToString(PageIndex + 1) + ")\" />";
                            LastStr = "<img src=\"../Image/img/pagination_last.gif\" align=\"absmiddle\" hspace=\"3\" style=\"cursor:pointer;\" onclick=\"ExecSearch("+TotalPage+")\" />";
                        }
                        else
                        {
                            NextStr = "<img src=\"../Image/img/pagination_dnext.gif\" align=\"absmiddle\" hspace=\"3\" disabled=\"1\" class=\"imgfilter\" />";
                            LastStr = "<img src=\"../Image/img/pagination_dlast.gif\" align=\"absmiddle\" hspace=\"3\" disabled=\"1\" class=\"imgfilter\" />";
                        }
                    }
                    else
                    {
                        // Other styles wrap the current label text in an anchor. On page 1 or the
                        // last page the label stays plain, unlinked text. A second call on the
                        // same instance wraps the already-wrapped labels again.
                        if (PageIndex != 1)
                        {
                            FirstStr = "<a href=\"javascript:\" onclick=\"ExecSearch(1)\">" + FirstStr + "</a>";
                            PrevStr = "<a href=\"javascript:\" onclick=\"ExecSearch(" + Convert.ToString(PageIndex - 1) + ")\">" + PrevStr + "</a>";
                        }
                        if (PageIndex != TotalPage)
                        {
                            NextStr = "<a href=\"javascript:\" onclick=\"ExecSearch(" + Convert.ToString(PageIndex + 1) + ")\">" + NextStr + "</a>";
                            LastStr = "<a href=\"javascript:\" onclick=\"ExecSearch(" + TotalPage + ")\">" + LastStr + "</a>";
                        }
                    }                    
                }

                // Style "1" shows only the navigation labels: no numbered links and no jump input.
                if (Style == "1")
                {
                    PageNumber = "";
                    TurnControl = "";
                }
                // Style "2" shows a window of ShowNum page links, with the current page in bold
                // and unlinked.
                if (Style == "2")//第二种普通数字字符样式
                {
                    int iStartPageIndex = 0;
                    // PlaceIn is the 1-based slot the current page should occupy in the window. It
                    // becomes a 0-based offset here, and an out-of-range value falls back to
                    // offset 2. For example, PlaceIn 3 gives offset 2.
                    if (PlaceIn < 1 || PlaceIn > ShowNum)
                    {
                        PlaceIn = 2;
                    }
                    else
                    {
                        PlaceIn--;
                    }
                    string strNumber = "";
                    string strPageIndex = "";
                    // When every page fits in the window, all pages from 1 to TotalPage are
                    // listed; iStartPageIndex stays 0, so the number shown is just i.
                    if (TotalPage <= ShowNum)
                    {
                        for (int i = 1; i <= TotalPage; i++)
                        {
                            strPageIndex = Convert.ToString(iStartPageIndex + i);
                            if (PageIndex == iStartPageIndex + i)
                            {
                                strNumber = strNumber + "<b>" + strPageIndex + "</b>&nbsp;&nbsp;";
                            }
                            else
                            {
                                strNumber = strNumber + "<a href=\"javascript:\" onclick=\"ExecSearch(" + strPageIndex + ")\">[" + strPageIndex + "]</a>&nbsp;&nbsp;";
                            }
                        }
                    }
                    else
                    {
                        // Near the start, the window is pinned to pages 1..ShowNum. With ShowNum 5
                        // and offset 2, pages 1 and 2 both show 1..5.
                        if (PageIndex <= PlaceIn)
                        {
                            for (int i = 1; i <= ShowNum; i++)
                            {
                                strPageIndex = Convert.ToString(i);
                                if (PageIndex == i)
                                {
                                    strNumber = strNumber + "<b>" + strPageIndex + "</b>&nbsp;&nbsp;";
                                }
                                else
                                {
                                    strNumber = strNumber + "<a href=\"javascript:\" onclick=\"ExecSearch(" + strPageIndex + ")\">[" + strPageIndex + "]</a>&nbsp;&nbsp;";
                                }
                            }
                        }
                        else
                        {
                            // Near the end, the window is pinned to the last ShowNum pages. With
                            // TotalPage 10, ShowNum 5 and offset 2, the threshold is 10 - 5 + 2 +
                            // 1 = 8, so page 9 shows 6..10.
                            if (PageIndex >= (TotalPage - ShowNum + PlaceIn + 1))
                            {
                                iStartPageIndex = TotalPage - ShowNum + 1;
                                for (int i = iStartPageIndex; i <= TotalPage; i++)
                                {
                                    if (i > TotalPage)
                                    {
                                        break;
                                    }
                                    strPageIndex = Convert.ToString(i);
                                    if (PageIndex == i)
                                    {
                                        strNumber = strNumber + "<b>" + strPageIndex + "</b>&nbsp;&nbsp;";
                                    }
                                    else
                                    {
                                        strNumber = strNumber + "<a href=\"javascript:\" onclick=\"ExecSearch(" + strPageIndex + ")\">[" + strPageIndex + "]</a>&nbsp;&nbsp;";
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise the window starts offset pages before the current one.
                                // With the same numbers, page 6 shows 4, 5, 6, 7, 8.
                                for (int i = (PageIndex - PlaceIn); i < (PageIndex - PlaceIn + ShowNum); i++)
                                {
                                    strPageIndex = Convert.ToString(i);
                                    if (i == PageIndex)
                                    {
                                        strNumber = strNumber + "<b>" + strPageIndex + "</b>&nbsp;&nbsp;";
                                    }
                                    else
                                    {
                                        strNumber = strNumber + "<a href=\"javascript:\" onclick=\"ExecSearch(" + strPageIndex + ")\">[" + strPageIndex + "]</a>&nbsp;&nbsp;";
                                    }
                                }
                            }
                        }
                    }
                    PageNumber = strNumber;
                }   
     
                // Style "4" shows no numbered links, only the image buttons and the input box. Any
                // style value other than "1", "2" or "4" leaves PageNumber as it was, which is
                // empty after construction.
                if (Style == "4")
                {
                    PageNumber = "";
                }
            }

            // Assembly always starts from the template, so the numeric tokens are filled on every
            // path, including the zero-record one.
            ShowPageStr = PageString;
            ShowPageStr = ShowPageStr.Replace("[PageIndex]", PageIndex.ToString());
            ShowPageStr = ShowPageStr.Replace("[TotalPage]", TotalPage.ToString());
            ShowPageStr = ShowPageStr.Replace("[PageSize]", PageSize.ToString());
            ShowPageStr = ShowPageStr.Replace("[TotalRecord]", TotalRecord.ToString());
            // Style "4" inserts the pieces as they are. The other styles put four non-breaking
            // spaces before each piece to spread the bar out.
            if (Style == "4")
            {
                ShowPageStr = ShowPageStr.Replace("[FirstStr]", FirstStr);
                ShowPageStr = ShowPageStr.Replace("[PrevStr]", PrevStr);
                ShowPageStr = ShowPageStr.Replace("[NextStr]", NextStr);
                ShowPageStr = ShowPageStr.Replace("[LastStr]", LastStr);
                ShowPageStr = ShowPageStr.Replace("[TurnControl]", TurnControl);
                ShowPageStr = ShowPageStr.Replace("[PageNumber]", PageNumber);
            }
            else
            {
                ShowPageStr = ShowPageStr.Replace("[FirstStr]", "&nbsp;&nbsp;&nbsp;&nbsp;" + FirstStr);
                ShowPageStr = ShowPageStr.Replace("[PrevStr]", "&nbsp;&nbsp;&nbsp;&nbsp;" + PrevStr);
                ShowPageStr = ShowPageStr.Replace("[NextStr]", "&nbsp;&nbsp;&nbsp;&nbsp;" + NextStr);
                ShowPageStr = ShowPageStr.Replace("[LastStr]", "&nbsp;&nbsp;&nbsp;&nbsp;" + LastStr);
                ShowPageStr = ShowPageStr.Replace("[TurnControl]", "&nbsp;&nbsp;&nbsp;&nbsp;" + TurnControl);
                ShowPageStr = ShowPageStr.Replace("[PageNumber]", "&nbsp;&nbsp;&nbsp;&nbsp;" + PageNumber);
            }

            return ShowPageStr;
        }


        /// <summary>
        /// 取以分页规则组合查询语句结果集的第N页
        /// </summary>
        /// <param name="pp">普通查询对象</param>
        /// <param name="RecordCount">总记录数</param>
        /// <returns>取得的第N页的数据表</returns>
        private DataTable GetPageList(CommonQuery pp, out int RecordCount)
        {
            // Stays empty if the page query throws, so callers get an empty table rather than
            // null.
            DataTable jobtable = new DataTable();
            RecordCount = 0;
            System.Text.StringBuilder sbstr = new System.Text.StringBuilder();
            // Builds the inner query "select <fields>,tempRowNumber from <table> [where ...]" that
            // both stored procedures receive as @SQL text. ReturnFields, TableName and Where are
            // inserted as raw SQL text.
            sbstr.Append(" select ");
            sbstr.Append(pp.ReturnFields);
            sbstr.Append(",tempRowNumber");
            sbstr.Append(" from ");
            sbstr.Append(pp.TableName);
            // An empty Where adds no filter clause.
            if (pp.Where != "")
            {
                sbstr.Append(" where ");
                sbstr.Append(pp.Where);
            }
            SqlParameter[] paras=new SqlParameter[5];
            paras[0]=new SqlParameter("@RowIndex",SqlDbType.Int);
            // Number of rows before the requested page, for example page 3 at 20 per page gives
            // 40.
            paras[0].Value=(pp.PageIndex-1)*pp.PageSize;
            paras[1] = new SqlParameter("@RecordCount", SqlDbType.Int);
            // Despite the parameter name, this passes the page size, not the total count.
            paras[1].Value = pp.PageSize;
            paras[2]=new SqlParameter("@SQL",SqlDbType.Text);
            paras[2].Value=sbstr.ToString();
            paras[3]=new SqlParameter("@Order",SqlDbType.VarChar,500);
            paras[3].Value=pp.Orderfld;
            paras[4]=new SqlParameter("@OrderType",SqlDbType.VarChar,20);
            // OrderType 1 selects descending order; any other value selects ascending.
            paras[4].Value=pp.OrderType==1?" desc ":" asc ";

            // The count procedure gets its own parameter objects rather than reusing paras, since
            // ADO.NET rejects a SqlParameter that another command's collection still holds.
            SqlParameter[] paras1=new SqlParameter[3];
            paras1[0]=new SqlParameter("@SQL",SqlDbType.Text);
            paras1[0].Value=sbstr.ToString();
            paras1[1]=new SqlParameter("@Order",SqlDbType.VarChar,500);
            paras1[1].Value=pp.Orderfld;
            paras1[2]=new SqlParameter("@OrderType",SqlDbType.VarChar,20);
            paras1[2].Value=pp.OrderType==1?" desc ":" asc ";

            // Any exception is swallowed. The caller then gets whatever page table was already
            // fetched (or the empty one), and RecordCount stays 0, which the pager renders as no
            // records.
            try
            {
                jobtable = CBase.GetCommonPageList("Proc_GetOnePageData", paras);
                DataTable dt = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.StoredProcedure, "Proc_GetTotalNumber",paras1).Tables[0];
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The total is read from the first column of the first row returned by
                    // Proc_GetTotalNumber; with no rows it stays 0.
                    RecordCount = Convert.ToInt32(dt.Rows[0][0].ToString());
                }
            }
            catch (Exception)
            {
            }
            return jobtable;
        }
    }
}
