/*
 * Business logic for web user accounts, each held as a login row (UserWebLogin) and a detail row
 * (UserWebInfo) tied by the detail's GuidUser, with a joined ViewWebUserInfo view used for
 * searches. Writes go through DAL.SaleGameUser and store passwords as a salted MD5 hex digest, a
 * colon and the salt; the login methods split that value and recompute the digest. Reads build a
 * Hashtable filter keyed by ARule constants, run a DAL query and copy DataSet rows into entities,
 * turning DBNull into empty strings, zeros, Guid.Empty or fixed dates. Common.RunAtForm decides
 * whether registration mail is queued and whether operator site and game filters apply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Configuration;

using Model;
using MailModel;
using Arguments;

using Entity;

namespace BLL.Web
{
    /// <summary>
    /// 用户管理 增删改查用户
    /// </summary>
    public class User
    {
        /// <summary>
        /// Hashes the key followed by the value, so the salt is the prefix of the hashed text: for
        /// salt "37" and password "secret" the digest is taken over "37secret". Each of the 16
        /// digest bytes becomes two hex digits, giving a 32-character lower-case string. Add,
        /// UserChangePassword, DoLogin and DoWorkLogin all store or compare this exact form, so
        /// changing the order, encoding or case here would stop every stored password from
        /// matching.
        /// </summary>
        private static string EncodePassword(string value, string key)
        {
            MD5CryptoServiceProvider s = new MD5CryptoServiceProvider();
            // Encoding.ASCII turns each character outside the ASCII range into '?' before hashing,
            // so the digest is computed over those replacement bytes rather than the original
            // characters.
            byte[] bytes = s.ComputeHash(Encoding.ASCII.GetBytes(key + value));
            string str = "";
            // ToString("X") drops a leading zero, and PadLeft restores it. For example, byte 0x0A
            // gives "A", which is padded to "0A". This keeps every byte at exactly two characters
            // and the whole string at 32.
            for (int i = 0; i < bytes.Length; i++)
                str += bytes[i].ToString("X").PadLeft(2, '0');
            // The upper-case hex produced by "X" is lowered here. Stored digests are lower case,
            // and DoLogin compares them with plain string inequality, which is case-sensitive.
            return str.ToLower();
        }
        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="userweblogin">登陆数据实体</param>
        /// <param name="userWebInfo">用户详细信息实体</param>
        /// <param name="needencrypt">明文密码是否需要加密</param>
        /// <returns>1 add success
        /// 0 add fail
        /// -1 loginname is repeat</returns>
        public static int Add(ref UserWebLogin userweblogin, UserWebInfo userWebInfo, Boolean needencrypt, SysUser operater)
        {
            // The login entity is passed by ref and its Guid is filled in place, so the caller
            // sees the generated key after the call. A Guid the caller already set is kept
            // unchanged.
            if (userweblogin.Guid == Guid.Empty)
                userweblogin.Guid = PickGold.Database.Common.NewDateCombine().Value;
            // The detail row is always linked to the login row's key, overwriting any GuidUser the
            // caller set, so both inserts below refer to the same user.
            if (userWebInfo.GuidUser != userweblogin.Guid)
                userWebInfo.GuidUser = userweblogin.Guid;
            // The detail row gets its own key, independent of the login key. As with the login, a
            // Guid the caller already set is kept.
            if (userWebInfo.Guid == Guid.Empty)
                userWebInfo.Guid = PickGold.Database.Common.NewDateCombine().Value;
            // The duplicate check runs before any hashing or insert. An existing login with the
            // same site mark and username returns -1 and leaves the database untouched. Because
            // GetLogin filters on both fields, the same username may still exist under another
            // site mark.
            UserWebLogin t = GetLogin(userweblogin.WebSiteMark, userweblogin.Username);
            if (t != null) return -1;


            // When needencrypt is false, the Password field is inserted exactly as given. The
            // caller must then already supply the digest:salt form that DoLogin splits, or logins
            // for that user will be refused.
            if (needencrypt)
            {
                // The salt is the hundredths-of-a-second part of the current local time, formatted
                // "ff", so it is always two digits from "00" to "99". A call at 12:00:05.372 gives
                // "37".
                string datatime = DateTime.Now.ToString("ff");
                // After this line the caller's entity holds the stored form, a 32-character digest
                // followed by a colon and the salt such as "37", not the plain password.
                userweblogin.Password = EncodePassword(userweblogin.Password, datatime) + ":" + datatime;
            }
            // The login row is written first. If that insert fails, nothing else has been written
            // and 0 is returned.
            if (!DAL.SaleGameUser.InsertUserWebLogin(userweblogin)) return 0;
            try
            {
                // The detail insert follows. On a false result or an exception, the login row just
                // inserted is deleted again so that no login is left without its detail row.
                if (DAL.SaleGameUser.InsertUserWebInfo(userWebInfo))
                {
                    // Mail is attempted only after both rows exist. SentMailOnAdd decides for
                    // itself whether anything is actually queued.
                    SentMailOnAdd(userweblogin, userWebInfo.Email);
                    return 1;
                }
                else
                {
                    // This undoes the login insert when the detail insert returned false; 0 is
                    // returned after it in either case.
                    DAL.SaleGameUser.DeleteUserWebLogin(userweblogin.Guid);
                    return 0;
                }
            }
            catch
            {
                DAL.SaleGameUser.DeleteUserWebLogin(userweblogin.Guid);
                return 0;
            }
        }

        /// <summary>
        /// Queues a registration mail for a newly added user. It does nothing unless
        /// Common.RunAtForm is true and an enabled email task with the registration name exists for
        /// the user's site mark. Otherwise the subject and body templates get their placeholders
        /// filled and are handed to the message queue.
        /// </summary>
        private static void SentMailOnAdd(UserWebLogin user, string mail)
        {
            if (!Common.RunAtForm) return;
            // The task is looked up per site mark, so each site can have its own registration
            // template or none at all. A missing or disabled task ends the method silently.
            EmailTask task = DAL.SysEmail.SelectEmailTask("用户注册", user.WebSiteMark);
            if (task == null || !task.Enabled) return;

            // MailBodyTag supplies the placeholder strings. Each of the three placeholders is
            // replaced first in the subject and then in the body, with String.Replace substituting
            // every occurrence, not just the first.
            MailBodyTag tag = new MailBodyTag();
            string subject = task.Subject;
            subject = subject.Replace(tag.WebSiteMark, user.WebSiteMark);
            subject = subject.Replace(tag.UserName, user.Username);
            subject = subject.Replace(tag.FullName, user.Fullname);
            string body = task.Body;
            body = body.Replace(tag.WebSiteMark, user.WebSiteMark);
            body = body.Replace(tag.UserName, user.Username);
            body = body.Replace(tag.FullName, user.Fullname);
            // The mission carries the site mark, the filled subject and body, the task's HTML
            // flag, and a one-element recipient array holding the email address that Add took from
            // the detail entity.
            MailModel.MissionInfo info = new MailModel.MissionInfo(user.WebSiteMark, subject, body, task.IsBodyHtml, new string[] { mail });
            // Sends on the "mail" channel under the task's MailTaskName. Add returns 1 after this
            // method without reading any result from the send.
            SynchroMessageQueue.Factory.Send(
                "mail",
                task.MailTaskName,
                info);

        }
        #region web用户密码操作

        /// <summary>
        /// web用户找回密码
        /// </summary>
        public static bool UserGetPassword(Arguments.Web.UserPasswordGet args)
        {
            // Finds the account by site mark, username and email together, so all three must match
            // a single row of the user view. Only the first matching row is used.
            Hashtable wherelist = new Hashtable();

            wherelist.Add(ARule.ViewWebUserInfo.WebSiteMark, args.WebSiteMark);
            wherelist.Add(ARule.ViewWebUserInfo.Username, args.UserName);
            wherelist.Add(ARule.ViewWebUserInfo.Email, args.Email);

            // Passes 1 as the count argument of the view query, the same slot that GetViewList
            // fills from args.Count and that GetView fills with 0.
            DataSet myDs = DAL.SaleGameUser.SelectViewWebUserInfo(wherelist, 1);

            if (myDs != null
                && myDs.Tables.Count > 0
                && myDs.Tables[0].Rows.Count > 0)
            {
                // The login key is read from the view's UserLoginGuid column as text and parsed
                // back into a Guid. The password change below is applied to the login row with
                // that key.
                Guid userloginguid = new System.Guid(myDs.Tables[0].Rows[0]["UserLoginGuid"].ToString());
                // A new random 8-character password replaces the old one. The old password is
                // never read or recovered.
                String newpassword = global::Common.String.Random(8);
                // Strings are immutable, so this keeps the plain text even after
                // UserChangePassword reassigns newpassword through ref to the digest:salt form.
                String plainpassword = newpassword.Clone().ToString();
                
                // Passing true makes UserChangePassword salt and hash the password and write the
                // result back into newpassword. From this point on, newpassword holds the stored
                // form, not the text the user will type.
                UserChangePassword(userloginguid, ref newpassword, true);

                Arguments.Web.UserPasswordSet info = new Arguments.Web.UserPasswordSet();
                info.NewPassword = newpassword;
                info.UserGuid = userloginguid;
                // The trigger receives the plain password, the stored form and login key packed in
                // info, and the original request arguments. True is returned after it runs.
                Trigger.WebUserPasswordCall(plainpassword, info, args);
                return true;
            }
            else
            {
                return false;
            }


        }
        /// <summary>
        /// Replaces a login's stored password. The login must exist and pwd must not be the empty
        /// string, or false is returned before any write. With needencrypt, the plain text is
        /// hashed with a fresh two-digit salt and the ref argument is overwritten with the stored
        /// digest:salt form, which UserGetPassword relies on. Without it, pwd is written unchanged.
        /// </summary>
        public static bool UserChangePassword(Guid loginGuid, ref string pwd, bool needencrypt)
        {
            UserWebLogin login = DAL.SaleGameUser.SelectUserWebLogin(loginGuid);
            if (login == null || pwd == string.Empty) return false;
            if (needencrypt)
            {
                string datatime = DateTime.Now.ToString("ff");
                pwd = EncodePassword(pwd, datatime) + ":" + datatime;
            }
            Hashtable wherelist = new Hashtable();
            // Only the Password column goes into the update set, so status, type and every other
            // login field keep their stored values.
            wherelist.Add(ARule.UserWebLogin.Password, pwd);
            return DAL.SaleGameUser.UpdateUserWebLogin(wherelist, loginGuid);

        }
        #endregion

        /// <summary>
        /// 修改用户
        /// </summary>
        /// <param name="userweblogin">登陆数据实体</param>
        /// <param name="userwebinfo">用户详细信息实体</param>
        /// <param name="operater">操作者身份信息实体</param>
        /// <returns>是否修改成功</returns>
        public static bool Edit(UserWebLogin userweblogin, UserWebInfo userwebinfo, SysUser operater)
        {
            // Either entity may be null so that only the other table is updated. When both are
            // given, they must belong to the same user, or nothing is written and false is
            // returned.
            if (userweblogin != null && userwebinfo != null)
            {
                if (userweblogin.Guid != userwebinfo.GuidUser) return false;
            }
            // result stays false when both entities are null. When only the login is given, result
            // is that update's outcome; when the detail is given, it ends as the detail update's
            // outcome.
            bool result = false;
            UserWebLogin ologin = null;
            Hashtable wherelist = new Hashtable();
            // The login must exist under its Guid. Its row is loaded only to prove that, and the
            // loaded copy is reused by the detail branch below to skip a second lookup.
            if (userweblogin != null)
            {
                // A login entity with Guid.Empty cannot identify a row, so false is returned
                // before any lookup.
                if (userweblogin.Guid == Guid.Empty) return false;
                ologin = DAL.SaleGameUser.SelectUserWebLogin(userweblogin.Guid);
                if (ologin == null) return false;

                // Fields act as a partial update. Only values the caller actually set are put into
                // the update set, and everything else keeps its stored value.
                if (userweblogin.Fullname != null && userweblogin.Fullname != string.Empty) wherelist.Add(ARule.UserWebLogin.Fullname, userweblogin.Fullname);

                // int.MinValue marks Status as not set, so a Status of 0 is written. UserType and
                // Integral below are skipped when 0, so neither can be set to 0 through this
                // method.
                if (userweblogin.Status != int.MinValue) wherelist.Add(ARule.UserWebLogin.Status, userweblogin.Status);
                if (userweblogin.UserLevel != null && userweblogin.UserLevel != string.Empty) wherelist.Add(ARule.UserWebLogin.UserLevel, userweblogin.UserLevel);
                if (userweblogin.UserType != 0) wherelist.Add(ARule.UserWebLogin.UserType, userweblogin.UserType);
                if (userweblogin.Integral != 0) wherelist.Add(ARule.UserWebLogin.Integral, userweblogin.Integral);

                // Only the empty string is skipped for WebSiteMark, unlike the null-and-empty
                // checks used for the text fields above.
                if (userweblogin.WebSiteMark != string.Empty) wherelist.Add(ARule.UserWebLogin.WebSiteMark, userweblogin.WebSiteMark);

                // A failed login update returns false at once, before the detail row is touched.
                result = DAL.SaleGameUser.UpdateUserWebLogin(wherelist, userweblogin.Guid);
                if (!result) return false;
            }
            if (userwebinfo != null)
            {
                // When only the detail is given, the owning login is looked up by GuidUser. A
                // detail whose user has no login row is rejected.
                if (ologin == null) ologin = DAL.SaleGameUser.SelectUserWebLogin(userwebinfo.GuidUser);
                if (ologin == null) return false;
                // The detail row is updated by its own Guid, not by GuidUser, so the caller must
                // supply the detail's key as GetInfo returns it.
                if (userwebinfo.Guid == Guid.Empty) return false;

                // The same Hashtable is reused, so it is cleared here to keep login columns out of
                // the detail update.
                wherelist.Clear();

                if (userwebinfo.AccountBand != null && userwebinfo.AccountBand != string.Empty) wherelist.Add(ARule.UserWebInfo.AccountBand, userwebinfo.AccountBand);
                if (userwebinfo.AccountCode != null && userwebinfo.AccountCode != string.Empty) wherelist.Add(ARule.UserWebInfo.AccountCode, userwebinfo.AccountCode);
                if (userwebinfo.AccountName != null && userwebinfo.AccountName != string.Empty) wherelist.Add(ARule.UserWebInfo.AccountName, userwebinfo.AccountName);
                if (userwebinfo.City != null && userwebinfo.City != string.Empty) wherelist.Add(ARule.UserWebInfo.City, userwebinfo.City);
                if (userwebinfo.CommanyName != null && userwebinfo.CommanyName != string.Empty) wherelist.Add(ARule.UserWebInfo.CommanyName, userwebinfo.CommanyName);
                if (userwebinfo.Comments != null && userwebinfo.Comments != string.Empty) wherelist.Add(ARule.UserWebInfo.Comments, userwebinfo.Comments);
                if (userwebinfo.Country != null && userwebinfo.Country != string.Empty) wherelist.Add(ARule.UserWebInfo.Country, userwebinfo.Country);
                if (userwebinfo.Email != null && userwebinfo.Email != string.Empty) wherelist.Add(ARule.UserWebInfo.Email, userwebinfo.Email);
                if (userwebinfo.LinkMan != null && userwebinfo.LinkMan != string.Empty) wherelist.Add(ARule.UserWebInfo.LinkMan, userwebinfo.LinkMan);

                if (userwebinfo.MSNQQ != null && userwebinfo.MSNQQ != string.Empty) wherelist.Add(ARule.UserWebInfo.MSNQQ, userwebinfo.MSNQQ);
                if (userwebinfo.PhoneOne != null && userwebinfo.PhoneOne != string.Empty) wherelist.Add(ARule.UserWebInfo.PhoneOne, userwebinfo.PhoneOne);
                if (userwebinfo.PhoneTwo != null && userwebinfo.PhoneTwo != string.Empty) wherelist.Add(ARule.UserWebInfo.PhoneTwo, userwebinfo.PhoneTwo);

                if (userwebinfo.Province != null && userwebinfo.Province != string.Empty) wherelist.Add(ARule.UserWebInfo.Province, userwebinfo.Province);
                if (userwebinfo.ZipCode != null && userwebinfo.ZipCode != string.Empty) wherelist.Add(ARule.UserWebInfo.ZipCode, userwebinfo.ZipCode);
                if (userwebinfo.UserLevel != null && userwebinfo.UserLevel != string.Empty) wherelist.Add(ARule.UserWebInfo.UserLevel, userwebinfo.UserLevel);
                // Address is the only detail field checked just for null. An empty string is
                // therefore written and clears a stored address, whereas every other text field is
                // skipped when empty.
                if (userwebinfo.Address != null) wherelist.Add(ARule.UserWebInfo.Address, userwebinfo.Address);


                // BirthdayTime, FeastDay and GuidUser are never put into this update set, so Edit
                // cannot change them.
                result = DAL.SaleGameUser.UpdateUserWebInfo(wherelist, userwebinfo.Guid);
            }
            return result;
        }
        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="guid">用户编号</param>
        /// <returns>是否删除成功</returns>
        public static bool Delete(Guid guid)
        {
            // Deletes by login Guid through the same DAL call that Add uses to undo a
            // half-finished insert.
            return DAL.SaleGameUser.DeleteUserWebLogin(guid);
        }
        /// <summary>
        /// 获取用户登陆数据
        /// </summary>
        /// <param name="userguid">用户编号</param>
        /// <returns>存在返回用户登陆数据实体，否则返回null</returns>
        public static UserWebLogin GetLogin(Guid userguid)
        {
            // A direct lookup by login Guid. Edit and UserChangePassword use the same DAL call to
            // test whether a login exists.
            return DAL.SaleGameUser.SelectUserWebLogin(userguid);
        }
        /// <summary>
        /// 获取用户登陆数据
        /// </summary>
        /// <param name="websitemark">登陆的网站</param>
        /// <param name="username">登陆名</param>
        /// <returns>存在返回用户登陆数据实体，否则返回null</returns>
        public static UserWebLogin GetLogin(string websitemark, string username)
        {
            // Filters on both site mark and username. This is the pair that Add treats as unique
            // and that DoLogin uses to find the account.
            Hashtable wherelist = new Hashtable();
            wherelist.Add(ARule.UserWebLogin.WebSiteMark, websitemark);
            wherelist.Add(ARule.UserWebLogin.Username, username);
            // Uses the same list query as GetList, here with exactly two filter keys.
            DataSet myDs = DAL.SaleGameUser.SelectUserWebLoginList(wherelist);
            // No dataset, no table or no row all give null. Add reads null as "name free", and
            // DoLogin reads it as "login failed".
            if (myDs == null || myDs.Tables.Count <= 0) return null;

            DataTable mydt = myDs.Tables[0];
            if (mydt.Rows.Count == 0) return null;
            // Only the first row is mapped; any further matching rows are ignored.
            UserWebLogin mythis = new UserWebLogin();

            // Each column falls back when DBNull: dates to 1 January 1900, text to the empty
            // string, integers to 0 and Guid to Guid.Empty. A null Password therefore becomes "",
            // which has no colon and fails DoLogin's two-part check.
            mythis.CreateTime = myDs.Tables[0].Rows[0]["CreateTime"] != DBNull.Value ? (DateTime)myDs.Tables[0].Rows[0]["CreateTime"] : DateTime.Parse("1900-1-1 00:00:00");
            mythis.Fullname = myDs.Tables[0].Rows[0]["Fullname"] != DBNull.Value ? myDs.Tables[0].Rows[0]["Fullname"].ToString() : "";
            mythis.Guid = myDs.Tables[0].Rows[0]["Guid"] != DBNull.Value ? (System.Guid)myDs.Tables[0].Rows[0]["Guid"] : System.Guid.Empty;
            mythis.lastLogiinIp = myDs.Tables[0].Rows[0]["lastLogiinIp"] != DBNull.Value ? myDs.Tables[0].Rows[0]["lastLogiinIp"].ToString() : "";
            mythis.lastLoginTime = myDs.Tables[0].Rows[0]["lastLoginTime"] != DBNull.Value ? (DateTime)myDs.Tables[0].Rows[0]["lastLoginTime"] : DateTime.Parse("1900-1-1 00:00:00");
            mythis.UserLevel = myDs.Tables[0].Rows[0]["UserLevel"] != DBNull.Value ? myDs.Tables[0].Rows[0]["UserLevel"].ToString() : "";
            mythis.LoginCount = myDs.Tables[0].Rows[0]["LoginCount"] != DBNull.Value ? (int)myDs.Tables[0].Rows[0]["LoginCount"] : 0;
            mythis.Password = myDs.Tables[0].Rows[0]["Password"] != DBNull.Value ? myDs.Tables[0].Rows[0]["Password"].ToString() : "";
            mythis.Status = myDs.Tables[0].Rows[0]["Status"] != DBNull.Value ? (int)myDs.Tables[0].Rows[0]["Status"] : 0;
            mythis.Username = myDs.Tables[0].Rows[0]["Username"] != DBNull.Value ? myDs.Tables[0].Rows[0]["Username"].ToString() : "";
            mythis.UserType = myDs.Tables[0].Rows[0]["UserType"] != DBNull.Value ? (int)myDs.Tables[0].Rows[0]["UserType"] : 0;
            mythis.WebSiteMark = myDs.Tables[0].Rows[0]["WebSiteMark"] != DBNull.Value ? myDs.Tables[0].Rows[0]["WebSiteMark"].ToString() : "";

            // The table and dataset are disposed only after every field has been copied into the
            // entity.
            mydt.Dispose();
            myDs.Dispose();

            return mythis;
        }

        /// <summary>
        /// Uses the same mapping as the site-scoped overload but filters on username alone. When
        /// the name exists under several site marks, the row returned is the first one the DAL
        /// query yields.
        /// </summary>
        public static UserWebLogin GetLogin(string username)
        {
            Hashtable wherelist = new Hashtable();
            wherelist.Add(ARule.UserWebLogin.Username, username);
            DataSet myDs = DAL.SaleGameUser.SelectUserWebLoginList(wherelist);
            if (myDs == null || myDs.Tables.Count <= 0) return null;

            DataTable mydt = myDs.Tables[0];
            if (mydt.Rows.Count == 0) return null;
            UserWebLogin mythis = new UserWebLogin();

            mythis.CreateTime = myDs.Tables[0].Rows[0]["CreateTime"] != DBNull.Value ? (DateTime)myDs.Tables[0].Rows[0]["CreateTime"] : DateTime.Parse("1900-1-1 00:00:00");
            mythis.Fullname = myDs.Tables[0].Rows[0]["Fullname"] != DBNull.Value ? myDs.Tables[0].Rows[0]["Fullname"].ToString() : "";
            mythis.Guid = myDs.Tables[0].Rows[0]["Guid"] != DBNull.Value ? (System.Guid)myDs.Tables[0].Rows[0]["Guid"] : System.Guid.Empty;
            mythis.lastLogiinIp = myDs.Tables[0].Rows[0]["lastLogiinIp"] != DBNull.Value ? myDs.Tables[0].Rows[0]["lastLogiinIp"].ToString() : "";
            mythis.lastLoginTime = myDs.Tables[0].Rows[0]["lastLoginTime"] != DBNull.Value ? (DateTime)myDs.Tables[0].Rows[0]["lastLoginTime"] : DateTime.Parse("1900-1-1 00:00:00");
            mythis.UserLevel = myDs.Tables[0].Rows[0]["UserLevel"] != DBNull.Value ? myDs.Tables[0].Rows[0]["UserLevel"].ToString() : "";
            mythis.LoginCount = myDs.Tables[0].Rows[0]["LoginCount"] != DBNull.Value ? (int)myDs.Tables[0].Rows[0]["LoginCount"] : 0;
            mythis.Password = myDs.Tables[0].Rows[0]["Password"] != DBNull.Value ? myDs.Tables[0].Rows[0]["Password"].ToString() : "";
            mythis.Status = myDs.Tables[0].Rows[0]["Status"] != DBNull.Value ? (int)myDs.Tables[0].Rows[0]["Status"] : 0;
            mythis.Username = myDs.Tables[0].Rows[0]["Username"] != DBNull.Value ? myDs.Tables[0].Rows[0]["Username"].ToString() : "";
            mythis.UserType = myDs.Tables[0].Rows[0]["UserType"] != DBNull.Value ? (int)myDs.Tables[0].Rows[0]["UserType"] : 0;
            mythis.WebSiteMark = myDs.Tables[0].Rows[0]["WebSiteMark"] != DBNull.Value ? myDs.Tables[0].Rows[0]["WebSiteMark"].ToString() : "";

            mydt.Dispose();
            myDs.Dispose();

            return mythis;
        }
        /// <summary>
        /// 获取用户列表
        /// </summary>
        /// <param name="args">查询参数实体</param>
        /// <returns>返回查询结果集合</returns>
        public static IList<UserWebLogin> GetList(WebUserQuery args)
        {

            // An empty list, never null, is returned when the query yields no dataset or no
            // tables.
            IList<UserWebLogin> mylist = new List<UserWebLogin>();
            Hashtable wherelist = new Hashtable();
            // A null args object or blank fields add no filter, so the query can run with an empty
            // Hashtable.
            if (args != null && !string.IsNullOrEmpty(args.WebSiteMark)) wherelist.Add(ARule.UserWebLogin.WebSiteMark, args.WebSiteMark);
            if (args != null && !string.IsNullOrEmpty(args.UserName)) wherelist.Add(ARule.UserWebLogin.Username, args.UserName);

            DataSet myDs = DAL.SaleGameUser.SelectUserWebLoginList(wherelist);
            if (myDs == null || myDs.Tables.Count <= 0) return mylist;

            DataTable mydt = myDs.Tables[0];
            // Rows are mapped in the order the DAL returns them, using the same DBNull fallbacks
            // as GetLogin.
            for (int i = 0; i < mydt.Rows.Count; i++)
            {
                UserWebLogin mythis = new UserWebLogin();

                mythis.CreateTime = myDs.Tables[0].Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)myDs.Tables[0].Rows[i]["CreateTime"] : DateTime.Parse("1900-1-1 00:00:00");
                mythis.Fullname = myDs.Tables[0].Rows[i]["Fullname"] != DBNull.Value ? myDs.Tables[0].Rows[i]["Fullname"].ToString() : "";
                mythis.Guid = myDs.Tables[0].Rows[i]["Guid"] != DBNull.Value ? (System.Guid)myDs.Tables[0].Rows[i]["Guid"] : System.Guid.Empty;
                mythis.lastLogiinIp = myDs.Tables[0].Rows[i]["lastLogiinIp"] != DBNull.Value ? myDs.Tables[0].Rows[i]["lastLogiinIp"].ToString() : "";
                mythis.lastLoginTime = myDs.Tables[0].Rows[i]["lastLoginTime"] != DBNull.Value ? (DateTime)myDs.Tables[0].Rows[i]["lastLoginTime"] : DateTime.Parse("1900-1-1 00:00:00");
                mythis.UserLevel = myDs.Tables[0].Rows[i]["UserLevel"] != DBNull.Value ? myDs.Tables[0].Rows[i]["UserLevel"].ToString() : "";
                mythis.LoginCount = myDs.Tables[0].Rows[i]["LoginCount"] != DBNull.Value ? (int)myDs.Tables[0].Rows[i]["LoginCount"] : 0;
                mythis.Password = myDs.Tables[0].Rows[i]["Password"] != DBNull.Value ? myDs.Tables[0].Rows[i]["Password"].ToString() : "";
                mythis.Status = myDs.Tables[0].Rows[i]["Status"] != DBNull.Value ? (int)myDs.Tables[0].Rows[i]["Status"] : 0;
                mythis.Username = myDs.Tables[0].Rows[i]["Username"] != DBNull.Value ? myDs.Tables[0].Rows[i]["Username"].ToString() : "";
                mythis.UserType = myDs.Tables[0].Rows[i]["UserType"] != DBNull.Value ? (int)myDs.Tables[0].Rows[i]["UserType"] : 0;
                mythis.WebSiteMark = myDs.Tables[0].Rows[i]["WebSiteMark"] != DBNull.Value ? myDs.Tables[0].Rows[i]["WebSiteMark"].ToString() : "";
                mylist.Add(mythis);

            }

            mydt.Dispose();
            myDs.Dispose();


            return mylist;
        }
        /// <summary>
        /// 获取用户详细信息
        /// </summary>
        /// <param name="userguid">用户编号</param>
        /// <returns>存在返回用户详细信息实体，反之亦然</returns>
        public static UserWebInfo GetInfo(Guid userguid)
        {
            // Looks up the detail row by GuidUser, that is by the owning login's key, not by the
            // detail's own Guid.
            Hashtable wherelist = new Hashtable();
            wherelist.Add(ARule.UserWebInfo.GuidUser, userguid);
            DataSet myDs = DAL.SaleGameUser.SelectUserWebInfoList(wherelist);
            // No dataset, table or row yields null. Otherwise only the first row is mapped.
            if (myDs == null || myDs.Tables.Count <= 0 || myDs.Tables[0].Rows.Count <= 0) return null;
            DataTable mydt = myDs.Tables[0];
            UserWebInfo mythis = new UserWebInfo();
            mythis.AccountBand = mydt.Rows[0]["AccountBand"] != DBNull.Value ? mydt.Rows[0]["AccountBand"].ToString() : "";
            mythis.AccountCode = mydt.Rows[0]["AccountCode"] != DBNull.Value ? mydt.Rows[0]["AccountCode"].ToString() : "";
            mythis.AccountName = mydt.Rows[0]["AccountName"] != DBNull.Value ? mydt.Rows[0]["AccountName"].ToString() : "";
            mythis.Address = mydt.Rows[0]["Address"] != DBNull.Value ? mydt.Rows[0]["Address"].ToString() : "";
            // Date columns fall back to DateTime.MinValue here, unlike the 1900 default that
            // GetLogin uses for login dates.
            mythis.BirthdayTime = mydt.Rows[0]["BirthdayTime"] != DBNull.Value ? (DateTime)mydt.Rows[0]["BirthdayTime"] : DateTime.MinValue;
            mythis.City = mydt.Rows[0]["City"] != DBNull.Value ? mydt.Rows[0]["City"].ToString() : "";
            mythis.CommanyName = mydt.Rows[0]["CommanyName"] != DBNull.Value ? mydt.Rows[0]["CommanyName"].ToString() : "";
            mythis.Comments = mydt.Rows[0]["Comments"] != DBNull.Value ? mydt.Rows[0]["Comments"].ToString() : "";
            mythis.Country = mydt.Rows[0]["Country"] != DBNull.Value ? mydt.Rows[0]["Country"].ToString() : "";
            mythis.Email = mydt.Rows[0]["Email"] != DBNull.Value ? mydt.Rows[0]["Email"].ToString() : "";
            mythis.FeastDay = mydt.Rows[0]["FeastDay"] != DBNull.Value ? (DateTime)mydt.Rows[0]["FeastDay"] : DateTime.MinValue;
            mythis.Guid = mydt.Rows[0]["Guid"] != DBNull.Value ? (System.Guid)mydt.Rows[0]["Guid"] : System.Guid.Empty;
            mythis.GuidUser = mydt.Rows[0]["GuidUser"] != DBNull.Value ? (System.Guid)mydt.Rows[0]["GuidUser"] : System.Guid.Empty;
            mythis.LinkMan = mydt.Rows[0]["LinkMan"] != DBNull.Value ? mydt.Rows[0]["LinkMan"].ToString() : "";
            mythis.MSNQQ = mydt.Rows[0]["MSNQQ"] != DBNull.Value ? mydt.Rows[0]["MSNQQ"].ToString() : "";
            mythis.PhoneOne = mydt.Rows[0]["PhoneOne"] != DBNull.Value ? mydt.Rows[0]["PhoneOne"].ToString() : "";
            mythis.PhoneTwo = mydt.Rows[0]["PhoneTwo"] != DBNull.Value ? mydt.Rows[0]["PhoneTwo"].ToString() : "";
            mythis.Province = mydt.Rows[0]["Province"] != DBNull.Value ? mydt.Rows[0]["Province"].ToString() : "";
            mythis.UserLevel = mydt.Rows[0]["UserLevel"] != DBNull.Value ? mydt.Rows[0]["UserLevel"].ToString() : "";
            mythis.ZipCode = mydt.Rows[0]["ZipCode"] != DBNull.Value ? mydt.Rows[0]["ZipCode"].ToString() : "";

            myDs.Dispose();
            return mythis;
        }
        /// <summary>
        /// 获取用户详细信息
        /// </summary>
        /// <param name="userguid">用户编号</param>
        /// <returns>存在，返回详细信息实体，否则返回null</returns>
        public static UserWebInfo GetUserInfo(Guid userguid)
        {
            Hashtable wherelist = new Hashtable();
            wherelist.Add(ARule.UserWebInfo.GuidUser, userguid);
            // Uses the same filter and mapping as GetInfo, but reads through
            // DAL.SaleGameUser.GetUserInfo instead of SelectUserWebInfoList.
            DataSet myDs = DAL.SaleGameUser.GetUserInfo(wherelist);
            if (myDs == null || myDs.Tables.Count <= 0 || myDs.Tables[0].Rows.Count <= 0) return null;
            DataTable mydt = myDs.Tables[0];
            UserWebInfo mythis = new UserWebInfo();
            mythis.AccountBand = mydt.Rows[0]["AccountBand"] != DBNull.Value ? mydt.Rows[0]["AccountBand"].ToString() : "";
            mythis.AccountCode = mydt.Rows[0]["AccountCode"] != DBNull.Value ? mydt.Rows[0]["AccountCode"].ToString() : "";
            mythis.AccountName = mydt.Rows[0]["AccountName"] != DBNull.Value ? mydt.Rows[0]["AccountName"].ToString() : "";
            mythis.Address = mydt.Rows[0]["Address"] != DBNull.Value ? mydt.Rows[0]["Address"].ToString() : "";
            mythis.BirthdayTime = mydt.Rows[0]["BirthdayTime"] != DBNull.Value ? (DateTime)mydt.Rows[0]["BirthdayTime"] : DateTime.MinValue;
            mythis.City = mydt.Rows[0]["City"] != DBNull.Value ? mydt.Rows[0]["City"].ToString() : "";
            mythis.CommanyName = mydt.Rows[0]["CommanyName"] != DBNull.Value ? mydt.Rows[0]["CommanyName"].ToString() : "";
            mythis.Comments = mydt.Rows[0]["Comments"] != DBNull.Value ? mydt.Rows[0]["Comments"].ToString() : "";
            mythis.Country = mydt.Rows[0]["Country"] != DBNull.Value ? mydt.Rows[0]["Country"].ToString() : "";
            mythis.Email = mydt.Rows[0]["Email"] != DBNull.Value ? mydt.Rows[0]["Email"].ToString() : "";
            mythis.FeastDay = mydt.Rows[0]["FeastDay"] != DBNull.Value ? (DateTime)mydt.Rows[0]["FeastDay"] : DateTime.MinValue;
            mythis.Guid = mydt.Rows[0]["Guid"] != DBNull.Value ? (System.Guid)mydt.Rows[0]["Guid"] : System.Guid.Empty;
            mythis.GuidUser = mydt.Rows[0]["GuidUser"] != DBNull.Value ? (System.Guid)mydt.Rows[0]["GuidUser"] : System.Guid.Empty;
            mythis.LinkMan = mydt.Rows[0]["LinkMan"] != DBNull.Value ? mydt.Rows[0]["LinkMan"].ToString() : "";
            mythis.MSNQQ = mydt.Rows[0]["MSNQQ"] != DBNull.Value ? mydt.Rows[0]["MSNQQ"].ToString() : "";
            mythis.PhoneOne = mydt.Rows[0]["PhoneOne"] != DBNull.Value ? mydt.Rows[0]["PhoneOne"].ToString() : "";
            mythis.PhoneTwo = mydt.Rows[0]["PhoneTwo"] != DBNull.Value ? mydt.Rows[0]["PhoneTwo"].ToString() : "";
            mythis.Province = mydt.Rows[0]["Province"] != DBNull.Value ? mydt.Rows[0]["Province"].ToString() : "";
            mythis.UserLevel = mydt.Rows[0]["UserLevel"] != DBNull.Value ? mydt.Rows[0]["UserLevel"].ToString() : "";
            mythis.ZipCode = mydt.Rows[0]["ZipCode"] != DBNull.Value ? mydt.Rows[0]["ZipCode"].ToString() : "";

            myDs.Dispose();

            return mythis;
        }

        /// <summary>
        /// 通过一组用户GUID获取一组用户的GUID与本站备注信息的Dictionary
        /// </summary>
        /// <param name="list">用户金表guid列表</param>
        public static Dictionary<Guid, string> GetUserWebInfoByGuids(List<Guid> list)
        {
            // A null or empty list returns null before any query runs.
            if (list == null || list.Count <= 0) return null;
            string ids = string.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                // Builds a comma-separated list of quoted Guids for the DAL. Two Guids a and b
                // become 'a','b', with no comma after the last one. Each Guid is written in its
                // standard hyphenated text form.
                ids += (i == list.Count - 1) ? "'" + list[i] + "'" : "'" + list[i] + "',";
            }

            DataSet myDs = DAL.SaleGameUser.GetUserWebInfoByGuids(ids);
            if (myDs == null || myDs.Tables.Count <= 0 || myDs.Tables[0].Rows.Count <= 0) return null;
            DataTable mydt = myDs.Tables[0];
            Dictionary<Guid, string> dictionary = new Dictionary<Guid, string>();
            Guid guid = Guid.Empty;
            string comments = string.Empty;
            // Maps each user Guid to its Comments text. A DBNull Guid becomes Guid.Empty, and a
            // DBNull comment becomes the empty string.
            for (int j = 0; j < mydt.Rows.Count; j++)
            {
                guid = mydt.Rows[j]["GuidUser"] != DBNull.Value ? (System.Guid)mydt.Rows[j]["GuidUser"] : System.Guid.Empty;
                // When several rows share a GuidUser, the first row's comment wins and later rows
                // are skipped.
                if (dictionary.ContainsKey(guid)) continue;
                comments = mydt.Rows[j]["Comments"] != DBNull.Value ? mydt.Rows[j]["Comments"].ToString() : "";
                dictionary.Add(guid, comments);
            }
            string str = string.Empty;
            // After the user entries, Guid.Empty is added as an extra key whose value is the
            // notify_url application setting. Whenever rows were found, the returned dictionary
            // therefore carries that URL alongside the comments.
            str = ConfigurationManager.AppSettings["notify_url"].ToString();
            dictionary.Add(System.Guid.Empty, str);

            return dictionary;

        }

        /// <summary>
        /// 通过一组用户GUID获取一组用户的信息
        /// </summary>
        /// <param name="list">用户金表guid列表</param>
        public static IList<UserWebInfo> GetUserListByGuids(IList<Guid> list)
        {
            // Uses the same quoted-Guid list and DAL query as GetUserWebInfoByGuids, but maps
            // every row into a full UserWebInfo with no de-duplication. Null is returned for an
            // empty input or an empty result.
            if (list == null || list.Count <= 0) return null;
            string ids = string.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                ids += (i == list.Count - 1) ? "'" + list[i] + "'" : "'" + list[i] + "',";
            }

            DataSet myDs = DAL.SaleGameUser.GetUserWebInfoByGuids(ids);
            if (myDs == null || myDs.Tables.Count <= 0 || myDs.Tables[0].Rows.Count <= 0) return null;
            DataTable mydt = myDs.Tables[0];
            IList<UserWebInfo> mythisList = new List<UserWebInfo>();
            // Rows keep the DAL's order, and the DBNull fallbacks match GetInfo.
            for (int i = 0; i < mydt.Rows.Count; i++)
            {
                UserWebInfo mythis = new UserWebInfo();
                mythis.AccountBand = mydt.Rows[i]["AccountBand"] != DBNull.Value ? mydt.Rows[i]["AccountBand"].ToString() : "";
                mythis.AccountCode = mydt.Rows[i]["AccountCode"] != DBNull.Value ? mydt.Rows[i]["AccountCode"].ToString() : "";
                mythis.AccountName = mydt.Rows[i]["AccountName"] != DBNull.Value ? mydt.Rows[i]["AccountName"].ToString() : "";
                mythis.Address = mydt.Rows[i]["Address"] != DBNull.Value ? mydt.Rows[i]["Address"].ToString() : "";
                mythis.BirthdayTime = mydt.Rows[i]["BirthdayTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["BirthdayTime"] : DateTime.MinValue;
                mythis.City = mydt.Rows[i]["City"] != DBNull.Value ? mydt.Rows[i]["City"].ToString() : "";
                mythis.CommanyName = mydt.Rows[i]["CommanyName"] != DBNull.Value ? mydt.Rows[i]["CommanyName"].ToString() : "";
                mythis.Comments = mydt.Rows[i]["Comments"] != DBNull.Value ? mydt.Rows[i]["Comments"].ToString() : "";
                mythis.Country = mydt.Rows[i]["Country"] != DBNull.Value ? mydt.Rows[i]["Country"].ToString() : "";
                mythis.Email = mydt.Rows[i]["Email"] != DBNull.Value ? mydt.Rows[i]["Email"].ToString() : "";
                mythis.FeastDay = mydt.Rows[i]["FeastDay"] != DBNull.Value ? (DateTime)mydt.Rows[i]["FeastDay"] : DateTime.MinValue;
                mythis.Guid = mydt.Rows[i]["Guid"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["Guid"] : System.Guid.Empty;
                mythis.GuidUser = mydt.Rows[i]["GuidUser"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["GuidUser"] : System.Guid.Empty;
                mythis.LinkMan = mydt.Rows[i]["LinkMan"] != DBNull.Value ? mydt.Rows[i]["LinkMan"].ToString() : "";
                mythis.MSNQQ = mydt.Rows[i]["MSNQQ"] != DBNull.Value ? mydt.Rows[i]["MSNQQ"].ToString() : "";
                mythis.PhoneOne = mydt.Rows[i]["PhoneOne"] != DBNull.Value ? mydt.Rows[i]["PhoneOne"].ToString() : "";
                mythis.PhoneTwo = mydt.Rows[i]["PhoneTwo"] != DBNull.Value ? mydt.Rows[i]["PhoneTwo"].ToString() : "";
                mythis.Province = mydt.Rows[i]["Province"] != DBNull.Value ? mydt.Rows[i]["Province"].ToString() : "";
                mythis.UserLevel = mydt.Rows[i]["UserLevel"] != DBNull.Value ? mydt.Rows[i]["UserLevel"].ToString() : "";
                mythis.ZipCode = mydt.Rows[i]["ZipCode"] != DBNull.Value ? mydt.Rows[i]["ZipCode"].ToString() : "";
                mythisList.Add(mythis);
            }
            return mythisList;
        }
        /// <summary>
        /// 获取用户视图实体
        /// </summary>
        /// <param name="userguid">用户编号</param>
        /// <returns>存在，返回用户视图实体；反之亦然</returns>
        public static ViewWebUserInfo GetView(Guid userguid, SysUser operater)
        {
            // The view is filtered on its UserLoginGuid column, so userguid here is the login key.
            // The count argument is 0.
            Hashtable wherelist = new Hashtable();
            wherelist.Add(ARule.ViewWebUserInfo.UserLoginGuid, userguid);
            DataSet myDs = DAL.SaleGameUser.SelectViewWebUserInfo(wherelist, 0);
            if (myDs == null || myDs.Tables.Count <= 0 || myDs.Tables[0].Rows.Count <= 0) return null;
            DataTable mydt = myDs.Tables[0];
            ViewWebUserInfo mythis = new ViewWebUserInfo();
            mythis.AccountBand = mydt.Rows[0]["AccountBand"] != DBNull.Value ? mydt.Rows[0]["AccountBand"].ToString() : "";
            mythis.AccountCode = mydt.Rows[0]["AccountCode"] != DBNull.Value ? mydt.Rows[0]["AccountCode"].ToString() : "";
            mythis.AccountName = mydt.Rows[0]["AccountName"] != DBNull.Value ? mydt.Rows[0]["AccountName"].ToString() : "";
            mythis.Address = mydt.Rows[0]["Address"] != DBNull.Value ? mydt.Rows[0]["Address"].ToString() : "";
            mythis.BirthdayTime = mydt.Rows[0]["BirthdayTime"] != DBNull.Value ? (DateTime)mydt.Rows[0]["BirthdayTime"] : DateTime.MinValue;
            mythis.City = mydt.Rows[0]["City"] != DBNull.Value ? mydt.Rows[0]["City"].ToString() : "";
            // The view column is spelled CommanyName while the entity property is CompanyName, and
            // the UserLevel column maps to Level. Renaming either side must keep this mapping in
            // step.
            mythis.CompanyName = mydt.Rows[0]["CommanyName"] != DBNull.Value ? mydt.Rows[0]["CommanyName"].ToString() : "";
            mythis.Comments = mydt.Rows[0]["Comments"] != DBNull.Value ? mydt.Rows[0]["Comments"].ToString() : "";
            mythis.Country = mydt.Rows[0]["Country"] != DBNull.Value ? mydt.Rows[0]["Country"].ToString() : "";
            mythis.CreateTime = mydt.Rows[0]["CreateTime"] != DBNull.Value ? (DateTime)mydt.Rows[0]["CreateTime"] : DateTime.MinValue;
            mythis.Email = mydt.Rows[0]["Email"] != DBNull.Value ? mydt.Rows[0]["Email"].ToString() : "";
            mythis.Fullname = mydt.Rows[0]["Fullname"] != DBNull.Value ? mydt.Rows[0]["Fullname"].ToString() : "";
            mythis.lastLogiinIp = mydt.Rows[0]["lastLogiinIp"] != DBNull.Value ? mydt.Rows[0]["lastLogiinIp"].ToString() : "";
            mythis.lastLoginTime = mydt.Rows[0]["lastLoginTime"] != DBNull.Value ? (DateTime)mydt.Rows[0]["lastLoginTime"] : DateTime.MinValue;
            mythis.Level = mydt.Rows[0]["UserLevel"] != DBNull.Value ? mydt.Rows[0]["UserLevel"].ToString() : "";
            mythis.LinkMan = mydt.Rows[0]["LinkMan"] != DBNull.Value ? mydt.Rows[0]["LinkMan"].ToString() : "";
            mythis.LoginCount = mydt.Rows[0]["LoginCount"] != DBNull.Value ? (int)mydt.Rows[0]["LoginCount"] : 0;
            mythis.MSNQQ = mydt.Rows[0]["MSNQQ"] != DBNull.Value ? mydt.Rows[0]["MSNQQ"].ToString() : "";
            mythis.Password = mydt.Rows[0]["Password"] != DBNull.Value ? mydt.Rows[0]["Password"].ToString() : "";
            mythis.PhoneOne = mydt.Rows[0]["PhoneOne"] != DBNull.Value ? mydt.Rows[0]["PhoneOne"].ToString() : "";
            mythis.PhoneTwo = mydt.Rows[0]["PhoneTwo"] != DBNull.Value ? mydt.Rows[0]["PhoneTwo"].ToString() : "";
            mythis.Province = mydt.Rows[0]["Province"] != DBNull.Value ? mydt.Rows[0]["Province"].ToString() : "";
            mythis.Status = mydt.Rows[0]["Status"] != DBNull.Value ? (int)mydt.Rows[0]["Status"] : 0;
            mythis.UserInfoGuid = mydt.Rows[0]["UserInfoGuid"] != DBNull.Value ? (System.Guid)mydt.Rows[0]["UserInfoGuid"] : System.Guid.Empty;
            mythis.UserLoginGuid = mydt.Rows[0]["UserLoginGuid"] != DBNull.Value ? (System.Guid)mydt.Rows[0]["UserLoginGuid"] : System.Guid.Empty;
            mythis.Username = mydt.Rows[0]["Username"] != DBNull.Value ? mydt.Rows[0]["Username"].ToString() : "";
            mythis.UserType = mydt.Rows[0]["UserType"] != DBNull.Value ? (int)mydt.Rows[0]["UserType"] : 0;
            mythis.WebSiteMark = mydt.Rows[0]["WebSiteMark"] != DBNull.Value ? mydt.Rows[0]["WebSiteMark"].ToString() : "";
            mythis.ZipCode = mydt.Rows[0]["ZipCode"] != DBNull.Value ? mydt.Rows[0]["ZipCode"].ToString() : "";

            myDs.Dispose();
            return mythis;
        }
        /// <summary>
        /// 获取用户视图实体
        /// </summary>
        /// <param name="username">登陆名</param>
        /// <param name="websitemark">处于的网站标识</param>
        /// <returns>>存在，返回用户视图实体；反之亦然</returns>
        public static ViewWebUserInfo GetView(string username, string websitemark, SysUser operater)
        {
            // Looks up a view row by username and site. Only the first row is mapped.
            Hashtable wherelist = new Hashtable();
            wherelist.Add(ARule.ViewWebUserInfo.Username, username);
            // The site value goes under ARule.ViewWebUserInfo.WebSite, while the other view
            // queries in this class that filter by site use the WebSiteMark key.
            wherelist.Add(ARule.ViewWebUserInfo.WebSite, websitemark);
            DataSet myDs = DAL.SaleGameUser.SelectViewWebUserInfo(wherelist, 0);
            if (myDs == null || myDs.Tables.Count <= 0 || myDs.Tables[0].Rows.Count <= 0) return null;
            DataTable mydt = myDs.Tables[0];
            ViewWebUserInfo mythis = new ViewWebUserInfo();
            mythis.AccountBand = mydt.Rows[0]["AccountBand"] != DBNull.Value ? mydt.Rows[0]["AccountBand"].ToString() : "";
            mythis.AccountCode = mydt.Rows[0]["AccountCode"] != DBNull.Value ? mydt.Rows[0]["AccountCode"].ToString() : "";
            mythis.AccountName = mydt.Rows[0]["AccountName"] != DBNull.Value ? mydt.Rows[0]["AccountName"].ToString() : "";
            mythis.Address = mydt.Rows[0]["Address"] != DBNull.Value ? mydt.Rows[0]["Address"].ToString() : "";
            mythis.BirthdayTime = mydt.Rows[0]["BirthdayTime"] != DBNull.Value ? (DateTime)mydt.Rows[0]["BirthdayTime"] : DateTime.MinValue;
            mythis.City = mydt.Rows[0]["City"] != DBNull.Value ? mydt.Rows[0]["City"].ToString() : "";
            mythis.CompanyName = mydt.Rows[0]["CommanyName"] != DBNull.Value ? mydt.Rows[0]["CommanyName"].ToString() : "";
            mythis.Comments = mydt.Rows[0]["Comments"] != DBNull.Value ? mydt.Rows[0]["Comments"].ToString() : "";
            mythis.Country = mydt.Rows[0]["Country"] != DBNull.Value ? mydt.Rows[0]["Country"].ToString() : "";
            mythis.CreateTime = mydt.Rows[0]["CreateTime"] != DBNull.Value ? (DateTime)mydt.Rows[0]["CreateTime"] : DateTime.MinValue;
            mythis.Email = mydt.Rows[0]["Email"] != DBNull.Value ? mydt.Rows[0]["Email"].ToString() : "";
            mythis.Fullname = mydt.Rows[0]["Fullname"] != DBNull.Value ? mydt.Rows[0]["Fullname"].ToString() : "";
            mythis.lastLogiinIp = mydt.Rows[0]["lastLogiinIp"] != DBNull.Value ? mydt.Rows[0]["lastLogiinIp"].ToString() : "";
            mythis.lastLoginTime = mydt.Rows[0]["lastLoginTime"] != DBNull.Value ? (DateTime)mydt.Rows[0]["lastLoginTime"] : DateTime.MinValue;
            mythis.Level = mydt.Rows[0]["UserLevel"] != DBNull.Value ? mydt.Rows[0]["UserLevel"].ToString() : "";
            mythis.LinkMan = mydt.Rows[0]["LinkMan"] != DBNull.Value ? mydt.Rows[0]["LinkMan"].ToString() : "";
            mythis.LoginCount = mydt.Rows[0]["LoginCount"] != DBNull.Value ? (int)mydt.Rows[0]["LoginCount"] : 0;
            mythis.MSNQQ = mydt.Rows[0]["MSNQQ"] != DBNull.Value ? mydt.Rows[0]["MSNQQ"].ToString() : "";
            mythis.Password = mydt.Rows[0]["Password"] != DBNull.Value ? mydt.Rows[0]["Password"].ToString() : "";
            mythis.PhoneOne = mydt.Rows[0]["PhoneOne"] != DBNull.Value ? mydt.Rows[0]["PhoneOne"].ToString() : "";
            mythis.PhoneTwo = mydt.Rows[0]["PhoneTwo"] != DBNull.Value ? mydt.Rows[0]["PhoneTwo"].ToString() : "";
            mythis.Province = mydt.Rows[0]["Province"] != DBNull.Value ? mydt.Rows[0]["Province"].ToString() : "";
            mythis.Status = mydt.Rows[0]["Status"] != DBNull.Value ? (int)mydt.Rows[0]["Status"] : 0;
            mythis.UserInfoGuid = mydt.Rows[0]["UserInfoGuid"] != DBNull.Value ? (System.Guid)mydt.Rows[0]["UserInfoGuid"] : System.Guid.Empty;
            mythis.UserLoginGuid = mydt.Rows[0]["UserLoginGuid"] != DBNull.Value ? (System.Guid)mydt.Rows[0]["UserLoginGuid"] : System.Guid.Empty;
            mythis.Username = mydt.Rows[0]["Username"] != DBNull.Value ? mydt.Rows[0]["Username"].ToString() : "";
            mythis.UserType = mydt.Rows[0]["UserType"] != DBNull.Value ? (int)mydt.Rows[0]["UserType"] : 0;
            mythis.WebSiteMark = mydt.Rows[0]["WebSiteMark"] != DBNull.Value ? mydt.Rows[0]["WebSiteMark"].ToString() : "";
            mythis.ZipCode = mydt.Rows[0]["ZipCode"] != DBNull.Value ? mydt.Rows[0]["ZipCode"].ToString() : "";

            myDs.Dispose();

            return mythis;
        }
        /// <summary>
        /// 获取用户视图实体列表
        /// </summary>
        /// <param name="email">邮箱地址</param>
        /// <param name="username">登陆名</param>
        /// <param name="websitemark">用户的网站标识</param>
        /// <returns>返回用户视图实体列表</returns>
        public static IList<ViewWebUserInfo> GetList(string email, string username, string websitemark)
        {

            // All three filters are added as given with no blank check, unlike GetViewList, which
            // adds each only when it has text.
            IList<ViewWebUserInfo> mylist = new List<ViewWebUserInfo>();
            Hashtable wherelist = new Hashtable();
            wherelist.Add(ARule.ViewWebUserInfo.WebSiteMark, websitemark);
            wherelist.Add(ARule.ViewWebUserInfo.Username, username);
            wherelist.Add(ARule.ViewWebUserInfo.Email, email);


            DataSet myDs = DAL.SaleGameUser.SelectViewWebUserInfo(wherelist, 0);
            // Unlike GetViewList, an empty result here returns null rather than an empty list, so
            // callers must test for null.
            if (myDs == null || myDs.Tables[0] == null || myDs.Tables[0].Rows.Count <= 0) return null;
            DataTable mydt = myDs.Tables[0];
            for (int i = 0; i < mydt.Rows.Count; i++)
            {

                ViewWebUserInfo mythis = new ViewWebUserInfo();
                mythis.AccountBand = mydt.Rows[i]["AccountBand"] != DBNull.Value ? mydt.Rows[i]["AccountBand"].ToString() : "";
                mythis.AccountCode = mydt.Rows[i]["AccountCode"] != DBNull.Value ? mydt.Rows[i]["AccountCode"].ToString() : "";
                mythis.AccountName = mydt.Rows[i]["AccountName"] != DBNull.Value ? mydt.Rows[i]["AccountName"].ToString() : "";
                mythis.Address = mydt.Rows[i]["Address"] != DBNull.Value ? mydt.Rows[i]["Address"].ToString() : "";
                mythis.BirthdayTime = mydt.Rows[i]["BirthdayTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["BirthdayTime"] : DateTime.MinValue;
                mythis.City = mydt.Rows[i]["City"] != DBNull.Value ? mydt.Rows[i]["City"].ToString() : "";
                mythis.CompanyName = mydt.Rows[i]["CommanyName"] != DBNull.Value ? mydt.Rows[i]["CommanyName"].ToString() : "";
                mythis.Comments = mydt.Rows[i]["Comments"] != DBNull.Value ? mydt.Rows[i]["Comments"].ToString() : "";
                mythis.Country = mydt.Rows[i]["Country"] != DBNull.Value ? mydt.Rows[i]["Country"].ToString() : "";
                mythis.CreateTime = mydt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["CreateTime"] : DateTime.MinValue;
                mythis.Email = mydt.Rows[i]["Email"] != DBNull.Value ? mydt.Rows[i]["Email"].ToString() : "";
                mythis.Fullname = mydt.Rows[i]["Fullname"] != DBNull.Value ? mydt.Rows[i]["Fullname"].ToString() : "";
                mythis.lastLogiinIp = mydt.Rows[i]["lastLogiinIp"] != DBNull.Value ? mydt.Rows[i]["lastLogiinIp"].ToString() : "";
                mythis.lastLoginTime = mydt.Rows[i]["lastLoginTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["lastLoginTime"] : DateTime.MinValue;
                mythis.Level = mydt.Rows[i]["UserLevel"] != DBNull.Value ? mydt.Rows[i]["UserLevel"].ToString() : "";
                mythis.LinkMan = mydt.Rows[i]["LinkMan"] != DBNull.Value ? mydt.Rows[i]["LinkMan"].ToString() : "";
                mythis.LoginCount = mydt.Rows[i]["LoginCount"] != DBNull.Value ? (int)mydt.Rows[i]["LoginCount"] : 0;
                mythis.MSNQQ = mydt.Rows[i]["MSNQQ"] != DBNull.Value ? mydt.Rows[i]["MSNQQ"].ToString() : "";
                mythis.Password = mydt.Rows[i]["Password"] != DBNull.Value ? mydt.Rows[i]["Password"].ToString() : "";
                mythis.PhoneOne = mydt.Rows[i]["PhoneOne"] != DBNull.Value ? mydt.Rows[i]["PhoneOne"].ToString() : "";
                mythis.PhoneTwo = mydt.Rows[i]["PhoneTwo"] != DBNull.Value ? mydt.Rows[i]["PhoneTwo"].ToString() : "";
                mythis.Province = mydt.Rows[i]["Province"] != DBNull.Value ? mydt.Rows[i]["Province"].ToString() : "";
                mythis.Status = mydt.Rows[i]["Status"] != DBNull.Value ? (int)mydt.Rows[i]["Status"] : 0;
                mythis.UserInfoGuid = mydt.Rows[i]["UserInfoGuid"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["UserInfoGuid"] : System.Guid.Empty;
                mythis.UserLoginGuid = mydt.Rows[i]["UserLoginGuid"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["UserLoginGuid"] : System.Guid.Empty;
                mythis.Username = mydt.Rows[i]["Username"] != DBNull.Value ? mydt.Rows[i]["Username"].ToString() : "";
                mythis.UserType = mydt.Rows[i]["UserType"] != DBNull.Value ? (int)mydt.Rows[i]["UserType"] : 0;
                mythis.WebSiteMark = mydt.Rows[i]["WebSiteMark"] != DBNull.Value ? mydt.Rows[i]["WebSiteMark"].ToString() : "";
                mythis.ZipCode = mydt.Rows[i]["ZipCode"] != DBNull.Value ? mydt.Rows[i]["ZipCode"].ToString() : "";
                mylist.Add(mythis);

            }
            myDs.Dispose();

            return mylist;
        }
        /// <summary>
        /// 获取用户视图列表
        /// </summary>
        /// <param name="args">查询参数实体</param>
        /// <returns>返回查询结果集合</returns>
        public static IList<ViewWebUserInfo> GetViewList(WebUserQuery args, SysUser operater)
        {
            // args must not be null, since its fields are read directly. count stays 0 unless
            // args.Count is non-zero, and it is passed as the count argument of the view query.
            int count = 0;
            IList<ViewWebUserInfo> mylist = new List<ViewWebUserInfo>();
            Hashtable wherelist = new Hashtable();
           
            // Text filters are tested after trimming but added untrimmed, so " abc" is sent with
            // its leading space.
            if (args.FullName != null && args.FullName.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.Fullname, args.FullName);
            }
            if (args.CompanyName != null && args.CompanyName.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.CommanyName, args.CompanyName); 
            }
            // The whole game-server code list is passed as one filter value when it has any
            // entries.
            if (args.GameServerCode != null && args.GameServerCode.Count > 0)
            { 
                wherelist.Add(ARule.ViewWebUserInfo.GameServerStorageGameCode, args.GameServerCode); 
            }
            if (args.Level != null && args.Level.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.UserLevel, args.Level);
            }
            if (args.Province != null && args.Province.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.Province, args.Province);
            }
            // Status is passed as an array and added only when it has at least one element.
            if (args.Status != null && args.Status.Length > 0)
            {
                wherelist.Add(ARule.ViewWebUserInfo.Status, args.Status);
            }
            // A negative UserType disables the type filter. Zero and above are all sent, so 0 is a
            // real filter value here.
            if (args.UserType >= 0)
            {
                wherelist.Add(ARule.ViewWebUserInfo.UserType, args.UserType);
            }
			if (args.Count != 0)
            {
                count = args.Count;
            } 
            // The creation-time range is used only when both ends lie strictly between 1900-01-01
            // and 2999-01-01. A start left at DateTime.MinValue, for example, drops both bounds,
            // so one end cannot be given alone.
            if (args.TimeStart > DateTime.Parse("1900-01-01 00:00:00") && args.TimeStart < DateTime.Parse("2999-01-01 00:00:00")
                && args.TimeEnd > DateTime.Parse("1900-01-01 00:00:00") && args.TimeEnd < DateTime.Parse("2999-01-01 00:00:00"))
            {
                wherelist.Add(ARule.ViewWebUserInfo.CreateTimeStart, args.TimeStart);
                wherelist.Add(ARule.ViewWebUserInfo.CreateTimeEnd, args.TimeEnd);
            }

            if (args.UserName != null && args.UserName.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.Username, args.UserName);
            }
            if (args.WebSiteMark != null && args.WebSiteMark.Trim() != "")
            { 
                wherelist.Add(ARule.ViewWebUserInfo.WebSiteMark, args.WebSiteMark); 

            }
            if (args.Email != null && args.Email.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.Email, args.Email); 
            }
            if (args.Country != null && args.Country.Trim() != string.Empty)
            {
                wherelist.Add(ARule.ViewWebUserInfo.Country, args.Country);
            }
            // QQ is checked with IsNullOrEmpty, so unlike the other text filters a whitespace-only
            // value is still sent.
            if (!string.IsNullOrEmpty(args.QQ)) 
                wherelist.Add(ARule.ViewWebUserInfo.QQ, args.QQ);

            //范围查询
            if (args.UserTypes != null && args.UserTypes.Length > 0)
            {
                // UserTypes is sent as an array under its own key, alongside any single UserType
                // filter added above.
                wherelist.Add(ARule.ViewWebUserInfo.UserTypes, args.UserTypes);
            }

            // count limits the query. Rows are then mapped one by one, including Integral, which
            // GetView does not read.
            DataSet myDs = DAL.SaleGameUser.SelectViewWebUserInfo(wherelist, count);
            if (myDs == null || myDs.Tables.Count <= 0) return mylist;
            DataTable mydt = myDs.Tables[0];
            for (int i = 0; i < mydt.Rows.Count; i++)
            {
                // The catch rethrows the same exception, so a bad cast in any row aborts the whole
                // call and no partial list is returned.
                try
                {
                    ViewWebUserInfo mythis = new ViewWebUserInfo();
                    mythis.Integral = mydt.Rows[i]["Integral"] != DBNull.Value ? (int)mydt.Rows[i]["Integral"] : 0;
                    mythis.AccountBand = mydt.Rows[i]["AccountBand"] != DBNull.Value ? mydt.Rows[i]["AccountBand"].ToString() : "";
                    mythis.AccountCode = mydt.Rows[i]["AccountCode"] != DBNull.Value ? mydt.Rows[i]["AccountCode"].ToString() : "";
                    mythis.AccountName = mydt.Rows[i]["AccountName"] != DBNull.Value ? mydt.Rows[i]["AccountName"].ToString() : "";
                    mythis.Address = mydt.Rows[i]["Address"] != DBNull.Value ? mydt.Rows[i]["Address"].ToString() : "";
                    mythis.BirthdayTime = mydt.Rows[i]["BirthdayTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["BirthdayTime"] : DateTime.MinValue;
                    mythis.City = mydt.Rows[i]["City"] != DBNull.Value ? mydt.Rows[i]["City"].ToString() : "";
                    mythis.CompanyName = mydt.Rows[i]["CommanyName"] != DBNull.Value ? mydt.Rows[i]["CommanyName"].ToString() : "";
                    mythis.Comments = mydt.Rows[i]["Comments"] != DBNull.Value ? mydt.Rows[i]["Comments"].ToString() : "";
                    mythis.Country = mydt.Rows[i]["Country"] != DBNull.Value ? mydt.Rows[i]["Country"].ToString() : "";
                    mythis.CreateTime = mydt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["CreateTime"] : DateTime.MinValue;
                    mythis.Email = mydt.Rows[i]["Email"] != DBNull.Value ? mydt.Rows[i]["Email"].ToString() : "";
                    mythis.Fullname = mydt.Rows[i]["Fullname"] != DBNull.Value ? mydt.Rows[i]["Fullname"].ToString() : "";
                    mythis.lastLogiinIp = mydt.Rows[i]["lastLogiinIp"] != DBNull.Value ? mydt.Rows[i]["lastLogiinIp"].ToString() : "";
                    mythis.lastLoginTime = mydt.Rows[i]["lastLoginTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["lastLoginTime"] : DateTime.MinValue;
                    mythis.Level = mydt.Rows[i]["UserLevel"] != DBNull.Value ? mydt.Rows[i]["UserLevel"].ToString() : "";
                    mythis.LinkMan = mydt.Rows[i]["LinkMan"] != DBNull.Value ? mydt.Rows[i]["LinkMan"].ToString() : "";
                    mythis.LoginCount = mydt.Rows[i]["LoginCount"] != DBNull.Value ? (int)mydt.Rows[i]["LoginCount"] : 0;
                    mythis.MSNQQ = mydt.Rows[i]["MSNQQ"] != DBNull.Value ? mydt.Rows[i]["MSNQQ"].ToString() : "";
                    mythis.Password = mydt.Rows[i]["Password"] != DBNull.Value ? mydt.Rows[i]["Password"].ToString() : "";
                    mythis.PhoneOne = mydt.Rows[i]["PhoneOne"] != DBNull.Value ? mydt.Rows[i]["PhoneOne"].ToString() : "";
                    mythis.PhoneTwo = mydt.Rows[i]["PhoneTwo"] != DBNull.Value ? mydt.Rows[i]["PhoneTwo"].ToString() : "";
                    mythis.Province = mydt.Rows[i]["Province"] != DBNull.Value ? mydt.Rows[i]["Province"].ToString() : "";
                    mythis.Status = mydt.Rows[i]["Status"] != DBNull.Value ? (int)mydt.Rows[i]["Status"] : 0;
                    mythis.UserInfoGuid = mydt.Rows[i]["UserInfoGuid"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["UserInfoGuid"] : System.Guid.Empty;
                    mythis.UserLoginGuid = mydt.Rows[i]["UserLoginGuid"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["UserLoginGuid"] : System.Guid.Empty;
                    mythis.Username = mydt.Rows[i]["Username"] != DBNull.Value ? mydt.Rows[i]["Username"].ToString() : "";
                    mythis.UserType = mydt.Rows[i]["UserType"] != DBNull.Value ? (int)mydt.Rows[i]["UserType"] : 0;
                    mythis.WebSiteMark = mydt.Rows[i]["WebSiteMark"] != DBNull.Value ? mydt.Rows[i]["WebSiteMark"].ToString() : "";
                    mythis.ZipCode = mydt.Rows[i]["ZipCode"] != DBNull.Value ? mydt.Rows[i]["ZipCode"].ToString() : "";
                    mylist.Add(mythis);
                }
                catch (Exception err)
                {
                    throw err;
                }
            }
            mydt.Dispose();
            myDs.Dispose();
            return mylist;
        }


        /// <summary>
        /// A paged version of the view search. Filters are built much as in GetViewList, and the
        /// site and game filters are then narrowed by the operator's rights when Common.RunAtForm
        /// is true. recordcount comes back from the DAL together with the page selected by
        /// args.PageSize and args.PageIndex.
        /// </summary>
        public static IList<ViewWebUserInfo> GetUserViewList(WebUserQuery args, out int recordcount, SysUser operater)
        {
            IList<ViewWebUserInfo> mylist = new List<ViewWebUserInfo>();
            Hashtable wherelist = new Hashtable();

            if (args.FullName != null && args.FullName.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.Fullname, args.FullName);
            }
            if (args.CompanyName != null && args.CompanyName.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.CommanyName, args.CompanyName);
            }
            if (args.Level != null && args.Level.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.UserLevel, args.Level);
            }
            if (args.Province != null && args.Province.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.Province, args.Province);
            }
            if (args.Status != null && args.Status.Length > 0)
            {
                wherelist.Add(ARule.ViewWebUserInfo.Status, args.Status);
            }
            if (args.UserType >= 0)
            {
                wherelist.Add(ARule.ViewWebUserInfo.UserType, args.UserType);
            }
            if (args.TimeStart > DateTime.Parse("1900-01-01 00:00:00") && args.TimeStart < DateTime.Parse("2999-01-01 00:00:00")
                && args.TimeEnd > DateTime.Parse("1900-01-01 00:00:00") && args.TimeEnd < DateTime.Parse("2999-01-01 00:00:00"))
            {
                wherelist.Add(ARule.ViewWebUserInfo.CreateTimeStart, args.TimeStart);
                wherelist.Add(ARule.ViewWebUserInfo.CreateTimeEnd, args.TimeEnd);
            }

            if (args.UserName != null && args.UserName.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.Username, args.UserName);
            }
            if (args.WebSiteMark != null && args.WebSiteMark.Trim() != "")
            {
                //操作员所属网站
                wherelist.Add(ARule.ViewWebUserInfo.WebSiteMark, args.WebSiteMark);

            }
            if (args.Email != null && args.Email.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.Email, args.Email);
            }
            if (args.Country != null && args.Country.Trim() != string.Empty)
            {
                wherelist.Add(ARule.ViewWebUserInfo.Country, args.Country);
            }

            // A single site mark takes precedence over the args.WebSites list. For example,
            // WebSiteMark "a" with WebSites {"b","c"} gives {"a"}.
            string[] webSites = wherelist.ContainsKey(ARule.ViewWebUserInfo.WebSiteMark) ? new string[] { args.WebSiteMark } : args.WebSites;
            // With RunAtForm, the site key is overwritten with the chosen sites passed through
            // Common.UserWebSiteFilter against the operator's WebSiteMarkList, or with the chosen
            // sites unfiltered when there is no operator. Otherwise, the WebSites list is added
            // only when no single mark was set.
            if (Common.RunAtForm) wherelist[ARule.ViewWebUserInfo.WebSiteMark] = operater != null ? Common.UserWebSiteFilter(webSites, operater.WebSiteMarkList).ToArray() : webSites;
            else
                if (args.WebSites != null && args.WebSites.Length > 0 && !wherelist.ContainsKey(ARule.ViewWebUserInfo.WebSiteMark)) wherelist.Add(ARule.ViewWebUserInfo.WebSiteMark, args.WebSites);

            
            // Game filtering also depends on RunAtForm, and the two branches use different filter
            // keys.
            if (Common.RunAtForm)
            {
                // With RunAtForm, a key is always added. When there are several codes or an
                // operator is given, it holds the list, filtered by Common.UserGameServerFilter
                // against the operator's GameAndServerList when an operator exists. With exactly
                // one code and no operator, it holds that single code value. With no codes, it
                // holds the filtered or raw list as it stands.
                if (args.GameServerCode != null && args.GameServerCode.Count > 0)
                {
                    if (args.GameServerCode.Count > 1 || operater != null)
                        wherelist.Add(ARule.ViewWebUserInfo.GameServerStorageGameCode, operater != null ? Common.UserGameServerFilter(args.GameServerCode, operater.GameAndServerList) : args.GameServerCode);
                    else
                        wherelist.Add(ARule.ViewWebUserInfo.GameServerStorageGameCode, args.GameServerCode[0]);
                }
                else
                    wherelist.Add(ARule.ViewWebUserInfo.GameServerStorageGameCode, operater != null ? Common.UserGameServerFilter(args.GameServerCode, operater.GameAndServerList) : args.GameServerCode);
            }

            else
            {
                // Without RunAtForm, the codes go under ARule.SaleOrderInfo.GameCode instead.
                // Several codes are sent as a list and one code as itself, and nothing is added
                // when there are none.
                if (args.GameServerCode != null && args.GameServerCode.Count > 0)
                {
                    if (args.GameServerCode.Count > 1)
                        wherelist.Add(ARule.SaleOrderInfo.GameCode, args.GameServerCode);
                    else
                        wherelist.Add(ARule.SaleOrderInfo.GameCode, args.GameServerCode[0]);
                }
            }
            // The DAL call sets recordcount. If it returns no dataset, an empty list comes back
            // with whatever count the DAL set.
            DataSet myDs = DAL.SaleGameUser.SelectViewUserInfo(wherelist, out recordcount, args.PageSize, args.PageIndex);
            if (myDs == null || myDs.Tables.Count <= 0) return mylist;
            DataTable mydt = myDs.Tables[0];
            for (int i = 0; i < mydt.Rows.Count; i++)
            {
                try
                {
                    ViewWebUserInfo mythis = new ViewWebUserInfo();
                    mythis.AccountBand = mydt.Rows[i]["AccountBand"] != DBNull.Value ? mydt.Rows[i]["AccountBand"].ToString() : "";
                    mythis.AccountCode = mydt.Rows[i]["AccountCode"] != DBNull.Value ? mydt.Rows[i]["AccountCode"].ToString() : "";
                    mythis.AccountName = mydt.Rows[i]["AccountName"] != DBNull.Value ? mydt.Rows[i]["AccountName"].ToString() : "";
                    mythis.Address = mydt.Rows[i]["Address"] != DBNull.Value ? mydt.Rows[i]["Address"].ToString() : "";
                    mythis.BirthdayTime = mydt.Rows[i]["BirthdayTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["BirthdayTime"] : DateTime.MinValue;
                    mythis.City = mydt.Rows[i]["City"] != DBNull.Value ? mydt.Rows[i]["City"].ToString() : "";
                    mythis.CompanyName = mydt.Rows[i]["CommanyName"] != DBNull.Value ? mydt.Rows[i]["CommanyName"].ToString() : "";
                    mythis.Comments = mydt.Rows[i]["Comments"] != DBNull.Value ? mydt.Rows[i]["Comments"].ToString() : "";
                    mythis.Country = mydt.Rows[i]["Country"] != DBNull.Value ? mydt.Rows[i]["Country"].ToString() : "";
                    mythis.CreateTime = mydt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["CreateTime"] : DateTime.MinValue;
                    mythis.Email = mydt.Rows[i]["Email"] != DBNull.Value ? mydt.Rows[i]["Email"].ToString() : "";
                    mythis.Fullname = mydt.Rows[i]["Fullname"] != DBNull.Value ? mydt.Rows[i]["Fullname"].ToString() : "";
                    mythis.lastLogiinIp = mydt.Rows[i]["lastLogiinIp"] != DBNull.Value ? mydt.Rows[i]["lastLogiinIp"].ToString() : "";
                    mythis.lastLoginTime = mydt.Rows[i]["lastLoginTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["lastLoginTime"] : DateTime.MinValue;
                    mythis.Level = mydt.Rows[i]["UserLevel"] != DBNull.Value ? mydt.Rows[i]["UserLevel"].ToString() : "";
                    mythis.LinkMan = mydt.Rows[i]["LinkMan"] != DBNull.Value ? mydt.Rows[i]["LinkMan"].ToString() : "";
                    mythis.LoginCount = mydt.Rows[i]["LoginCount"] != DBNull.Value ? (int)mydt.Rows[i]["LoginCount"] : 0;
                    mythis.MSNQQ = mydt.Rows[i]["MSNQQ"] != DBNull.Value ? mydt.Rows[i]["MSNQQ"].ToString() : "";
                    mythis.Password = mydt.Rows[i]["Password"] != DBNull.Value ? mydt.Rows[i]["Password"].ToString() : "";
                    mythis.PhoneOne = mydt.Rows[i]["PhoneOne"] != DBNull.Value ? mydt.Rows[i]["PhoneOne"].ToString() : "";
                    mythis.PhoneTwo = mydt.Rows[i]["PhoneTwo"] != DBNull.Value ? mydt.Rows[i]["PhoneTwo"].ToString() : "";
                    mythis.Province = mydt.Rows[i]["Province"] != DBNull.Value ? mydt.Rows[i]["Province"].ToString() : "";
                    mythis.Status = mydt.Rows[i]["Status"] != DBNull.Value ? (int)mydt.Rows[i]["Status"] : 0;
                    mythis.UserInfoGuid = mydt.Rows[i]["UserInfoGuid"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["UserInfoGuid"] : System.Guid.Empty;
                    mythis.UserLoginGuid = mydt.Rows[i]["UserLoginGuid"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["UserLoginGuid"] : System.Guid.Empty;
                    mythis.Username = mydt.Rows[i]["Username"] != DBNull.Value ? mydt.Rows[i]["Username"].ToString() : "";
                    mythis.UserType = mydt.Rows[i]["UserType"] != DBNull.Value ? (int)mydt.Rows[i]["UserType"] : 0;
                    mythis.WebSiteMark = mydt.Rows[i]["WebSiteMark"] != DBNull.Value ? mydt.Rows[i]["WebSiteMark"].ToString() : "";
                    mythis.ZipCode = mydt.Rows[i]["ZipCode"] != DBNull.Value ? mydt.Rows[i]["ZipCode"].ToString() : "";
                    mythis.Integral = mydt.Rows[i]["Integral"] != DBNull.Value ? (int)mydt.Rows[i]["Integral"] : 0;

                    mylist.Add(mythis);
                }
                catch (Exception err)
                {
                    throw err;
                }
            }

            mydt.Dispose();
            myDs.Dispose();
            return mylist;
        }

        /// <summary>
        /// 动态排序，仅排序列表
        /// </summary>
        /// <param name="sortCol"><0 倒序 >0 升序</param>
        public static IList<ViewWebUserInfo> GetUserViewListWithSort(WebUserQuery args, out int recordcount, int sortCol, SysUser operater)
        {
            // Builds its filters step for step as GetUserViewList does, so a change to one filter
            // must be made in both. The two differ only in the DAL call, which here also takes
            // sortCol.
            IList<ViewWebUserInfo> mylist = new List<ViewWebUserInfo>();
            Hashtable wherelist = new Hashtable();

            if (args.FullName != null && args.FullName.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.Fullname, args.FullName);
            }
            if (args.CompanyName != null && args.CompanyName.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.CommanyName, args.CompanyName);
            }
            if (args.Level != null && args.Level.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.UserLevel, args.Level);
            }
            if (args.Province != null && args.Province.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.Province, args.Province);
            }
            if (args.Status != null && args.Status.Length > 0)
            {
                wherelist.Add(ARule.ViewWebUserInfo.Status, args.Status);
            }
            if (args.UserType >= 0)
            {
                wherelist.Add(ARule.ViewWebUserInfo.UserType, args.UserType);
            }
            if (args.TimeStart > DateTime.Parse("1900-01-01 00:00:00") && args.TimeStart < DateTime.Parse("2999-01-01 00:00:00")
                && args.TimeEnd > DateTime.Parse("1900-01-01 00:00:00") && args.TimeEnd < DateTime.Parse("2999-01-01 00:00:00"))
            {
                wherelist.Add(ARule.ViewWebUserInfo.CreateTimeStart, args.TimeStart);
                wherelist.Add(ARule.ViewWebUserInfo.CreateTimeEnd, args.TimeEnd);
            }

            if (args.UserName != null && args.UserName.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.Username, args.UserName);
            }
            if (args.WebSiteMark != null && args.WebSiteMark.Trim() != "")
            {
                //操作员所属网站
                wherelist.Add(ARule.ViewWebUserInfo.WebSiteMark, args.WebSiteMark);

            }
            if (args.Email != null && args.Email.Trim() != "")
            {
                wherelist.Add(ARule.ViewWebUserInfo.Email, args.Email);
            }
            if (args.Country != null && args.Country.Trim() != string.Empty)
            {
                wherelist.Add(ARule.ViewWebUserInfo.Country, args.Country);
            }

            string[] webSites = wherelist.ContainsKey(ARule.ViewWebUserInfo.WebSiteMark) ? new string[] { args.WebSiteMark } : args.WebSites;
            if (Common.RunAtForm) wherelist[ARule.ViewWebUserInfo.WebSiteMark] = operater != null ? Common.UserWebSiteFilter(webSites, operater.WebSiteMarkList).ToArray() : webSites;
            else
                if (args.WebSites != null && args.WebSites.Length > 0 && !wherelist.ContainsKey(ARule.ViewWebUserInfo.WebSiteMark)) wherelist.Add(ARule.ViewWebUserInfo.WebSiteMark, args.WebSites);

            
            if (Common.RunAtForm)
            {
                if (args.GameServerCode != null && args.GameServerCode.Count > 0)
                {
                    if (args.GameServerCode.Count > 1 || operater != null)
                        wherelist.Add(ARule.ViewWebUserInfo.GameServerStorageGameCode, operater != null ? Common.UserGameServerFilter(args.GameServerCode, operater.GameAndServerList) : args.GameServerCode);
                    else
                        wherelist.Add(ARule.ViewWebUserInfo.GameServerStorageGameCode, args.GameServerCode[0]);
                }
                else
                    wherelist.Add(ARule.ViewWebUserInfo.GameServerStorageGameCode, operater != null ? Common.UserGameServerFilter(args.GameServerCode, operater.GameAndServerList) : args.GameServerCode);
            }

            else
            {
                if (args.GameServerCode != null && args.GameServerCode.Count > 0)
                {
                    if (args.GameServerCode.Count > 1)
                        wherelist.Add(ARule.SaleOrderInfo.GameCode, args.GameServerCode);
                    else
                        wherelist.Add(ARule.SaleOrderInfo.GameCode, args.GameServerCode[0]);
                }
            }
            // sortCol is passed to the DAL unchanged. The row mapping that follows is the same as
            // in GetUserViewList.
            DataSet myDs = DAL.SaleGameUser.SelectViewUserInfoWithSort(wherelist, out recordcount, args.PageSize, args.PageIndex, sortCol);
            if (myDs == null || myDs.Tables.Count <= 0) return mylist;
            DataTable mydt = myDs.Tables[0];
            for (int i = 0; i < mydt.Rows.Count; i++)
            {
                try
                {
                    ViewWebUserInfo mythis = new ViewWebUserInfo();
                    mythis.AccountBand = mydt.Rows[i]["AccountBand"] != DBNull.Value ? mydt.Rows[i]["AccountBand"].ToString() : "";
                    mythis.AccountCode = mydt.Rows[i]["AccountCode"] != DBNull.Value ? mydt.Rows[i]["AccountCode"].ToString() : "";
                    mythis.AccountName = mydt.Rows[i]["AccountName"] != DBNull.Value ? mydt.Rows[i]["AccountName"].ToString() : "";
                    mythis.Address = mydt.Rows[i]["Address"] != DBNull.Value ? mydt.Rows[i]["Address"].ToString() : "";
                    mythis.BirthdayTime = mydt.Rows[i]["BirthdayTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["BirthdayTime"] : DateTime.MinValue;
                    mythis.City = mydt.Rows[i]["City"] != DBNull.Value ? mydt.Rows[i]["City"].ToString() : "";
                    mythis.CompanyName = mydt.Rows[i]["CommanyName"] != DBNull.Value ? mydt.Rows[i]["CommanyName"].ToString() : "";
                    mythis.Comments = mydt.Rows[i]["Comments"] != DBNull.Value ? mydt.Rows[i]["Comments"].ToString() : "";
                    mythis.Country = mydt.Rows[i]["Country"] != DBNull.Value ? mydt.Rows[i]["Country"].ToString() : "";
                    mythis.CreateTime = mydt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["CreateTime"] : DateTime.MinValue;
                    mythis.Email = mydt.Rows[i]["Email"] != DBNull.Value ? mydt.Rows[i]["Email"].ToString() : "";
                    mythis.Fullname = mydt.Rows[i]["Fullname"] != DBNull.Value ? mydt.Rows[i]["Fullname"].ToString() : "";
                    mythis.lastLogiinIp = mydt.Rows[i]["lastLogiinIp"] != DBNull.Value ? mydt.Rows[i]["lastLogiinIp"].ToString() : "";
                    mythis.lastLoginTime = mydt.Rows[i]["lastLoginTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["lastLoginTime"] : DateTime.MinValue;
                    mythis.Level = mydt.Rows[i]["UserLevel"] != DBNull.Value ? mydt.Rows[i]["UserLevel"].ToString() : "";
                    mythis.LinkMan = mydt.Rows[i]["LinkMan"] != DBNull.Value ? mydt.Rows[i]["LinkMan"].ToString() : "";
                    mythis.LoginCount = mydt.Rows[i]["LoginCount"] != DBNull.Value ? (int)mydt.Rows[i]["LoginCount"] : 0;
                    mythis.MSNQQ = mydt.Rows[i]["MSNQQ"] != DBNull.Value ? mydt.Rows[i]["MSNQQ"].ToString() : "";
                    mythis.Password = mydt.Rows[i]["Password"] != DBNull.Value ? mydt.Rows[i]["Password"].ToString() : "";
                    mythis.PhoneOne = mydt.Rows[i]["PhoneOne"] != DBNull.Value ? mydt.Rows[i]["PhoneOne"].ToString() : "";
                    mythis.PhoneTwo = mydt.Rows[i]["PhoneTwo"] != DBNull.Value ? mydt.Rows[i]["PhoneTwo"].ToString() : "";
                    mythis.Province = mydt.Rows[i]["Province"] != DBNull.Value ? mydt.Rows[i]["Province"].ToString() : "";
                    mythis.Status = mydt.Rows[i]["Status"] != DBNull.Value ? (int)mydt.Rows[i]["Status"] : 0;
                    mythis.UserInfoGuid = mydt.Rows[i]["UserInfoGuid"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["UserInfoGuid"] : System.Guid.Empty;
                    mythis.UserLoginGuid = mydt.Rows[i]["UserLoginGuid"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["UserLoginGuid"] : System.Guid.Empty;
                    mythis.Username = mydt.Rows[i]["Username"] != DBNull.Value ? mydt.Rows[i]["Username"].ToString() : "";
                    mythis.UserType = mydt.Rows[i]["UserType"] != DBNull.Value ? (int)mydt.Rows[i]["UserType"] : 0;
                    mythis.WebSiteMark = mydt.Rows[i]["WebSiteMark"] != DBNull.Value ? mydt.Rows[i]["WebSiteMark"].ToString() : "";
                    mythis.ZipCode = mydt.Rows[i]["ZipCode"] != DBNull.Value ? mydt.Rows[i]["ZipCode"].ToString() : "";
                    mythis.Integral = mydt.Rows[i]["Integral"] != DBNull.Value ? (int)mydt.Rows[i]["Integral"] : 0;

                    mylist.Add(mythis);
                }
                catch (Exception err)
                {
                    throw err;
                }
            }

            mydt.Dispose();
            myDs.Dispose();
            return mylist;
        }

        /// <summary>
        /// Checks a site login. The account must exist for the site mark and username, have Status
        /// 1, and carry every bit of args.Type in its UserType. The stored digest:salt is then
        /// split and the given password rehashed with that salt. Any failure returns null without a
        /// reason.
        /// </summary>
        public static UserWebLogin DoLogin(WebUserLoginArgs args)
        {
            // A null argument object returns null, the same result as a failed login.
            if (args == null) return null;
            UserWebLogin user = GetLogin(args.WebSiteMark, args.UserName);
            // The type test is a bitmask. With UserType 6 (binary 110), a Type of 2 passes because
            // 6 & 2 == 2, while a Type of 1 fails because 6 & 1 == 0.
            if (user == null || user.Status != 1
                    || (user.UserType & (int)args.Type) != (int)args.Type)
                return null;
            string oldpwd = user.Password;
            // The stored value must contain exactly one colon. "<digest>:37" splits into digest
            // and salt, while a value with no colon or with two colons returns null.
            string[] oldpwds = oldpwd.Split(':');
            if (oldpwds.Length != 2) return null;
            string salt = oldpwds[1];
            string password = oldpwds[0];
            // The salt is the stored suffix, for example "37", and EncodePassword hashes "37" +
            // args.Password. The result must equal the stored digest exactly, case included.
            if (password != EncodePassword(args.Password, salt)) return null;

            return user;
        }

        /// <summary>
        /// 工作台登入专用
        /// </summary>
        public static UserWebLogin DoWorkLogin(WebUserLoginArgs args)
        {
            // A workbench login that works like DoLogin but always uses a fixed site mark and a
            // looser type rule.
            if (args == null) return null;
            // The site mark is the fixed literal "15995" rather than args.WebSiteMark, so only
            // accounts stored under that mark can log in here.
            UserWebLogin user = GetLogin("15995", args.UserName);
            if (user == null || user.Status != 1)
                return null;
            // A request for SuperAdmin skips the bitmask test, though the password must still
            // match. For every other type, the check is the same as DoLogin's.
            if ((user.UserType & (int)args.Type) != (int)args.Type
                && args.Type != Arguments.Named.WebUserType.SuperAdmin)
                return null;
            string oldpwd = user.Password;
            string[] oldpwds = oldpwd.Split(':');
            if (oldpwds.Length != 2) return null;
            string salt = oldpwds[1];
            string password = oldpwds[0];
            if (password != EncodePassword(args.Password, salt)) return null;
            return user;
        }

        /// <summary>
        /// Records a login by writing the given IP and login count and stamping the time. The count
        /// is stored exactly as passed, so any incrementing must be done by the caller.
        /// </summary>
        public static bool DoLoginUpdate(Guid userguid, int logincount, string loginip)
        {
            Hashtable wherelist = new Hashtable();
            wherelist.Add(ARule.UserWebLogin.LastLoginIp, loginip);
            wherelist.Add(ARule.UserWebLogin.LoginCount, logincount);
            // The timestamp is UTC shifted by a fixed eight hours, independent of the server's own
            // time zone.
            wherelist.Add(ARule.UserWebLogin.LastLoginTime, DateTime.UtcNow.AddHours(8));

            return DAL.SaleGameUser.UpdateUserWebLogin(wherelist, userguid);



        }
        /// <summary>
        /// 通过用户email 获取用户密码
        /// </summary>
        public static string GetPassWordByUserEmail(Hashtable ht)
        {
            // A null table or a missing UserEmail or UserName key returns null before anything is
            // read.
            if (ht == null || !ht.ContainsKey("UserEmail") || !ht.ContainsKey("UserName")) return null;
            string username = ht["UserName"].ToString();
            string userEmail = ht["UserEmail"].ToString();
            string webSiteMark = ht["WebSiteMark"].ToString();
            // NEWPWD is parsed with int.Parse, so its text must be a whole number. The parse runs
            // before the empty-value test below.
            int num = int.Parse(ht["NEWPWD"].ToString());
            // An empty email, username or site mark returns null. Otherwise the result comes
            // straight from DAL.SysUserManage, with the parsed number as its last argument.
            if (string.IsNullOrEmpty(userEmail) || string.IsNullOrEmpty(username) || string.IsNullOrEmpty(webSiteMark)) return null;
            return DAL.SysUserManage.GetPassWordByUserEmail(userEmail, username, webSiteMark, num);

        }
        #region 用户存储相关

        /// <summary>
        /// 获取所有游戏的存储设定列表
        /// </summary>
        /// <param name="userguid">用户编号</param>
        /// <param name="gamecode">游戏代码列表</param>
        /// <returns>有存储设定，返回游戏代码和设定实体的键值对；反之为null</returns>
        public static IList<UserWebGameServer> GetGameServerList(Guid userguid, string gamecode)
        {
            // Filters on both user and game code. An empty list, never null, is returned when the
            // query yields no dataset.
            IList<UserWebGameServer> mylist = new List<UserWebGameServer>();
            Hashtable wherelist = new Hashtable();
            wherelist.Add(ARule.UserWebGameServer.GuidUser, userguid);
            wherelist.Add(ARule.UserWebGameServer.Gamecode, gamecode);
            DataSet myDs = DAL.SaleGameUser.SelectUserWebGameServerList(wherelist);
            if (myDs == null || myDs.Tables.Count <= 0) return mylist;
            DataTable mydt = myDs.Tables[0];

            for (int i = 0; i < mydt.Rows.Count; i++)
            {
                UserWebGameServer mythis = new UserWebGameServer();
                mythis.CreateTime = mydt.Rows[i]["CreateTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["CreateTime"] : DateTime.Parse("1900-1-1 00:00:00");
                // Decimal columns are read through their string form with Convert.ToDecimal, and
                // DBNull gives 0. The CreateTime fallback is 1 January 1900, as in GetLogin.
                mythis.GameServerStorageImplementationPrice = mydt.Rows[i]["GameServerStorageImplementationPrice"] != DBNull.Value ? Convert.ToDecimal(mydt.Rows[i]["GameServerStorageImplementationPrice"].ToString()) : 0;
                mythis.GameServerStoragePrice = mydt.Rows[i]["GameServerStoragePrice"] != DBNull.Value ? Convert.ToDecimal(mydt.Rows[i]["GameServerStoragePrice"].ToString()) : 0;
                mythis.GameServerStorageRemarks = mydt.Rows[i]["GameServerStorageRemarks"] != DBNull.Value ? mydt.Rows[i]["GameServerStorageRemarks"].ToString() : "";
                mythis.GameServerStorageSlots = mydt.Rows[i]["GameServerStorageSlots"] != DBNull.Value ? mydt.Rows[i]["GameServerStorageSlots"].ToString() : "";
                mythis.GameServerCode = mydt.Rows[i]["GameServerCode"] != DBNull.Value ? mydt.Rows[i]["GameServerCode"].ToString() : "";
                mythis.GameServerStroageValue = mydt.Rows[i]["GameServerStroageValue"] != DBNull.Value ? Convert.ToDecimal(mydt.Rows[i]["GameServerStroageValue"].ToString()) : 0;
                mythis.Guid = mydt.Rows[i]["Guid"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["Guid"] : System.Guid.Empty;
                mythis.GuidUser = mydt.Rows[i]["GuidUser"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["GuidUser"] : System.Guid.Empty;
                mylist.Add(mythis);
            }

            mydt.Dispose();
            myDs.Dispose();

            return mylist;
        }

        /// <summary>
        /// 设置所有游戏的存储设定列表
        /// </summary>
        /// <param name="args">设置参数实体</param>
        /// <returns>设置成功返回true，设置失败返回false</returns>
        public static bool GameServerSet(Arguments.Web.UserGameServerSet args)
        {
            // A user key and at least one server entry are required, or false is returned before
            // any write.
            if (args.UserGuid == Guid.Empty || args.ServerList.Count <= 0) return false;
            List<Guid> guidList = new System.Collections.Generic.List<Guid>();
            //如果该guidUser没有存储记录则insert不然update
            for (int i = 0; i < args.ServerList.Count; i++)
            {
                // Entries with an empty GameServerCode are skipped; they are neither inserted nor
                // added to guidList.
                if (args.UserGuid == Guid.Empty || args.ServerList[i].GameServerCode == string.Empty) continue;
                // The caller's entry objects are modified in place: user name, user type and
                // GuidUser are copied from args onto each one.
                args.ServerList[i].UserName = args.UserName;
                args.ServerList[i].UserType = args.UserType;
                args.ServerList[i].GuidUser = args.UserGuid;
                // Entries without a key get a new one here, and the caller's object keeps it.
                if (args.ServerList[i].Guid == Guid.Empty)
                    args.ServerList[i].Guid = PickGold.Database.Common.NewDateCombine().Value;
                // The first failed insert returns false at once. Entries written earlier in the
                // loop stay written, and the check step below does not run.
                if (!DAL.SysWebsiteBase.WebUserStorageInsert(args.ServerList[i]))
                {
                    return false;
                }
                // Collects the key of each written entry so it can be passed to the check step.
                guidList.Add(args.ServerList[i].Guid);
            }
            //重置guidcheck
            if (guidList.Count > 0)
            {
                // Runs once after the loop with the keys written in this call, the user key and
                // args.GameCode. It is skipped when every entry was skipped.
                DAL.SysWebsiteBase.UserWebGameServerStorageChecked(guidList, args.UserGuid, args.GameCode);
            }
            return true;
        }

        /// <summary>
        /// 获取游戏的存储统计
        /// </summary>
        /// <param name="gamecode">游戏代码</param>
        /// <returns>存储统计数据表</returns>
        public static System.Data.DataTable GetStorageStat(string gamecode)
        {
            // Passes straight through to the DAL and returns the table it produces.
            return DAL.SaleGameUser.GetStorageStat(gamecode);
        }
        #endregion

        //获得用户价格信息
        public static B2BPriceSet GetPriceInfo(Guid userGuid)
        {
            // A new B2BPriceSet is always returned, never null. For Guid.Empty, or when no B2B row
            // matches, it stays as newly constructed.
            B2BPriceSet priceSet = new B2BPriceSet();
            if (userGuid != Guid.Empty)
            {
                Hashtable wherelist = new Hashtable();
                wherelist.Add("UserGuid", userGuid);
                DataTable dt = DAL.B2BManage.getB2BUser(wherelist);
                // Only the first row's PriceConfig is read. DBNull gives 0, and other values are
                // parsed from their text with decimal.Parse.
                if (dt != null && dt.Rows.Count > 0)
                    priceSet.PriceConfig = dt.Rows[0]["PriceConfig"] != DBNull.Value ? decimal.Parse(dt.Rows[0]["PriceConfig"].ToString()) : 0;
            }
            return priceSet;
        }

        /// <summary>
        /// 通过userGuid查询userInfo
        /// </summary>
        public static Dictionary<Guid, UserWebInfo> GetUserInfoByGuidList(List<Guid> list)
        {
            // The Guid list goes to the DAL as is. No dataset or no table returns null, while an
            // empty table returns an empty dictionary.
            DataSet myDs = DAL.SaleGameUser.GetUserInfoByGuidList(list);
            if (myDs == null || myDs.Tables.Count <= 0) return null;
            DataTable mydt = myDs.Tables[0];
            Dictionary<Guid, UserWebInfo> dic = new Dictionary<Guid, UserWebInfo>();
            for (int i = 0; i < mydt.Rows.Count; i++)
            {
                // Fewer columns are mapped here than in GetInfo; company name, user level and
                // FeastDay keep the entity's defaults.
                UserWebInfo mythis = new UserWebInfo();
                mythis.AccountBand = mydt.Rows[i]["AccountBand"] != DBNull.Value ? mydt.Rows[i]["AccountBand"].ToString() : "";
                mythis.AccountCode = mydt.Rows[i]["AccountCode"] != DBNull.Value ? mydt.Rows[i]["AccountCode"].ToString() : "";
                mythis.AccountName = mydt.Rows[i]["AccountName"] != DBNull.Value ? mydt.Rows[i]["AccountName"].ToString() : "";
                mythis.Address = mydt.Rows[i]["Address"] != DBNull.Value ? mydt.Rows[i]["Address"].ToString() : "";
                mythis.BirthdayTime = mydt.Rows[i]["BirthdayTime"] != DBNull.Value ? (DateTime)mydt.Rows[i]["BirthdayTime"] : DateTime.MinValue;
                mythis.City = mydt.Rows[i]["City"] != DBNull.Value ? mydt.Rows[i]["City"].ToString() : "";
                mythis.Comments = mydt.Rows[i]["Comments"] != DBNull.Value ? mydt.Rows[i]["Comments"].ToString() : "";
                mythis.Country = mydt.Rows[i]["Country"] != DBNull.Value ? mydt.Rows[i]["Country"].ToString() : "";
                mythis.Email = mydt.Rows[i]["Email"] != DBNull.Value ? mydt.Rows[i]["Email"].ToString() : "";
                mythis.LinkMan = mydt.Rows[i]["LinkMan"] != DBNull.Value ? mydt.Rows[i]["LinkMan"].ToString() : "";
                mythis.MSNQQ = mydt.Rows[i]["MSNQQ"] != DBNull.Value ? mydt.Rows[i]["MSNQQ"].ToString() : "";
                mythis.PhoneOne = mydt.Rows[i]["PhoneOne"] != DBNull.Value ? mydt.Rows[i]["PhoneOne"].ToString() : "";
                mythis.PhoneTwo = mydt.Rows[i]["PhoneTwo"] != DBNull.Value ? mydt.Rows[i]["PhoneTwo"].ToString() : "";
                mythis.Province = mydt.Rows[i]["Province"] != DBNull.Value ? mydt.Rows[i]["Province"].ToString() : "";
                mythis.GuidUser = mydt.Rows[i]["GuidUser"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["GuidUser"] : System.Guid.Empty;
                mythis.Guid = mydt.Rows[i]["Guid"] != DBNull.Value ? (System.Guid)mydt.Rows[i]["Guid"] : System.Guid.Empty;
                mythis.ZipCode = mydt.Rows[i]["ZipCode"] != DBNull.Value ? mydt.Rows[i]["ZipCode"].ToString() : "";

                // Entries are keyed by GuidUser through Dictionary.Add, which throws
                // ArgumentException when two rows share a GuidUser. GetUserWebInfoByGuids instead
                // keeps the first row.
                dic.Add(mythis.GuidUser, mythis);
            }
            myDs.Dispose();
            return dic;
        }

        /// <summary>
        /// 更新用户等级标记
        /// </summary>
        /// <param name="userGameLevel">用户游戏等级列表</param>
        public static bool UpdateUserToGameLevel(List<StockUserGameLevel> userGameLevel)
        {
            // An empty list returns false without calling the DAL. Otherwise the DAL's result is
            // returned.
            if (!(userGameLevel.Count > 0))
            {
                return false;
            }
            return DAL.SaleGameUser.UpdateStockUserGameLevel(userGameLevel);
        }

        /// <summary>
        /// 获取stock用户绑定游戏等级列表
        /// </summary>
        /// <param name="userInfoGuid">用户信息编号</param>
        public static List<StockUserGameLevel> GetStockUserGameLevelList(System.Guid userInfoGuid)
        {
            StockUserGameLevel stockUserGameLevel;
            List<StockUserGameLevel> userGameLevel = new List<StockUserGameLevel>();
            // Null is returned when the query yields no dataset or no tables. An empty table gives
            // an empty list.
            DataSet ds = DAL.SaleGameUser.GetStockUserGameLevel(userInfoGuid);
            if (ds == null || ds.Tables.Count <= 0)
            {
                return null;
            }
            DataTable dt = ds.Tables[0];
            // Select() with no filter returns every row of the table.
            DataRow[] rows = dt.Select();
            for (int i = 0; i < rows.Length; i++)
            {
                // Columns are read by position, so the DAL query must keep this order: record
                // Guid, user-info Guid, level name. The direct Guid casts require real Guid values
                // in the first two columns.
                Guid guid = (Guid)rows[i][0];
                Guid gUserInfoGuid = (Guid)rows[i][1];
                string gameLevelName = rows[i][2].ToString();
                // Each row becomes one StockUserGameLevel, built through its three-argument
                // constructor and added in row order.
                stockUserGameLevel = new StockUserGameLevel(guid, gUserInfoGuid, gameLevelName);
                userGameLevel.Add(stockUserGameLevel);
            }
            return userGameLevel;
        }
    }
}
