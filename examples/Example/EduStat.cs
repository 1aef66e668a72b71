// EduStat's namespace BLL.Common meets GoldTrade's class BLL.Common in this program, so the part is referenced under an alias
extern alias EduStat;
using System;
using System.Collections;
using System.Data;
using EduStat::BLL;
using EduStat::BLL.RangeCalc;

namespace Example
{
    /// <summary>Example.exe EduStat: a region with three universities, a validation formula over their base data and a range calculation.</summary>
    public static class EduStatExample
    {
        public static void Run()
        {
            string file = Db.Create("EduStat");
            // The connection string is assigned to ConstString.p_sConn directly; no config setting
            // is written for this part.
            ConstString.p_sConn = Db.ConnectionString(file);
            // field definitions: the two pupil counts of table 1_1, one item for each other table
            Db.Exec(file, "INSERT INTO T_JBZDDY_2010 VALUES ('J1_1', '学生年初数', 'PXSS_NCS', 'X1'), ('J1_1', '学生年末数', 'PXSS_NMS', 'X2')");
            // Every listed table gets one field row under alias X1: JBBC3 gets the field name
            // PQTPXJGCZBK and all the others get PX1.
            foreach (string table in "J1_2 J1_3 J1_4 J2_1 J2_2 J2_3 J2_4 J3_1 J3_2 J3_3 J3_4 J4 J5 JBBC1 JBBC2 JBBC3".Split(' '))
                Db.Exec(file, "INSERT INTO T_JBZDDY_2010 VALUES (@p0, '项目1', @p1, 'X1')", table, table == "JBBC3" ? "PQTPXJGCZBK" : "PX1");

            clsEntityDQ dq = new clsEntityDQ { P_OID = "DQ4201", P_DQDM = "4201", P_MC = "武汉市", P_JC = "武汉" };
            dq.P_JJSXDM = dq.P_XZQHDM = dq.P_PJJYQKDM = dq.P_BJSXDM = dq.P_SXMZDM = "1";
            dq.Create(2010);
            string[] names = { "武汉大学", "华中科技大学", "湖北大学" };
            // Each row holds a school's start and end pupil count; only the second school goes
            // down, from 28000 to 27500.
            int[,] pupils = { { 30000, 31000 }, { 28000, 27500 }, { 12000, 12600 } };
            for (int i = 0; i < names.Length; i++)
            {
                clsEntityXX xx = new clsEntityXX { Year = 2010, P_OID = "XX" + i, P_DQDM = "4201", P_DQOID = "DQ4201", P_LSGXDM = "21", P_XXLBDM = "11", P_XXDM = "1049" + i, P_XXMC = names[i] };
                xx.Create();
                // The row's POID is the school's P_OID, which lets each validation result be
                // mapped back to its school through Get_XXbyOID.
                Db.Exec(file, "INSERT INTO T_JB1_1_2010 (POID, PDQDM, PXXDM, PLSGXDM, PXXLBDM, PSJLX, PXSS_NCS, PXSS_NMS) VALUES (@p0, '4201', @p1, '21', '11', '11', @p2, @p3)",
                    xx.P_OID, xx.P_XXDM, pupils[i, 0], pupils[i, 1]);
                Console.WriteLine("school " + xx.P_XXDM + " " + names[i] + " (" + clsEntityXX.Get_XXbyOID(2010, xx.P_OID).PPYSZM + "): " + pupils[i, 0] + " -> " + pupils[i, 1] + " students");
            }

            clsJiaoYanGongShi rule = new clsJiaoYanGongShi { Year = "2010", TableName = "T_JB1_1", JiaoYanType = JiaoYanGongShiType.Must, Message = "年末学生数少于年初" };
            // The formula requires the year-end count PXSS_NMS to be at least the start count
            // PXSS_NCS, and the figures above break it only for the second school.
            rule.Name = "F(F1(T_JB1_1,PXSS_NMS,1)>=F2(T_JB1_1,PXSS_NCS,1))";
            rule.Create();
            ArrayList errors = JiaoYanHandle.ValidateJiBiaoDataFromDataBase(new[] { "T_JB1_1", "T_JB1_2", "T_JB1_3", "T_JB1_4" }, 2010, null, "4201");
            Console.WriteLine("validation " + rule.Name + ": " + errors.Count + " failed");
            // Runs of whitespace in the check trace are collapsed to single spaces so that it
            // prints on one line.
            foreach (clsJiaoYanResult r in errors)
                Console.WriteLine("  " + clsEntityXX.Get_XXbyOID(2010, r.Poid).P_XXMC + ": " + r.JiaoYanGongShi.Message + " (" + System.Text.RegularExpressions.Regex.Replace(r.JiaoYanGuoCheng.Trim(), @"\s+", " ") + ")");

            clsRangeCalc calc = new clsRangeCalc { Year = "2010", Table = "T_JB1_1", RootDQDM = "4201", ListType = enumListType.XueXiao_DiFang };
            // X1 and X2 are the aliases given above to PXSS_NCS and PXSS_NMS of J1_1.
            calc.Fields = "X1,X2";
            Console.WriteLine("range calculation of " + calc.Fields + " by school:");
            foreach (DataRow row in calc.Calc().Tables[0].Rows)
                Console.WriteLine("  " + row["PKEY"] + ": " + row[2] + ", " + row[3]);
        }
    }
}
