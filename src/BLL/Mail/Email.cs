/*
 * Business layer for email task templates and outgoing sale-order mail. Task reads and writes go
 * through DAL.SysEmail and DAL.SysEmailManage. Every method that changes a task clears the static
 * Tasks cache, so getSaleSendEmail reloads it on its next call. getSaleSendEmail matches cached
 * tasks against the sale orders returned for their site marks and builds one mission per eligible
 * pair. Each mission's subject and body are filled by ConvertToSubjectOrBody, which replaces
 * placeholders from whichever data object the Hashtable carries. EmailSaleSendNow builds a single
 * immediate mail, insertSaleOrderEmailInfo records one, and SentMail hands one to the "mail"
 * queue.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.Common;
using System.Data;

using Model;
using MailModel;

namespace BLL.Mail
{
    /// <summary>
    /// Every member except SentMail is static; instance access goes through the shared Value.
    /// </summary>
    [Serializable]
    public class Email : IBusiness.RemotingObject, IBusiness.Mail.IMail
    {

        #region 对象

        private static Email _Value;
        public static Email Value
        {
            get
            {
                if (_Value == null)
                    _Value = new Email();
                return _Value;
            }
        }

        /// <summary>
        /// Null means not yet loaded. getSaleSendEmail fills Tasks with the tasks matching its name
        /// and type filter, and rebuilds TaskMarks from them as the distinct WebSiteMark values. In
        /// this class both fields are read and replaced only inside a lock on the type's full name
        /// string.
        /// </summary>
        public static Model.EmailTask[] Tasks = null;
        public static String[] TaskMarks = null; 

        #endregion
        public static bool insertEmailTask(Model.EmailTask m)
        {
            bool ok = DAL.SysEmail.InsertEmailTask(m);
            // Clearing the cache under the shared lock makes the next getSaleSendEmail reload from
            // the database, so the new task is picked up. The cache is cleared whether the insert
            // succeeded or not.
            lock (typeof(Email).FullName)
                Tasks = null;
            return ok;
        }
        public static bool updateEmailTask(Model.EmailTask m)
        {
            // This maps every editable column to its new value. The row itself is chosen by
            // m.Guid, which is not in the map.
            Hashtable ht = new Hashtable();
            ht.Add(Model.ARule.EmailTask.AddTime, m.Addtime);
            ht.Add(Model.ARule.EmailTask.Body, m.Body);
            ht.Add(Model.ARule.EmailTask.Degree, m.Degree);
            ht.Add(Model.ARule.EmailTask.Description, m.Description);
            ht.Add(Model.ARule.EmailTask.Enabled, m.Enabled);
            ht.Add(Model.ARule.EmailTask.Interval, m.Interval);
            ht.Add(Model.ARule.EmailTask.IsBodyHtml, m.IsBodyHtml);
            ht.Add(Model.ARule.EmailTask.MailTaskName, m.MailTaskName);
            ht.Add(Model.ARule.EmailTask.MailTaskType, m.MailTaskType);
            ht.Add(Model.ARule.EmailTask.StrDatetime, m.StrDatetime);
            ht.Add(Model.ARule.EmailTask.Subject, m.Subject);
            ht.Add(Model.ARule.EmailTask.WebSiteMark, m.WebSiteMark);

            bool ok = DAL.SysEmail.UpdateEmailTask(ht, m.Guid);
            lock (typeof(Email).FullName)
                Tasks = null;
            return ok;

        }

        public static IList<EmailTask> selectEmailTaskList()
        {
            // An empty Hashtable passes no filters to the select.
            Hashtable ht = new Hashtable();
            DataTable dt = DAL.SysEmail.SelectEmailTaskList(ht).Tables[0];
            IList<EmailTask> list = new List<Model.EmailTask>();
            EmailTask m = null;
            foreach (DataRow dr in dt.Rows)
            {
                m = new EmailTask();
                // A DBNull column leaves the property at its EmailTask default.
                if (dr["Guid"] != System.DBNull.Value) m.Guid = (System.Guid)dr["Guid"];
                if (dr["WebSiteMark"] != System.DBNull.Value) m.WebSiteMark = dr["WebSiteMark"].ToString();
                if (dr["MailTaskName"] != System.DBNull.Value) m.MailTaskName = dr["MailTaskName"].ToString();
                if (dr["MailTaskType"] != System.DBNull.Value) m.MailTaskType = dr["MailTaskType"].ToString();
                if (dr["Description"] != System.DBNull.Value) m.Description = dr["Description"].ToString();
                if (dr["Subject"] != System.DBNull.Value) m.Subject = dr["Subject"].ToString();
                if (dr["Body"] != System.DBNull.Value) m.Body = dr["Body"].ToString();
                if (dr["IsBodyHtml"] != System.DBNull.Value) m.IsBodyHtml = (bool)dr["IsBodyHtml"];
                if (dr["StrDatetime"] != System.DBNull.Value) m.StrDatetime = (DateTime)dr["StrDatetime"];
                if (dr["Enabled"] != System.DBNull.Value) m.Enabled = (bool)dr["Enabled"];
                if (dr["Degree"] != System.DBNull.Value) m.Degree = (int)dr["Degree"];
                if (dr["Interval"] != System.DBNull.Value) m.Interval = (int)dr["Interval"];
                if (dr["Addtime"] != System.DBNull.Value) m.Addtime = (DateTime)dr["Addtime"];
                list.Add(m);
            }
            return list;

        }
        public static bool deleteEmailTask(Guid mGuid)
        {
            bool ok = DAL.SysEmailManage.DeleteEmailTask(mGuid);
            lock (typeof(Email).FullName)
                Tasks = null;
            return ok;
        }

        #region 发送点卡邮件
        public static List<MailModel.MissionInfo> getSaleSendEmail()
        {
            Model.EmailTask[] tasks;
            String[] taskMarks;
            // The cache check, the load and the copy into locals all happen in one lock. This
            // keeps tasks and taskMarks a matching pair even if another thread clears the cache
            // while the rest of the method runs outside the lock.
            lock (typeof(Email).FullName)
            {
            if (Tasks == null)
            {
                Hashtable ht = new Hashtable();
                ht.Add(Model.ARule.EmailTask.MailTaskName, "订单未付款");
                ht.Add(Model.ARule.EmailTask.MailTaskType, "周期");

                DataTable dt = SQLServerImp.SystemEmailManage.Value.SelectEmailTaskList(ht).Tables[0];

                Tasks = new Model.EmailTask[dt.Rows.Count];

                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    Tasks[i] = new Model.EmailTask();
                    // The Guid, bool and DateTime columns are cast directly, so a DBNull in any of
                    // them throws. The string columns turn DBNull into an empty string through
                    // concatenation.
                    Tasks[i].Guid = (Guid)dt.Rows[i]["Guid"];
                    Tasks[i].WebSiteMark = dt.Rows[i]["WebSiteMark"] + string.Empty;
                    Tasks[i].MailTaskName = dt.Rows[i]["MailTaskName"] + string.Empty;
                    Tasks[i].MailTaskType = dt.Rows[i]["MailTaskType"] + string.Empty;
                    Tasks[i].Description = dt.Rows[i]["Description"] + string.Empty;
                    Tasks[i].Subject = dt.Rows[i]["Subject"] + string.Empty;
                    Tasks[i].Body = dt.Rows[i]["Body"] + string.Empty;
                    Tasks[i].IsBodyHtml = (bool)dt.Rows[i]["IsBodyHtml"];
                    Tasks[i].StrDatetime = (DateTime)dt.Rows[i]["StrDatetime"];
                    Tasks[i].Enabled = (bool)dt.Rows[i]["Enabled"];
                    // Prefixing "0" turns a DBNull, which concatenates as empty, into "0", and
                    // keeps a number's value: a stored 15 becomes "015" and parses as 15.
                    Tasks[i].Degree = int.Parse("0" + dt.Rows[i]["Degree"]);
                    Tasks[i].Interval = int.Parse("0" + dt.Rows[i]["Interval"]);
                    Tasks[i].Addtime = (DateTime)dt.Rows[i]["Addtime"];
                }
                //为了减少查询
                List<string> marks = new List<string>();
                // Collecting the distinct site marks lets the order query below run once for all
                // tasks instead of once per task.
                foreach (Model.EmailTask task in Tasks)
                {
                    var v = task;
                    if (marks.Contains(v.WebSiteMark) == false)
                        marks.Add(v.WebSiteMark);
                }
                TaskMarks = marks.ToArray();
            }
                tasks = Tasks;
                taskMarks = TaskMarks;
            }
            // Returns null, not an empty list, when no tasks are cached or no orders come back.
            if (tasks.Length == 0) return null;
            DataTable dtSale = SQLServerImp.SystemEmailManage.Value.getSaleOrderEmail(taskMarks).Tables[0];
            if (dtSale == null || dtSale.Rows.Count == 0) return null;
            // Text copies of SaleTotalValue and SaleTotalPrice are added as columns, so templates
            // can use {{SaleValue}} and {{TotalPrice}}. This works because ConvertToSubjectOrBody
            // replaces one placeholder per column name.
            dtSale.Columns.Add("SaleValue");
            dtSale.Columns.Add("TotalPrice");
            List<MailModel.MissionInfo> list = new List<MissionInfo>();
            foreach (Model.EmailTask task in tasks)
            {
                var v = task;
                foreach (DataRow sale in dtSale.Rows)
                {
                    // Every task is paired with every order row of its own site, so a row yields
                    // one mission for each task that shares its mark.
                    if (v.WebSiteMark != sale["WebSiteMark"] + string.Empty)
                        continue;
                    // Interval is added in milliseconds: an order created at 10:00 with Interval
                    // 3600000 is skipped until 11:00.
                    if (((DateTime)sale["CreateTime"]).AddMilliseconds(v.Interval) > DateTime.Now)
                    {
                        continue;
                    }
                    sale["SaleValue"] = sale["SaleTotalValue"] + string.Empty;
                    sale["TotalPrice"] = sale["SaleTotalPrice"] + string.Empty;
                    Hashtable tbl = new Hashtable();
                    // The row is keyed by the SaleOrderInfo type, which is the key that sends
                    // ConvertToSubjectOrBody into its column-replacement branch.
                    tbl.Add(typeof(SaleOrderInfo), sale);
                    // Each mission has one recipient, the order's Email column. Subject is
                    // converted before Body, and the first conversion rewrites the row's
                    // GameServerCode in place.
                    list.Add(new MissionInfo()
                    {
                        WebSiteMark = v.WebSiteMark,
                        IsBodyHtml = v.IsBodyHtml,
                        OrderGuid = (Guid)sale["Guid"],
                        OrderType = MailModel.OrderType.Sale,
                        SendToList = new string[] { sale["Email"] + string.Empty },
                        Subject = ConvertToSubjectOrBody(v.Subject, tbl),
                        Body = ConvertToSubjectOrBody(v.Body, tbl)
                    });
                    System.Threading.Thread.Sleep(0);
                }
            }
            return list;
        }
        public static MailModel.MissionInfo EmailSaleSendNow(string WebSiteMark, Guid SaleGuid, Guid UserGuid, List<string> arrayEmail, string strIndex, Hashtable ht)
        {
            // Returns null when no task matches strIndex for the site. arrayEmail must be non-null
            // because ToArray is called on it.
            Model.EmailTask emailTask = DAL.SysEmailManage.SelectEmailTask(strIndex, WebSiteMark);
            MailModel.MissionInfo mail = null;
            if (emailTask != null)
            {
                mail = new MailModel.MissionInfo();
                mail.Body = ConvertToSubjectOrBody(emailTask.Body, ht);
                mail.Subject = ConvertToSubjectOrBody(emailTask.Subject, ht);
                mail.OrderGuid = SaleGuid;
                mail.OrderType = MailModel.OrderType.Sale;
                mail.SendToList = arrayEmail.ToArray();
                mail.TaskType = MailModel.MailTaskType.Immediate;
                mail.IsBodyHtml = emailTask.IsBodyHtml;
                mail.WebSiteMark = WebSiteMark;
            }
            return mail;
        }
        /// <summary>
        /// 将EMAIL标题或内容与实际数据结合
        /// </summary>
        /// <param name="strTxt">EMAIL标题或内容</param>
        /// <param name="ht">数据集合</param>
        /// <returns></returns>
        private static string ConvertToSubjectOrBody(string strTxt, Hashtable ht)
        {
            // The keys are tried in a fixed order and the first one present decides the branch, so
            // a table holding several keys uses only the first match. A table with none of them
            // returns the text unchanged.
            Model.MailBodyTag mailtag = new Model.MailBodyTag();
            if (ht.ContainsKey("UserWebLogin"))
            {
                Model.UserWebLogin user = (Model.UserWebLogin)ht["UserWebLogin"];
                strTxt = strTxt.Replace(mailtag.WebSiteMark, user.WebSiteMark);
                strTxt = strTxt.Replace(mailtag.UserName, user.Username);
                strTxt = strTxt.Replace(mailtag.FullName, user.Fullname);
                return strTxt;
            }
            else if (ht.ContainsKey("UserWebInfo"))
            {
                // This branch reads the user but replaces nothing, so the text comes back as
                // given.
                Model.UserWebInfo user = (Model.UserWebInfo)ht["UserWebInfo"];
                return strTxt;
            }
            else if (ht.ContainsKey(typeof(Model.SaleOrderInfo)))
            {
                System.Data.DataRow dr = ht[typeof(Model.SaleOrderInfo)] as System.Data.DataRow;
                // The server code is swapped for the ServerNameOther of the matching entry in
                // CacheManager.GameServerList and written back into the row. Later conversions of
                // the same row therefore see the name. Without a match the code stays.
                string gameServerCode = dr["GameServerCode"] + string.Empty;
                for (int i = 0; i < CacheManager.GameServerList.Count; i++)
                {

                    if (gameServerCode == CacheManager.GameServerList[i].Code)
                    {

                        gameServerCode = CacheManager.GameServerList[i].ServerNameOther;
                        break;
                    }
                }
                dr["GameServerCode"] = gameServerCode;
                // Each column gets one replacement pass. The pattern matches {{Name}} or
                // {{OrderName}} ignoring case, so the column Email fills both {{Email}} and
                // {{ORDEREMAIL}}. The column name goes into the pattern as is.
                for (int i = 0; i < dr.Table.Columns.Count; i++)
                {
                    strTxt = System.Text.RegularExpressions.Regex.Replace(strTxt,
                       "\\{\\{(Order)?" + dr.Table.Columns[i].ColumnName + "\\}\\}",
                        dr[i] + string.Empty, System.Text.RegularExpressions.RegexOptions.Compiled
                        | System.Text.RegularExpressions.RegexOptions.IgnoreCase
                        | System.Text.RegularExpressions.RegexOptions.Multiline
                    );
                    System.Threading.Thread.Sleep(0);
                }
                return strTxt;
            }
            else if (ht.ContainsKey("PaymentPaypal"))
            {
                Model.PaymentPaypal paypal = (Model.PaymentPaypal)ht["PaymentPaypal"];
                strTxt = strTxt.Replace(mailtag.PayPal, paypal.PriceEmail);
                return strTxt;
            }
            else
            {
                return strTxt;
            }
        } 
        public static bool insertSaleOrderEmailInfo(MailModel.MissionInfo info)
        {
            Model.SaleOrderEmailInfo email = new SaleOrderEmailInfo();
            // Only the first recipient is stored as ToEmail, and OrderType is saved as the enum's
            // text name.
            email.Guid = PickGold.Database.Common.NewDateCombine().Value;
            email.OrderGuid = info.OrderGuid;
            email.OrderType = info.OrderType + string.Empty;
            email.Subject = info.Subject;
            email.Body = info.Body;
            email.ToEmail = info.SendToList[0];
            email.CreateTime = DateTime.Now;
            return DAL.SysEmailManage.InsertSaleOrderEmailInfo(email);

        }

        #region IMail 成员
        public bool SentMail(string siteMark, string title, string context, bool isHtml, params string[] mailTo)
        {
            // Passes the mission to SynchroMessageQueue.Factory.Send under the name "mail" and
            // returns true once that call returns; nothing here checks delivery.
            MailModel.MissionInfo mail = new MailModel.MissionInfo(siteMark, title, context, isHtml, mailTo);
            SynchroMessageQueue.Factory.Send("mail", title, mail);
            return true;

        } 
        #endregion 
        #endregion
		
		public static Dictionary<string, object> GetMailServerAndMailTemplate(Dictionary<string, object> _dic)
        {
            // Both keys must be present, otherwise the method returns null. Their values are read
            // with ToString, so a null value throws.
            if (_dic == null || _dic.Count == 0 || !_dic.ContainsKey("websitemark") 
                || !_dic.ContainsKey("typename"))            
                return null;
            Dictionary<string, object> mailif = new Dictionary<string, object>();
            string websitemark = _dic["websitemark"].ToString();
            string tasketype = _dic["typename"].ToString();
            // The server is added under "mailserver" whatever GetModel returns. "mailtemplete" is
            // added only when a task row matches, so callers must check for that key.
            Model.EmailServices mailserver = DAL.EmailService.GetModel(websitemark);
            mailif.Add("mailserver", mailserver);
            Hashtable ht = new Hashtable();
            ht.Add(ARule.EmailTask.WebSiteMark, websitemark);
            ht.Add(ARule.EmailTask.MailTaskName, tasketype);
            DataSet mailservertask = DAL.SysEmailManage.SelectEmailTaskList(ht);
            if (mailservertask != null && mailservertask.Tables.Count != 0 && mailservertask.Tables[0].Rows.Count > 0)
            {
                // Only the first matching row is used. DBNull columns get defaults such as
                // DateTime.MinValue, 0, false, Guid.Empty or an empty string.
                DataTable dt = mailservertask.Tables[0];
                Model.EmailTask email = new EmailTask();
                email.Addtime = dt.Rows[0]["Addtime"] != DBNull.Value ? (System.DateTime)dt.Rows[0]["Addtime"] : DateTime.MinValue;
                email.Body = dt.Rows[0]["Body"] != DBNull.Value ? dt.Rows[0]["Body"].ToString() : string.Empty;
                email.Degree = dt.Rows[0]["Degree"] != DBNull.Value ? (int)dt.Rows[0]["Degree"] : 0;
                email.Description = dt.Rows[0]["Description"] != DBNull.Value ? dt.Rows[0]["Description"].ToString() : string.Empty;
                email.Enabled = dt.Rows[0]["Enabled"] != DBNull.Value ? (bool)dt.Rows[0]["Enabled"] : false;
                email.Guid = dt.Rows[0]["Guid"] != DBNull.Value ? (Guid)dt.Rows[0]["Guid"] : Guid.Empty;
                email.Interval = dt.Rows[0]["Interval"] != DBNull.Value ? (int)dt.Rows[0]["Interval"] : 0;
                email.IsBodyHtml = dt.Rows[0]["IsBodyHtml"] != DBNull.Value ? (bool)dt.Rows[0]["IsBodyHtml"] : false;
                email.MailTaskName = dt.Rows[0]["MailTaskName"] != DBNull.Value ? dt.Rows[0]["MailTaskName"].ToString() : string.Empty;
                email.MailTaskType = dt.Rows[0]["MailTaskType"] != DBNull.Value ? dt.Rows[0]["MailTaskType"].ToString() : string.Empty;
                email.StrDatetime = dt.Rows[0]["StrDatetime"] != DBNull.Value ? (System.DateTime)dt.Rows[0]["StrDatetime"] : DateTime.MinValue;
                email.Subject = dt.Rows[0]["Subject"] != DBNull.Value ? dt.Rows[0]["Subject"].ToString() : string.Empty;
                email.WebSiteMark = dt.Rows[0]["WebSiteMark"] != DBNull.Value ? dt.Rows[0]["WebSiteMark"].ToString() : string.Empty;
                mailif.Add("mailtemplete", email);
            }
            return mailif;
        }
    }
}
