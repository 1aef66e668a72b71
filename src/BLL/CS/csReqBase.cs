/*
 * Serves the request-entry pages: it fills drop-down lists, check-box lists and data lists from
 * lookup tables, reads and searches request rows, saves a received request, builds the success
 * messages shown to the applicant, and asks an external sign-off service over HTTP about approvers
 * and new workflows. Nearly every method follows the same path: build a QueryParameterCollection
 * whose @trantype picks a branch of a stored procedure, run it through the inherited DBConn, and
 * either return the DataSet or bind its first table to the control passed in. Optional @lngVer
 * parameters in the overloads select a language version of the same data. Methods that write data
 * open DBConn, execute, then close it, while read methods call ExecuteDataset directly. Control
 * values loaded through eControlValue supply both list contents and the service URLs, so those
 * keys must exist in that table.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Websharp.Service;
using Websharp.Base;
using System.Web.Services;
using System.Data.SqlClient;
using System.Text;
using BLL.TalneDor;
using BLL.CS;
using BLL.AD;

namespace BLL.CS
{
    public class csReqBase : BLLBase
    {
        /// <summary>
        /// Persistence manager built once per instance from the default persistence property; only
        /// the Get_BizCategory overloads use it, to create their own DataAccess instead of going
        /// through DBConn.
        /// </summary>
        protected Websharp.Base.PersistenceManager clsPM=new PmWrapper(ApplicationConfiguration.DefaultPersistenceProperty);
       
        public csReqBase()
        { 
        }

        /// <summary>
        /// Rebinds the list with the REQUEST-AREA categories, then puts a placeholder with an empty
        /// value at index 0. The selection step finds p_strValue among the values: FindByValue
        /// returns null when nothing matches, IndexOf(null) gives -1, and SelectedIndex -1 clears
        /// the selection so the placeholder shows. With p_strValue "" the placeholder itself
        /// matches at index 0.
        /// </summary>
        public void Init_DdlArea(DropDownList p_ddl, string p_strValue)
        {
            // Clearing first keeps earlier items, including an older placeholder, from piling up
            // when the page calls this again on postback.
            p_ddl.Items.Clear();
            csBiz l_csBiz = new csBiz();
            DataSet l_ds = l_csBiz.LoadBizCategoryName("REQUEST-AREA");           
            p_ddl.DataSource = l_ds.Tables[0].DefaultView;
            p_ddl.DataTextField = "categoryname";
            p_ddl.DataValueField = "categoryid";
            p_ddl.DataBind();

            // Inserted after DataBind because DataBind replaces the items list; added before, the
            // placeholder would be lost.
            ListItem myItem = new ListItem("--[stringkey:plsselect]--", "");
            p_ddl.Items.Insert(0, myItem);

            p_ddl.SelectedIndex = p_ddl.Items.IndexOf(p_ddl.Items.FindByValue(p_strValue));
        }
        /// <summary>
        /// Same as the two-argument overload, but passes LngVer to LoadBizCategoryName so the
        /// category names come back in the requested language.
        /// </summary>
        public void Init_DdlArea(DropDownList p_ddl, string p_strValue,string LngVer)
        {
            p_ddl.Items.Clear();
            csBiz l_csBiz = new csBiz();
            DataSet l_ds = l_csBiz.LoadBizCategoryName("REQUEST-AREA",LngVer);
            p_ddl.DataSource = l_ds.Tables[0].DefaultView;
            p_ddl.DataTextField = "categoryname";
            p_ddl.DataValueField = "categoryid";
            p_ddl.DataBind();

            ListItem myItem = new ListItem("--[stringkey:plsselect]--", "");
            p_ddl.Items.Insert(0, myItem);

            p_ddl.SelectedIndex = p_ddl.Items.IndexOf(p_ddl.Items.FindByValue(p_strValue));
        }
        /// <summary>
        /// Binds the EMPLOYEE_GRADE control values (description shown, controlvalue stored) behind
        /// a placeholder, then selects p_strValue in the same way as Init_DdlArea.
        /// </summary>
        public void Init_DdlLongevity(DropDownList p_ddl, string p_strValue)
        {
            p_ddl.Items.Clear();
            eControlValue l_ecv = new eControlValue();
            DataSet l_ds = l_ecv.LoadMultipleValue("EMPLOYEE_GRADE");
            p_ddl.DataSource = l_ds.Tables[0].DefaultView;
            p_ddl.DataTextField = "description";
            p_ddl.DataValueField = "controlvalue";
            p_ddl.DataBind();

            ListItem myItem = new ListItem("--請選擇--", "");
            p_ddl.Items.Insert(0, myItem);

            p_ddl.SelectedIndex = p_ddl.Items.IndexOf(p_ddl.Items.FindByValue(p_strValue));
        }

        /// <summary>
        /// Same pattern as Init_DdlLongevity with the EMPLOYEE_ENTITLE control values.
        /// </summary>
        public void Init_DdlDuty(DropDownList p_ddl, string p_strValue)
        {
            p_ddl.Items.Clear();
            eControlValue l_ecv = new eControlValue();
            DataSet l_ds = l_ecv.LoadMultipleValue("EMPLOYEE_ENTITLE");
            p_ddl.DataSource = l_ds.Tables[0].DefaultView;
            p_ddl.DataTextField = "description";
            p_ddl.DataValueField = "controlvalue";
            p_ddl.DataBind();

            ListItem myItem = new ListItem("--請選擇--", "");
            p_ddl.Items.Insert(0, myItem);

            p_ddl.SelectedIndex = p_ddl.Items.IndexOf(p_ddl.Items.FindByValue(p_strValue));
        }

        //Init Biz
        public void Init_DdlBizType(DropDownList p_ddl, string p_strValue)
        {
            // This list gets no placeholder, so when p_strValue matches no bizid the selection is
            // cleared and the first business type shows as chosen.
            p_ddl.Items.Clear();
            csBiz l_csBiz = new csBiz();
            DataSet l_ds = l_csBiz.LoadAllBizs();
            p_ddl.DataSource = l_ds.Tables[0].DefaultView;
            p_ddl.DataTextField = "bizname";
            p_ddl.DataValueField = "bizid";
            p_ddl.DataBind();

            p_ddl.SelectedIndex = p_ddl.Items.IndexOf(p_ddl.Items.FindByValue(p_strValue));
        }

        //Init priority
        public void Init_DdlPriority(DropDownList p_ddl, string p_strValue)
        {
            // Binds the REQUEST-PRIORITY control values behind a placeholder and reselects
            // p_strValue; a value not in the list leaves the placeholder showing.
            p_ddl.Items.Clear();
            eControlValue l_ecv = new eControlValue();
            DataSet l_ds = l_ecv.LoadMultipleValue("REQUEST-PRIORITY");
            p_ddl.DataSource = l_ds.Tables[0].DefaultView;
            p_ddl.DataTextField = "description";
            p_ddl.DataValueField = "controlvalue";
            p_ddl.DataBind();

            ListItem myItem = new ListItem("--請選擇--", "");
            p_ddl.Items.Insert(0, myItem);

            p_ddl.SelectedIndex = p_ddl.Items.IndexOf(p_ddl.Items.FindByValue(p_strValue));
        }

        //Init factory zone location
        public void Init_DdlFactory(DropDownList p_ddl, string p_strValue, string p_sel)
        {
            // Lists the factories of one area: p_strValue is the area category name sent as
            // @categoryname, while p_sel is the factory value to preselect.
            p_ddl.Items.Clear();
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "GETFACTORY");
            parms.Add("@bizid", "REQUEST-AREA");
            parms.Add("@categoryname", p_strValue);

            // Calls the stored procedure directly with the GETFACTORY branch rather than going
            // through csBiz, reading itemname and itemvalue columns.
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csbizcategoryitemsel_sp", parms);
            p_ddl.DataSource = ds.Tables[0].DefaultView;
            p_ddl.DataTextField = "itemname";
            p_ddl.DataValueField = "itemvalue";
            p_ddl.DataBind();

            ListItem myItem = new ListItem("--請選擇--", "");
            p_ddl.Items.Insert(0, myItem);
            p_ddl.SelectedIndex = p_ddl.Items.IndexOf(p_ddl.Items.FindByValue(p_sel));
            // The list already holds its own copies of the rows after DataBind, so clearing the
            // DataSet here does not empty the drop-down.
            ds.Clear();
        }
        public void Init_DdlFactory(DropDownList p_ddl, string p_strValue, string p_sel,string lngVer)
        {
            p_ddl.Items.Clear();
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "GETFACTORY");
            parms.Add("@bizid", "REQUEST-AREA");
            parms.Add("@lngVer", lngVer);
            parms.Add("@categoryname", p_strValue);

            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csbizcategoryitemsel_sp", parms); 

            p_ddl.DataSource = ds.Tables[0].DefaultView;
            p_ddl.DataTextField = "itemname";
            p_ddl.DataValueField = "itemvalue";
            p_ddl.DataBind();

            ListItem myItem = new ListItem("--[stringkey:plsselect]--", "");
            p_ddl.Items.Insert(0, myItem);
            p_ddl.SelectedIndex = p_ddl.Items.IndexOf(p_ddl.Items.FindByValue(p_sel));

            ds.Clear();
        }
        /// <summary>
        /// Generic binder for any control-value group named by pControlName, with a placeholder on
        /// top; unlike the other binders it makes no selection, so the caller sets one afterwards
        /// if needed.
        /// </summary>
        public void Init_DropdownList(DropDownList pddl, string pControlName)
        {
            pddl.Items.Clear();
            eControlValue l_ecv = new eControlValue();
            DataSet l_ds = l_ecv.LoadMultipleValue(pControlName);
            pddl.DataSource = l_ds.Tables[0].DefaultView;
            pddl.DataTextField = "description";
            pddl.DataValueField = "controlvalue";
            pddl.DataBind();

            ListItem myItem = new ListItem("--請選擇--", "");
            pddl.Items.Insert(0, myItem);
        }

        /// <summary>
        /// Returns the default view of the REQUEST-AREA category items for the given area, for
        /// callers that bind or filter it themselves.
        /// </summary>
        public DataView Get_Factroies(string areaid)
        {
            csBiz l_csBiz = new csBiz();
            DataSet l_ds = l_csBiz.LoadBizCategoryItemName("REQUEST-AREA", areaid);//取得此區域所有廠別的describe
            DataView dv = l_ds.Tables[0].DefaultView;
            return dv;
        }

        /// <summary>
        /// Returns every station through the ALL branch of eStationSel_sp.
        /// </summary>
        public DataSet Get_Station()
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "ALL");
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "eStationSel_sp", parms);
            return ds;
        }

        /// <summary>
        /// Looks up the station id(s) for one factory; the caller reads the rows, since this method
        /// neither picks a row nor checks that any came back.
        /// </summary>
        public DataSet Get_SingleStationID(string factory)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "GetStationid");
            parms.Add("@factory", factory);
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "estationcontainsel_sp", parms);
            return ds; 
        }

        /// <summary>
        /// Returns the departments linked to one station through the SELDEPT branch.
        /// </summary>
        public DataSet Get_StationDept(string stationid)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "SELDEPT");
            parms.Add("@stationid",stationid);
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "eStationDeptSel_sp", parms);
            return ds;
        }

        //Check status tmp?
        public string IsTmpFlag(string p_status)
        {
            if (p_status.Trim() == "11" || p_status.Trim() == "13" || p_status.Trim()=="12")
                return "1";
            else
                return "0";
        }
        //Get request values
        //tmp/MIS//Trantype : ID or SSNO
        public DataSet Get_tmpReqDataSet(string p_tranType, string p_ssno)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", p_tranType);
            parms.Add("@ssno", p_ssno);
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csTmpReqBasicSel_sp", parms);
            return ds;
        } 
        //Trantype : REQNO
        public DataSet Get_ReqDataSet(string p_tranType, string p_reqno)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", p_tranType);
            parms.Add("@reqno", p_reqno);
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csReqBasicSel_sp", parms);
            return ds;
        }      

        //Init checkbox
        public DataSet Get_BizCategory(string p_reqtype)
        {
            DataAccess da = Websharp.Service.DataAccessFactory.CreateDataAccess(ApplicationConfiguration.DefaultPersistenceProperty, clsPM);
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "CATEGORYNAMESEL");
            parms.Add("@bizid", p_reqtype);

            DataSet ds = da.ExecuteDataset(CommandType.StoredProcedure, "csbizcategorysel_sp", parms);
            return ds;
        } 
        public DataSet Get_BizCategory(string p_reqtype,string lngVer)
        {
            DataAccess da = Websharp.Service.DataAccessFactory.CreateDataAccess(ApplicationConfiguration.DefaultPersistenceProperty, clsPM);
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "CATEGORYNAMESEL");
            parms.Add("@lngVer", lngVer);
            parms.Add("@bizid", p_reqtype);

            DataSet ds = da.ExecuteDataset(CommandType.StoredProcedure, "csbizcategorysel_sp", parms);
            return ds;
        }
        /// <summary>
        /// Binds the PBX_ELECFORM categories as check boxes and then restores the saved choice,
        /// which p_strValue holds as a comma-separated list of CategoryID values.
        /// </summary>
        public void Init_PBXCategory(CheckBoxList cbl, string p_strValue)
        {
            cbl.Items.Clear();
            DataSet ds = Get_BizCategory("PBX_ELECFORM");
            cbl.DataSource = ds.Tables[0].DefaultView;
            cbl.DataTextField = "CategoryName";
            cbl.DataValueField = "CategoryID";
            cbl.DataBind();
            //SelectedIndex not for multiple items      
            if (p_strValue != "")
            {
                // A list with commas is split and each part is compared with every item value, so
                // several boxes can be ticked. There is no trimming: "3,5" ticks 3 and 5, but "3,
                // 5" looks for " 5" and ticks only 3.
                if (p_strValue.IndexOf(",") > -1)
                {
                    // Parts that match no item are silently skipped, and duplicates just tick the
                    // same box again.
                    string[] strl = p_strValue.Split(new char[] { ',' });
                    for (int i = 0; i < strl.Length; i++)
                    {
                        for (int j = 0; j < cbl.Items.Count; j++)
                            if (strl[i].ToString() == cbl.Items[j].Value)
                                cbl.Items[j].Selected = true;
                    }
                }
                else
                    cbl.SelectedValue = p_strValue;
            }

        }
        /// <summary>
        /// Language-aware version of the PBX category check boxes; the restoring of ticks is the
        /// same as in the two-argument overload.
        /// </summary>
        public void Init_PBXCategory(CheckBoxList cbl, string p_strValue,string lngVer)
        {
            cbl.Items.Clear();
            DataSet ds = Get_BizCategory("PBX_ELECFORM",lngVer);
            cbl.DataSource = ds.Tables[0].DefaultView;
            cbl.DataTextField = "CategoryName";
            cbl.DataValueField = "CategoryID";
            cbl.DataBind();


            //SelectedIndex not for multiple items      
            if (p_strValue != "")
            {
                if (p_strValue.IndexOf(",") > -1)
                {
                    string[] strl = p_strValue.Split(new char[] { ',' });
                    for (int i = 0; i < strl.Length; i++)
                    {
                        for (int j = 0; j < cbl.Items.Count; j++)
                            if (strl[i].ToString() == cbl.Items[j].Value)
                                cbl.Items[j].Selected = true;
                    }
                }
                else
                    cbl.SelectedValue = p_strValue;
            }
             
        }
        /// <summary>
        /// Binds the PBXAREATYPE control values for the language to a DataList, whose item template
        /// decides which columns appear.
        /// </summary>
        public void Init_PBXAreaAndFee(DataList p_dl, string lngVer)
        {
            eControlValue l_ecv = new eControlValue();
            DataSet l_ds = l_ecv.LoadMultipleValue("PBXAREATYPE", lngVer);
            p_dl.DataSource = l_ds.Tables[0].DefaultView;
            p_dl.DataBind();
        }

        /// <summary>
        /// Area- and factory-specific version: it resolves the template header for "area", uses it
        /// with area and factory to find the template id, then loads the PBXAREATYPE sheet
        /// description for that template. The order matters because each lookup feeds the next.
        /// </summary>
        public void Init_PBXAreaAndFee(DataList p_dl, string lngVer, string area,string factory)
        {
            string strBizIDArea = csRequest.getTemplateHeaderByBizid("area");
            string strTemplateIdArea = csRequest.getTemplateIdByFactory(area, factory, strBizIDArea);
            eSheet l_csSheet = new eSheet();
            DataSet l_ds = l_csSheet.get_SheetDesc("area", "PBXAREATYPE", lngVer, strTemplateIdArea);
            p_dl.DataSource = l_ds.Tables[0].DefaultView;
            p_dl.DataBind();
        }

        //VPDN
        public void Init_VPDNHostType(DataList p_dl)
        {
            // Binds the VPDN_B_TYPE control values to a DataList with no language filter.
            eControlValue l_ecv = new eControlValue();
            DataSet l_ds = l_ecv.LoadMultipleValue("VPDN_B_TYPE");
            p_dl.DataSource = l_ds.Tables[0].DefaultView;
            p_dl.DataBind();
        }
        /// <summary>
        /// Same as the one-argument overload with the control values limited to lngVer.
        /// </summary>
        public void Init_VPDNHostType(DataList p_dl,string lngVer)
        {
            eControlValue l_ecv = new eControlValue();
            DataSet l_ds = l_ecv.LoadMultipleValue("VPDN_B_TYPE",lngVer);
            p_dl.DataSource = l_ds.Tables[0].DefaultView;
            p_dl.DataBind();
        }

        //Already changed structure, send the  sheetid to return different contents
        public DataSet Get_CategoryItem(string p_bizid)
        {
            // Returns all category items of one business type through the BIZCATITEM branch.
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "BIZCATITEM");
            parms.Add("@bizid", p_bizid);
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csbizcategoryitemsel_sp", parms);   
            return ds; 
        }
        /// <summary>
        /// Returns the item names of a single category within a business type.
        /// </summary>
        public DataSet Get_OneCategoryItem(string p_bizid, string p_cid)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "CATEGORYITEMNAME");
            parms.Add("@bizid", p_bizid);
            parms.Add("@categoryid", p_cid);
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csbizcategoryitemsel_sp", parms);
            return ds;
        }

        /// <summary>
        /// Language-aware overload of Get_OneCategoryItem.
        /// </summary>
        public DataSet Get_OneCategoryItem(string p_bizid, string p_cid, string lngVer)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "CATEGORYITEMNAME");
            parms.Add("@bizid", p_bizid);
            parms.Add("@categoryid", p_cid);
            parms.Add("@lngVer", lngVer);
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csbizcategoryitemsel_sp", parms);
            return ds;
        }
        /// <summary>
        /// Sends exactly the same branch and parameters as the three-argument Get_OneCategoryItem,
        /// so it returns the same rows for the same arguments.
        /// </summary>
        public DataSet Get_CategoryDMZItem(string p_bizid, string p_cid, string lngVer)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "CATEGORYITEMNAME");
            parms.Add("@bizid", p_bizid);
            parms.Add("@categoryid", p_cid);
            parms.Add("@lngVer", lngVer);
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csbizcategoryitemsel_sp", parms);
            return ds;
        }


        /// <summary>
        /// Reads sheet content together with its values (SELVALUE branch) for one category of a
        /// business type.
        /// </summary>
        public DataSet Get_SheetContentWithValue(string p_bizid, string p_categoryid)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "SELVALUE");
            parms.Add("@bizid", p_bizid);
            parms.Add("@categoryid", p_categoryid);
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csSheetContentsel_sp", parms);
            return ds;
        }

        /// <summary>
        /// Language-aware overload of Get_SheetContentWithValue.
        /// </summary>
        public DataSet Get_SheetContentWithValue(string p_bizid, string p_categoryid,string lngVer)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "SELVALUE");
            parms.Add("@bizid", p_bizid);
            parms.Add("@categoryid", p_categoryid);
            parms.Add("@lngVer", lngVer);
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csSheetContentsel_sp", parms);
            return ds;
        }

        public DataSet Get_DataForCheck(string p_ssno, string p_reqtype, string p_time, string p_empno, string p_status)
        {            
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "SEARCH");
            parms.Add("@ssno", p_ssno);
            parms.Add("@reqtype", p_reqtype);
            parms.Add("@datediff", p_time);
            parms.Add("@empno", p_empno);
            parms.Add("@status", p_status);
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csTmpReqBasicSel_sp", parms);      
            return ds;
        }

        #region//Receive section
        /**************收报流水****************/
        //不需Assgin categoryitem 需全出  
        //categoryitem为multiple,之前单选模式不需管,只需带到单选多值模式表内
        //文本框篇
        public String Do_Receive(String p_ssno, String p_seqno, String p_bizid,
            String p_lasteditby,String p_pbxlevel, String p_pbxmoney, string p_approveby,
            string p_voipcategory, string p_voipfee,string p_commnetlevel, string p_vconfdate, 
            string p_flag, string p_pbxremark, string p_sendmail, string p_internetid,
            string p_notesid, string p_wwwuserid, string p_wwwpwd, string p_wwwlevel, 
            string p_bucode, string p_currentStationID,string p_phonecount,string p_leaderExt, string p_wwwReqCatagory, string p_wwwReqNote)
        {
            // Saves a received request and returns the new request number. The number comes from
            // the key generator before the save, and the row is stored with status
            // WaitAssignSignFlow sent as its integer value and ShortNoStatus 0.
            string strReqno;       
            // Computed but not passed on; @bizid below receives the untrimmed p_bizid.
            string p_bizid_up = p_bizid.Trim().ToUpper();              
            strReqno = CommonFuns.KeyGenerator.getInstance().getNextKey("REQUESTID",p_lasteditby);

            BLL.TalneDor.BasicInfo.EStatus l_eStatus = BLL.TalneDor.BasicInfo.EStatus.WaitAssignSignFlow;

            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "RECEIVE");
            parms.Add("@ssno", p_ssno);
            parms.Add("@seqno", p_seqno);
            parms.Add("@bizid", p_bizid);
            parms.Add("@reqno", strReqno);
            parms.Add("@status", (Int32)l_eStatus);
            parms.Add("@lasteditby", p_lasteditby);
            parms.Add("@pbxlevel", p_pbxlevel);            
            // An empty money field leaves @pbxmoney out of the call, so the procedure's default
            // applies. Any other text must parse as an Int32, or Convert.ToInt32 throws before
            // anything is saved.
            if (p_pbxmoney != "")
            {
                parms.Add("@pbxmoney", Convert.ToInt32(p_pbxmoney));
            }
            parms.Add("@approveby", p_approveby);
            parms.Add("@voipcategory", p_voipcategory);            
            parms.Add("@voipfee", p_voipfee);
            // The same approver value fills both @approveby and @voipapproveby.
            parms.Add("@voipapproveby", p_approveby);          
            parms.Add("@voipuserid", p_vconfdate);
            parms.Add("@commnetlevel", p_commnetlevel);  
            parms.Add("@vconfmeetdate", p_vconfdate);
            parms.Add("@flag", p_flag);
            parms.Add("@pbxremark", p_pbxremark);
            parms.Add("@sendmail", p_sendmail);         
            parms.Add("@internetid", p_internetid);
            parms.Add("@notesid", p_notesid);
            parms.Add("@wwwuserid", p_wwwuserid);
            parms.Add("@wwwpwd", p_wwwpwd);
            parms.Add("@wwwlevel", p_wwwlevel);
            parms.Add("@ReqCategory", p_wwwReqCatagory);
            parms.Add("@ReqNote", p_wwwReqNote);
            parms.Add("@ApproverExt", p_leaderExt);
            parms.Add("@bucode", p_bucode);
            parms.Add("@stationidDispatchLst", p_currentStationID);
            // Same rule as the money field: empty leaves @phoneCount out, and non-numeric text
            // throws a FormatException.
            if (p_phonecount != "")
            {
                parms.Add("@phoneCount", Convert.ToInt32(p_phonecount));
            }
            parms.Add("@ShortNoStatus", 0);
      
            // The write runs on an explicitly opened connection that is closed after the call.
            DBConn.Open();
            DBConn.ExecuteNonQuery(CommandType.StoredProcedure, "csReqReceiveSave_sp", parms);
            DBConn.Close();
            return strReqno;
        }
 
        //Collect PBX  Contact info
        public DataSet PBX_ContactDetail(string p_ssno)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "SEARCH");
            parms.Add("@ssno", p_ssno);
            DataSet ds = DBConn.ExecuteDataset(CommandType.StoredProcedure, "csReqPBXContact_sp", parms);
            return ds;
        }         
        #endregion

        
        //save information need to show on infomation page
        public string Save_PromptInfo(string p_ssno, string stationid,BLL.TalneDor.BasicInfo.EReqType reqtype)
        {
            string strPro;

            BLL.TalneDor.Station stationObj = new BLL.TalneDor.Station(stationid).GetAssaginStation(reqtype);
            strPro = "申請成功﹐系統流水編號為: " + p_ssno + "; 請將此申請打印并呈主管簽核后,傳真至網路服務中心" + stationObj.StationName + "(Fax:" + stationObj.Fax + ";Tel:" + stationObj.Telephone + ")。";
            return strPro;
        }
        //不需网管类(手机双网;音讯电话)
        public string Save_NoNeedAssign(string p_ssno)
        {
            string strPro;
            strPro = "申請成功﹐系統流水編號為: " + p_ssno + ";請熟記此流水編號﹐以便您對本次進度查詢及跟催等處理。";
            return strPro;
        }
        //自動申請成功
        public string Save_AutoSignRequest(string p_ssno,string ultimusno)
        {
            string strPro;
            strPro = "申請成功﹐系統流水編號為: " + p_ssno + ";電子簽核系統單號為" + ultimusno + ";您此次申請已送簽相關主管,如需查詢簽核進度或取消簽核請登錄http://signflow.example 進行操作.";
            return strPro;
        }

        #region//statis root

        /// <summary>
        /// Statis
        /// </summary>
        /// <param name="p_type"></param>
        /// <param name="p_ssno"></param>
        /// <param name="p_reqno"></param>
        /// <param name="p_bizid"></param>
        /// <returns></returns>
        public DataSet Get_SearchSstatus(string p_type, string p_ssno, string p_reqno, string p_bizid)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "STATUSSEARCH");
            parms.Add("@searchtype", p_type);
            parms.Add("@ssno", p_ssno);
            parms.Add("@reqno", p_reqno);
            parms.Add("@reqtype", p_bizid);
            // This empty DataSet is replaced by the result on the next line.
            DataSet ds = new DataSet();
            ds = new BLLBase().DBConn.ExecuteDataset(CommandType.StoredProcedure, "csTmpReqBasicSel_sp", parms);      
            
            return ds;
        }
        /// <summary>
        /// Statis
        /// </summary>
        /// <param name="p_type"></param>
        /// <param name="p_ssno"></param>
        /// <param name="p_reqno"></param>
        /// <param name="p_bizid"></param>
        /// <returns></returns>
        public DataSet Get_SearchSstatus(string p_type, string p_ssno, string p_reqno, string p_bizid,string lngVer)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "STATUSSEARCH");
            parms.Add("@searchtype", p_type);
            parms.Add("@ssno", p_ssno);
            parms.Add("@reqno", p_reqno);
            parms.Add("@lngVer",lngVer);
            parms.Add("@reqtype", p_bizid);
            DataSet ds = new DataSet();
            ds = new BLLBase().DBConn.ExecuteDataset(CommandType.StoredProcedure, "csTmpReqBasicSel_sp", parms);

            return ds;
        }

        #endregion

        //Receive done
        public void Transfer_Data(string reqtype, string ssno)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "TRANSFER");
            parms.Add("@reqtype", reqtype);
            parms.Add("@ssno", ssno);

            DBConn.Open();
            DBConn.ExecuteNonQuery(CommandType.StoredProcedure, "sp_transfer_tmpdata", parms);            
            DBConn.Close();
        }

        /// <summary>
        /// Uses the same procedure as Transfer_Data but with the GETRETURNID branch, passing id and
        /// bgid so the transferred record gets the returned id.
        /// </summary>
        public void Update_BGID(string id, string bgid, string ssno, string reqtype)
        {
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "GETRETURNID");
            parms.Add("@id", id);
            parms.Add("@ssno", ssno);
            parms.Add("@bgid", bgid);
            parms.Add("@reqtype", reqtype);

            DBConn.Open();
            DBConn.ExecuteNonQuery(CommandType.StoredProcedure, "sp_transfer_tmpdata", parms);
            DBConn.Close();
        }

        /// <summary>
        /// Asks the sign-off service whether the employee may approve. It returns true only when
        /// the whole response body is exactly "1": "1" with a trailing newline, or "0", gives
        /// false.
        /// </summary>
        public bool Check_UltimusUser(string empno, string ssno)
        {
            string strResult = "";
            bool flag = false;

            //去Ultimus那儿该人有没有在ad帐号,并且状态（Information）为领导以上职级
            try
            {
                // The service URL is the first row's controlvalue of ULTIMUS_CK_SIDC; a missing
                // row throws and ends up in the catch below.
                string strUrl = new eControlValue().LoadControlValue("ULTIMUS_CK_SIDC", 0).Tables[0].Rows[0]["controlvalue"].ToString();
                // Builds the query by plain concatenation with money left empty and ft_flag empty.
                string strResultUrl = strUrl + "?empid=" + empno + "&welsazo_num_id=" + ssno + "&money=&ft_flag=";

                System.Net.WebRequest wReq = System.Net.WebRequest.Create(strResultUrl);
                using (System.Net.WebResponse wResp = wReq.GetResponse())
                using (System.IO.Stream s = wResp.GetResponseStream())
                using (System.IO.StreamReader sr = new System.IO.StreamReader(s, System.Text.Encoding.Default))
                {
                    strResult = sr.ReadToEnd();
                }

                if (strResult == "1")
                    flag = true;

                return flag;
            }
            catch (Exception)
            {
                return false;
            }
        }
     
                                //bizid
               //categoryItems //emp
        public string Start_UltimusWF(string reqtype, string empno, string ssno,string pbxcategory)
        {
            string strResult = "";
            string ulist = "";
            string strResultInfo = "";

                                //根据bizid对应网址
            switch (reqtype.ToUpper())
            {
                case "PBX":
                    ulist = "ULTIMUS_WF_PBX_SIDC";
                    break;
                case "EMAILWWW":
                    ulist = "ULTIMUS_WF_WWW_SIDC";
                    break;
                case "VOIP":
                    ulist = "ULTIMUS_WF_VOIP_SIDC";
                    break;
                case "VPDN":
                    ulist = "ULTIMUS_WF_VPDN_SIDC";
                    break;
                case "SPECIAL":
                    ulist = "ULTIMUS_WF_SPECIAL_SIDC";
                    break;
                case "COMMNET":
                    ulist = "ULTIMUS_WF_ComN_SIDC";
                    break;
                case "FTP":
                    ulist = "ULTIMUS_WF_FTP_SIDC";
                    break;

            }

            // Takes the URL from the first row of the chosen control group; an absent row throws
            // IndexOutOfRangeException.
            string strUrl = new eControlValue().LoadControlValue(ulist, 0).Tables[0].Rows[0]["controlvalue"].ToString(); 
           
            //一些特殊类型参数需带入到Ultimus
            //如voip , pbx类
            if (reqtype.ToUpper() == "VOIP")
            {
                strResultInfo = strUrl + "?empid=" + empno + "&welsazo_num_id=" + ssno + "&money=&fv_flag=" + pbxcategory+"";
            }
            else if (reqtype.ToUpper() == "COMMNET")
            {
                strResultInfo = strUrl + "?empid=" + empno + "&welsazo_num_id=" + ssno + "&money=&flag=" + pbxcategory + "";
            }
            //特殊网址给的参数是一样的所以需区分出用户类型来
                   //默认所有 
            else
            {
                strResultInfo = strUrl + "?empid=" + empno + "&welsazo_num_id=" + ssno + "&money=&ft_flag=" + pbxcategory + "";
            }

            System.Net.WebRequest wReq = System.Net.WebRequest.Create(strResultInfo);
            using (System.Net.WebResponse wResp = wReq.GetResponse())
            using (System.IO.Stream s = wResp.GetResponseStream())
            using (System.IO.StreamReader sr = new System.IO.StreamReader(s, System.Text.Encoding.Default))
            {
                strResult = sr.ReadToEnd();
            }
            return strResult;
        }

        /// <summary>
        /// 统计41收报收件箱
        /// </summary>
        /// <returns></returns>
        public string StatUnReceiveUploadNum()
        {
            // Counts the uploads waiting to be received: the ALL branch with @doCount 1 returns a
            // count instead of rows, as the inline note says.
            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "ALL");
            parms.Add("@doCount", 1); //1为统计，0为取数据（分页时，首次要先统计）

            DataSet ds = new csRequest().Save_DS("cstmpreqtranssel_sp", parms);

            // Reads the Total column of the first row as text; an empty result throws instead of
            // returning "0".
            return ds.Tables[0].Rows[0]["Total"].ToString();
        }

        /// <summary>
        /// Returns true when an upload with this id exists in the given region, meaning the search
        /// returned a DataSet whose first table has at least one row.
        /// </summary>
        public bool CheckUpload(string uploadid, int regionid)
        {
            bool result=false;

            QueryParameterCollection parms = new QueryParameterCollection();
            parms.Add("@trantype", "SEARCH");
            parms.Add("@uploadid", uploadid);
            parms.Add("@regionid", regionid);            

            DataSet ds = new csRequest().Save_DS("commonuploadsel_sp", parms);

            // A null DataSet gives false. A DataSet with no tables would still throw on Tables[0].
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                result = true;
            }

            return result;
        }
    }
}
