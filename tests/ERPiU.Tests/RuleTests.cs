/*
 * Checks the program's rules against the SQL server and update server processes from TestEnv: the
 * order, rollback and bookkeeping of patch scripts, script version headers, the keylock row,
 * module lists built from licence strings, the module table, licence refusal messages and the
 * cloud module file. Tests that need settings start from ResetSettings so the database settings
 * point at the local server. Scripts and tables carry a fresh Unique suffix so one run's rows are
 * told apart from others in the shared database. Tests that open the main form through
 * Forms.OpenMain close it in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;
using Melralia.ERPiU.DDMS;
using Melralia.ERPiU.Log;
using Melralia.ERPiU.Net;
using Xunit;

namespace ERPiU.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Shared holds the package keys that each non-empty expected module list below includes;
        /// Je holds the package list expected for NSMInfo.JE and for the expanded licence segment.
        /// </summary>
        const string Shared = "Upgrade shared Master iUkjh bin UAdminAdv Widget Guide";
        const string Je = "Sale Pur Trade Prd OutsideOrder qua EC PM WP";

        /// <summary>
        /// Eight upper-case hex characters from a new Guid, used to keep the table and script names
        /// of one run apart.
        /// </summary>
        static string Unique() { return Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant(); }

        /// <summary>
        /// An ordinal sort makes the comparison independent of dictionary order and culture.
        /// </summary>
        static string Sorted(IEnumerable<string> keys) { return string.Join(" ", keys.OrderBy(k => k, StringComparer.Ordinal)); }

        /// <summary>Runs a query on the SQL stand-in with a plain connection; the rows as "a,b;c,d".</summary>
        static string Query(string sql)
        {
            // Connects with the same credentials TestEnv gives the program, but outside the
            // program's helpers, so the checks read what was actually stored.
            using (var c = new SqlConnection("Data Source=127.0.0.1," + TestEnv.Sql.Port + ";User ID=sa;Password=erpiu-test;Initial Catalog=NEOE"))
            {
                c.Open();
                var t = new DataTable();
                new SqlDataAdapter(sql, c).Fill(t);
                // Values in a row are joined by commas and rows by semicolons; an empty result
                // gives "".
                return string.Join(";", t.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
            }
        }

        /// <summary>
        /// Writes name.sql into the patch folder and returns the bare name, the form UG_DB_CHK
        /// records as UG_KEY.
        /// </summary>
        static string Script(string dir, string name, string text)
        {
            File.WriteAllText(Path.Combine(dir, name + ".sql"), text);
            return name;
        }

        // Job 18: the form's Fetch_SQL on a patch folder of three scripts, the middle one failing in its second batch.
        [Fact]
        public void FetchSql_RunsScriptsInNameOrder_RollsBackFailingScript_RecordsResults()
        {
            SettingVariable s = TestEnv.ResetSettings();
            ERPU_Upgrade form = Forms.OpenMain();
            try
            {
                string u = Unique(), dir = TestEnv.NewFolder();
                // The patch folder is read from the settings, so it is set before Fetch_SQL runs.
                s.PATCHPATH = dir;
                // SQL_3 needs the table SQL_1 creates, so it runs well only in name order.
                string c = Script(dir, "SQL_" + u + "_3_HR_A", "INSERT INTO T" + u + " VALUES ('3')");
                // Script 2's first batch creates table F, and after GO its second batch inserts
                // into a table that does not exist.
                string b = Script(dir, "SQL_" + u + "_2_CO_A", "CREATE TABLE F" + u + " (V TEXT)\nGO\nINSERT INTO NONE" + u + " VALUES ('2')");
                // Only script 1 has a version header; the scripts are written in reverse name
                // order so that creation order cannot pass for name order.
                string a = Script(dir, "SQL_" + u + "_1_FI_A", "--[P" + u + ":20240101000000]\nCREATE TABLE T" + u + " (V TEXT)\nGO\nINSERT INTO T" + u + " VALUES ('1')");

                form.Fetch_SQL();

                // Rows 1 and 3 show that scripts 1 and 3 ran, and in name order.
                Assert.Equal("1;3", Query("SELECT V FROM T" + u + " ORDER BY V"));
                // No table F: the failing script's first batch, though it succeeded, was rolled
                // back with the rest of that script.
                Assert.Equal("", Query("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'F" + u + "'"));
                // Per script, UG_DB_CHK keeps the name, a version number, the error flag and the
                // module segment taken from the name (FI, CO, HR); only script 2 is flagged Y.
                Assert.Equal(a + ",2,N,FI;" + b + ",2,Y,CO;" + c + ",1,N,HR",
                             Query("SELECT UG_KEY, UG_VER, ERR_YN, MODUEL FROM UG_DB_CHK WHERE UG_KEY LIKE 'SQL_" + u + "%' ORDER BY UG_KEY"));
                // The error text naming the missing table is stored in UG_DB_CHK_RMK against
                // script 2, with SEQ 2 and GUBUN D.
                Assert.Equal(b + ",2,D", Query("SELECT UG_KEY, SEQ, GUBUN FROM UG_DB_CHK_RMK WHERE UG_KEY LIKE 'SQL_" + u + "%' AND ERRT LIKE '%NONE" + u + "%'"));
                // The trace window's log box is read on the UI thread.
                string log = Ui.Run(() => Ui.Get<RichTextBox>(Ui.Get<TraceWindow>(form, "_traceWindow"), "_txtLog").Text);
                Assert.Contains(b + ".sql 에러", log);
                // Each script's preparation line has to appear in name order: 1, then 2, then 3.
                int first = log.IndexOf(a + ".sql 실행 준비"), second = log.IndexOf(b + ".sql 실행 준비"), third = log.IndexOf(c + ".sql 실행 준비");
                Assert.True(0 <= first && first < second && second < third, log);
            }
            finally
            {
                Forms.Close(form);
            }
        }

        // The version header: a new name or a newer date runs (and is stored), the same or an older date is skipped;
        // ScriptRunComplete counts the scripts that ran well and the ones that failed.
        [Fact]
        public void ScriptVersionHeader_RunsNewOrNewer_SkipsSameOrOlder_CompleteCounts()
        {
            SettingVariable s = TestEnv.ResetSettings();
            string u = Unique(), dir = TestEnv.NewFolder();
            s.PATCHPATH = dir;
            // Table V is created outside the scripts, so each step can start from it emptied.
            Query("CREATE TABLE V" + u + " (V TEXT)");
            // Script 2 always fails and script 3 always runs, so ErrorCount stays 1 and
            // UpdateCount is 1, plus 1 whenever script 1 runs.
            Script(dir, "SQL_" + u + "_2_FI_A", "INSERT INTO NONE" + u + " VALUES ('2')");
            Script(dir, "SQL_" + u + "_3_FI_A", "INSERT INTO V" + u + " VALUES ('3')");
            // Each step gives script 1's header value, the expected UpdateCount and the rows left:
            // the first value runs (2, rows 1;3), the same value again is skipped (1, row 3), a
            // newer value runs, and a value between the first and the newest is skipped.
            foreach (var step in new[] { Tuple.Create("20240101000000", 2, "1;3"), Tuple.Create("20240101000000", 1, "3"),
                                         Tuple.Create("20250101000000", 2, "1;3"), Tuple.Create("20240601000000", 1, "3") })
            {
                Query("DELETE FROM V" + u);
                // Script 1 is rewritten each step with the header name P plus the suffix and this
                // step's value.
                Script(dir, "SQL_" + u + "_1_FI_A", "--[P" + u + ":" + step.Item1 + "]\nINSERT INTO V" + u + " VALUES ('1')");
                var executer = new SQLScriptExecuter(Common.GetConnectionInfo());
                ScriptRunCompleteArgs done = null;
                // done is read right after Run, so the assertions count on Run having raised
                // ScriptRunComplete before it returns.
                executer.ScriptRunComplete += (o, e) => done = e;
                executer.Run();
                Assert.Equal(step.Item2 + "/1", done.UpdateCount + "/" + done.ErrorCount);
                Assert.Equal(step.Item3, Query("SELECT V FROM V" + u + " ORDER BY V"));
            }
            // UG_UPVERSION keeps the newest value applied under the header name, not the last
            // value seen.
            Assert.Equal("20250101000000", Query("SELECT VER_SP FROM UG_UPVERSION WHERE NM_SP = 'P" + u + "'"));
        }

        /// <summary>
        /// Builds the input the keylock code takes: table 0 has one row per module with the columns
        /// listed below (QTY an int, the rest strings), and table 1 has one SERVERTIME row.
        /// </summary>
        static DataSet Keylock(params object[][] rows)
        {
            var ds = new DataSet();
            DataTable t = ds.Tables.Add();
            foreach (string col in "U_MAP_MODULE QTY TOSP_ED_DT KEYLOCK_YN KEYLOCK_FG C_SERIAL_E G_TAXREG".Split(' '))
                t.Columns.Add(col, col == "QTY" ? typeof(int) : typeof(string));
            foreach (object[] r in rows)
                t.Rows.Add(r);
            ds.Tables.Add().Columns.Add("SERVERTIME");
            ds.Tables[1].Rows.Add("2026-01-02 03:04:05");
            return ds;
        }

        // Job 19: the keylock set a licensed customer gets, through SDBCFGFactory and UP_CM_SDBCFG_INSERT.
        [Fact]
        public void KeylockInfo_StoresOneSdbcfgRow()
        {
            SettingVariable s = TestEnv.ResetSettings();
            s.CertificateCode = "NU1234-Z01-ABCDEF";
            // An old SDBCFG row is planted, so the single row read back shows the insert leaves
            // exactly one row.
            Query("INSERT INTO SDBCFG (MOD_CNT) VALUES ('old')");

            // Two modules: FI with quantity 5 and HR with 12, both with the same tax number.
            SDBCFGFactory.InitializeComponent(Keylock(new object[] { "FI", 5, "20301231", "Y", "N", "S1", "1234567890" },
                                                      new object[] { "HR", 12, "20291130", "N", "N", "S2", "1234567890" }));
            // The values SDBCFGFactory derived are written through DACHelper.
            DACHelper.InsertSDBCFGTable(SDBCFGFactory.MOD_CNT, SDBCFGFactory.MOD_CNT_ENC, SDBCFGFactory.MOD_DT, SDBCFGFactory.G_TAXREG);

            // Traced: MOD_CNT is N (no row has KEYLOCK_FG Y), 2 rows, FI HR, then 005 and 012;
            // MOD_CNT_ENC has the count, modules and quantities, then the serials S1 S2 and the
            // KEYLOCK_YN values Y N; MOD_DT has the count, modules and both end dates; DUMMY1
            // holds G_TAXREG.
            Assert.Equal("NU1234-Z01-ABCDEF,N2FIHR005012,2FIHR005012S1S2YN,2FIHR2030123120291130,1234567890",
                         Query("SELECT PRD_CD, MOD_CNT, MOD_CNT_ENC, MOD_DT, DUMMY1 FROM SDBCFG"));
        }

        /// <summary>
        /// Row 1 keeps quantity 5 as 005; the second row's quantity is 123, or DBNull, which
        /// becomes 000.
        /// </summary>
        [Theory]
        [InlineData("Y", "N", 123, "Y2FIHR005123")]   // any row's KEYLOCK_FG 'Y' marks the whole set
        [InlineData("N", "Y", null, "Y2FIHR005000")]  // no quantity counts as 000
        public void KeylockModCnt_KeylockFlagAndThreeDigitQuantities(string fg1, string fg2, int? qty2, string expected)
        {
            SDBCFGFactory.InitializeComponent(Keylock(new object[] { "FI", 5, "", "", fg1, "", "" },
                                                      new object[] { "HR", qty2.HasValue ? (object)qty2.Value : DBNull.Value, "", "", fg2, "", "" }));
            Assert.Equal(expected, SDBCFGFactory.MOD_CNT);
        }

        // Job 20: the module list of a licence string.
        [Fact]
        public void AddDBCode_ExpandsManufacturing_SkipsUnknown_AddsShared_ReplacesPrevious()
        {
            var repo = new Repository();
            // Expected: the Shared packages, Account and the Je list, with nothing added for the
            // last segment.
            repo.AddDBCode("회계_제조_없음");
            Assert.Equal(Sorted((Shared + " Account " + Je).Split(' ')), Sorted(repo.ModuleDIC.Keys));
            // Values are display names; Sale's is checked as one sample.
            Assert.Equal("영업", repo.ModuleDIC["Sale"]);
            // A second call replaces the whole list, leaving only Human and the Shared packages.
            repo.AddDBCode("인사");
            Assert.Equal(Sorted((Shared + " Human").Split(' ')), Sorted(repo.ModuleDIC.Keys));
        }

        /// <summary>
        /// Each row's expected keys show what its NSMInfo flags let through: FI|HR gives Account
        /// and Human, JE gives Cost, EIS and the Je list, and CA alone gives an empty list.
        /// </summary>
        [Theory]
        [InlineData("회계_인사_제조_원가", NSMInfo.FI | NSMInfo.HR, "Account Human " + Shared)]
        [InlineData("회계_인사_제조_원가_EIS", NSMInfo.JE, "Cost EIS " + Je + " " + Shared)]
        [InlineData("회계_인사_제조", NSMInfo.CA, "")]   // nothing licensed: no shared packages either
        public void AddDBCodeEx_GatesModulesOnNsmFlags(string module, NSMInfo nsm, string expected)
        {
            var repo = new Repository();
            // This first call fills the list, so the second call is seen to replace it.
            repo.AddDBCodeEx("회계_인사_제조", NSMInfo.FI | NSMInfo.HR | NSMInfo.JE | NSMInfo.CA);
            repo.AddDBCodeEx(module, nsm);
            Assert.Equal(Sorted(expected.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)), Sorted(repo.ModuleDIC.Keys));
        }

        [Fact]
        public void ModuleInfo_Init2Table_InitFromSerializedTable()
        {
            try
            {
                // Init2 loads the built-in module table, in which key "12" maps to the
                // three-segment string.
                UNewModuleInfo.Init2();
                Assert.Equal("회계_인사_제조", DDMSInfo.ModulInfo["12"]);

                // A table named MODULE with int keys and module strings, the shape Init reads back
                // after deserializing.
                var t = new DataTable("MODULE");
                t.Columns.Add("M_KEY", typeof(int));
                t.Columns.Add("M_MODULE", typeof(string));
                t.Rows.Add(5, "회계_인사");
                using (var ms = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(ms, t);
                    // Init takes the table as a Base64 BinaryFormatter image and replaces the
                    // whole map; key 5 is stored as "05".
                    UNewModuleInfo.Init(Convert.ToBase64String(ms.ToArray()));
                }
                Assert.Equal("05=회계_인사", string.Join(";", DDMSInfo.ModulInfo.Select(p => p.Key + "=" + p.Value)));
            }
            finally
            {
                // Restores the built-in table for later tests, since DDMSInfo.ModulInfo is static.
                UNewModuleInfo.Init2();
            }
        }

        // The licence refusal GetModule meets here, and the messages of the four refusal codes.
        [Fact]
        public void Licence_RefusalGivesNoneKey_NsmError_ThrowsWithoutProductNumber()
        {
            SettingVariable s = TestEnv.ResetSettings();
            UNewModuleInfo.Init2();
            bool error = false;
            string message = null;
            s.CertificateCode = "";
            // With an empty product number both calls throw.
            Assert.ThrowsAny<Exception>(() => Common.GetNewModule());
            Assert.ThrowsAny<Exception>(() => Common.GetNSMModule(ref error, ref message));

            s.CertificateCode = "NU1234-Z01-ABCDEF";
            // With a product number the update server refuses the licence, and the key
            // GetNewModule returns maps to NONE.
            Assert.Equal("NONE", DDMSInfo.ModulInfo[Common.GetNewModule()]);
            // GetNSMModule reports the refusal through its ref arguments instead of throwing.
            Common.GetNSMModule(ref error, ref message);
            Assert.True(error);
            Assert.Equal(DDMSInfo.GetErrorMessage("NONE"), message);
            // The four refusal codes each have a message; OTHER gives an empty one, hence the
            // trailing |.
            Assert.Equal("인증 정보가 없습니다. 제품번호를 확인하세요.|사용기간이 만료되었습니다.|등록되지 않은 사업자번호입니다.|등록되지 않은 제품번호입니다.|",
                         string.Join("|", new[] { "NONE", "ENDDATE", "NOTTAXNO", "NOTPRODNO", "OTHER" }.Select(DDMSInfo.GetErrorMessage)));
        }

        // Job 21: menu "Cloud 정보생성" with the module list of a licensed customer.
        [Fact]
        public void CloudInfoMenu_WritesCloudModuleFile_WithListedPackagesAndCZ()
        {
            // UIUpdaterApp.Use gives the folder the menu writes dCloudModule.xml into; Remove in
            // finally undoes it.
            string file = Path.Combine(UIUpdaterApp.Use(), "dCloudModule.xml");
            TestEnv.ResetSettings();
            ERPU_Upgrade form = Forms.OpenMain();
            try
            {
                var repo = new Repository();
                repo.AddDBCode("회계_인사");
                Ui.Run(() =>
                {
                    ListBox list = Ui.Get<ListBox>(form, "_lstmodule");
                    // Binding with Key as value and Value as display lets the menu read module
                    // keys from the list, as the form would fill it.
                    list.DataSource = new BindingSource { DataSource = repo.ModuleDIC };
                    list.ValueMember = "Key";
                    list.DisplayMember = "Value";
                    // PerformClick runs the menu handler right away on the UI thread, so the file
                    // exists once Ui.Run returns.
                    Ui.Get<ToolStripMenuItem>(form, "_tsCreateCloudInfo").PerformClick();
                });
                var doc = new XmlDocument();
                doc.Load(file);
                Assert.Equal("shared/browser", doc.SelectSingleNode("Setup/Core/@Path").Value);
                // Only Master, Account, Human and CZ become menus, in that order; the other Shared
                // packages do not appear.
                Assert.Equal("Master Account Human CZ", string.Join(" ", doc.SelectNodes("Setup/Menus/Menu/@Path").Cast<XmlNode>().Select(n => n.Value)));
            }
            finally
            {
                Forms.Close(form);
                UIUpdaterApp.Remove();
            }
        }
    }
}
