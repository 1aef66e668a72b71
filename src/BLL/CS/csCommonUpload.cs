/*
 * Decides whether an uploaded file name has an allowed extension, comparing it against a
 * comma-separated list read from the UploadFileType control value.
 */
using System;
using System.Data;

namespace BLL.CS
{
    public class csCommonUpload
    {
        public csCommonUpload()
        {
        }

        /// <summary>
        /// 判断文件类型；
        /// </summary>
        /// <param name="fileName">文件名(包含扩展名)</param>
        public bool CheckUploadFileType(string fileName)
        {
            string fileExt = "";
            string configstr = "";
            string[] split, split2;

            bool bl = false;
            // An empty name returns false, and a null name throws at the Length check.
            if (fileName.Length > 0)
            {
                split = fileName.Split('.');
                // Takes the text after the last dot, so "a.tar.GZ" gives "GZ".
                fileExt = split[split.Length - 1];//截取文件后缀
                // A name with no dot (index -1) or whose only dot is the first character, such as
                // ".png" (index 0), returns false.
                if (fileName.LastIndexOf('.') > 0)
                {
                    DataSet ds = new BLL.AD.eControlValue().LoadControlValue("UploadFileType", 0);
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        configstr = ds.Tables[0].Rows[0]["controlvalue"].ToString();
                        if (configstr.Length > 0)
                        {
                            split2 = configstr.Split(',');
                            foreach (string t in split2)
                            {
                                // Entries are trimmed and compared ignoring case, so a list "jpg,
                                // PNG" accepts "x.png".
                                if (String.Equals(fileExt.Trim(), t.Trim(), StringComparison.CurrentCultureIgnoreCase))
                                {
                                    bl = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return bl;
        }
    }
}
