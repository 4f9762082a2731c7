/*
 * Builds database connection strings from the settings in SettingVariable.Instance and writes an
 * error log under the patch path. It also launches the UpdatePatcher executable, backs up the
 * database and records upgrade state in UG_UPINFO through DACHelper. Certificate-code lookups go
 * to one shared DDMSConnector. Nearly every member reads the same singleton settings, so they must
 * hold values before a connection string, log path or lookup is requested. The database and
 * configuration methods log a failure through Wirte_Log and then throw again, so the caller still
 * sees it after it has been written to the log.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.IO;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Threading;
using Microsoft.Win32;
using Melralia.ERPiU.Net;
using Melralia.ERPiU.Net.DDMS;

namespace Melralia.ERPiU.Net
{
    class Common
    {
        /// <summary>
        /// Optional on-screen log target, set through Log. Both Wirte_Log overloads write to it
        /// after the file write succeeds, and skip it while it is null.
        /// </summary>
        private static ILog m_Log;

        /// <summary>
        /// One connector shared by the three certificate lookups at the end of the class. It is
        /// created when the type is first used.
        /// </summary>
        private static DDMSConnector connector = new DDMSConnector();

        /// <summary>
        /// 변수마다 이름을 정해놓으면 출력시 관리하기가 너무 힘들어진다. 전역적으로 하나의 변수만 가지도록하자.
        /// </summary>
        private static NameValueCollection m_Config = null;

        /// <summary>
        /// ERPiU 버전
        /// </summary>
        public static string Version
        {
            get
            {                
                // Literal string returned on every read. It is not taken from the assembly
                // version.
                return "VER.1.4.8.1";
            }
        }

        /// <summary>
        /// DDMS 종료일
        /// </summary>
        private static string m_ddms_enddate;
        /// <summary>
        /// Static and shared by the whole process. Both data-access classes pass it as
        /// P_KEY_LOCK_DT to UP_CM_SDBCFG_INSERT, so it must be set before InsertSDBCFGTable runs,
        /// or that parameter's value is null.
        /// </summary>
        public static string DDMSEndDate
        {
            get { return m_ddms_enddate; }
            set { m_ddms_enddate = value; }
        }

        /// <summary>
        /// 생성자, m_Config 재할당
        /// </summary>
        public Common()
        {
            // The collection is static but replaced by every new instance. A DBMODE value set
            // through one Common is gone once another is constructed, and before any instance
            // exists m_Config is null.
            m_Config = new NameValueCollection();
        }

        /// <summary>
        /// 2강좌: 값 돌려받기와 설정하기
        /// </summary>
        public String DBMODE
        {
            get
            {
                // NameValueCollection.Get returns null when DBMODE was never set.
                return m_Config.Get("DBMODE");
            }
            set
            {
                m_Config.Set("DBMODE", value);
            }
        }

        /// <summary>
        /// yyyyMMddHH식단위의 압축파일로
        /// </summary>
        private string zip_filename;
        /// <summary>
        /// ExcuteBackup fills this with the full .bak path it hands to the server, so after a
        /// backup call it names the file just written.
        /// </summary>
        public string ZIP_FILENAME
        {
            get { return zip_filename; }
            set { zip_filename = value; }
        }

        public static ILog Log
        {
            get { return m_Log; }
            set { m_Log = value; }
        }

        /// <summary>
        /// SQL 문자열 리터럴에 넣을 값의 작은따옴표를 이스케이프한다.
        /// </summary>
        private static string EscapeQuote(string value)
        {
            // Doubling each quote keeps a value inside its quoted SQL literal: it's becomes it''s.
            // Null passes through as null, and string.Format then renders it as nothing between
            // the quotes.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// xml파일의 인증키정보를 register로 저장한다.
        /// </summary>
        /// <returns></returns>
        public bool ConfigSave()
        {
            bool l_Check = false;
            try
            {
                // Removes the ERP-U value from the machine-wide Run key only when it exists.
                // Editing HKLM needs write access, and any failure opening or changing the key is
                // logged and thrown again.
                RegistryKey HKLM = Registry.LocalMachine;
                RegistryKey registry = HKLM.OpenSubKey(
                    "Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                object registry_value = registry.GetValue("ERP-U");
                if (registry_value != null)
                    registry.DeleteValue("ERP-U");
                registry.Close();

                // The returned string is not kept. Reaching the next line only means that building
                // it from the current settings did not throw.
                GetConnectionInfo();
                l_Check = true;
            }

            catch (Exception ex)
            {
                Wirte_Log("Common - Config_Save : [" + ex.Message + "] " + ex.ToString());
                // The new exception keeps the caught message and inner exception, but not the
                // caught type or stack trace.
                throw new Exception(ex.Message, ex.InnerException);
            }

            return l_Check;
        }

        /// <summary>
        /// Same registry cleanup as ConfigSave, but the connection string is built from the
        /// arguments and SettingVariable.Instance is then saved. The arguments themselves are not
        /// written into the settings here.
        /// </summary>
        public bool ConfigSavelocal(ERPUDBType dbType, string str_DBSERVER, string str_DBID, string str_DBPWD, string str_DBPort)
        {
            bool l_Check = false;
            try
            {
                RegistryKey HKLM = Registry.LocalMachine;
                RegistryKey registry = HKLM.OpenSubKey(
                    "Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                object registry_value = registry.GetValue("ERP-U");
                if (registry_value != null) registry.DeleteValue("ERP-U");
                registry.Close();

                GetConnectionInfoLocal(dbType, str_DBSERVER, str_DBID, str_DBPWD, str_DBPort);
                SettingVariable.Instance.Save();
                l_Check = true;
            }

            catch (Exception ex)
            {
                Wirte_Log("Common - Config_Save : [" + ex.Message + "] " + ex.ToString());
                throw new Exception(ex.Message, ex.InnerException);
            }

            return l_Check;
        }

        /// <summary>
        /// 등록된 경로의 값을 돌려준다.
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentPath()
        {
            // A null PATCHPATH becomes empty, so Wirte_Log then writes under \LOG, a folder at the
            // root of the current drive.
            string path = SettingVariable.Instance.PATCHPATH == null ? "" : SettingVariable.Instance.PATCHPATH;
            return path;
        }


        /// <summary>
        /// 접속문자열을 돌려준다.
        /// </summary>
        /// <returns></returns>
        public static string GetConnectionInfo()
        {
            try
            {
                string conn = "";
                ERPUDBType dbType = SettingVariable.Instance.DBTYPE;
                string str_DBSERVER = SettingVariable.Instance.DBSERVER;
                string str_DBID = SettingVariable.Instance.DBID;
                string str_DBPWD = SettingVariable.Instance.DBPWD;
                string str_DBPort = SettingVariable.Instance.DBPort;

                // Example: server db01 with port 1433 gives Data Source=db01,1433; with an empty
                // port it gives Data Source=db01. MSSQL always targets the NEOE catalog, while the
                // Oracle form names no catalog.
                if (dbType == ERPUDBType.MSSQL)
                {
                    if (string.IsNullOrEmpty(str_DBPort))
                        conn = string.Format("Data Source={0};User ID={1};Password={2};Initial Catalog=NEOE", str_DBSERVER, str_DBID, str_DBPWD);
                    else
                        conn = string.Format("Data Source={0},{1};User ID={2};Password={3};Initial Catalog=NEOE", str_DBSERVER, str_DBPort, str_DBID, str_DBPWD);
                }
                else if (dbType == ERPUDBType.ORACLE)
                {
                    conn = string.Format("Data Source={0};User ID={1};Password={2}", str_DBSERVER, str_DBID, str_DBPWD);
                }

                // Enlist=false keeps the connection out of any ambient System.Transactions
                // transaction. A DBTYPE that is neither MSSQL nor ORACLE leaves conn empty, so
                // this yields just ;Enlist=false.
                if (SettingVariable.Instance.UseEnlist == true) // ERP-U 3.0 SP1
                {
                    conn = string.Format("{0};Enlist=false", conn); // ERP-U 3.0 SP1
                }

                return conn;
            }
            catch (Exception ex)
            {
                Wirte_Log("Common - GetConnectionInfo : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }
        
        /// <summary>
        /// 접속문자열을 돌려준다.(설치프로그램에서만 사용)
        /// </summary>
        /// <returns></returns>
        public string GetConnectionInfoLocal(ERPUDBType dbType, string str_DBSERVER, string str_DBID, string str_DBPWD, string str_DBPort)
        {
            try
            {
    
                // Unlike GetConnectionInfo, every type other than MSSQL gets the Oracle form, and
                // Enlist=false is never appended. ConfigSavelocal calls this with values that are
                // not yet saved.
                if (dbType == ERPUDBType.MSSQL)
                {
                    if (string.IsNullOrEmpty(str_DBPort))
                        return string.Format("Data Source={0};User ID={1};Password={2};Initial Catalog=NEOE", str_DBSERVER, str_DBID, str_DBPWD);
                    else
                        return string.Format("Data Source={0},{1};User ID={2};Password={3};Initial Catalog=NEOE", str_DBSERVER, str_DBPort, str_DBID, str_DBPWD);
                    
                }
                else
                {
                    return string.Format("Data Source={0};User ID={1};Password={2}", str_DBSERVER, str_DBID, str_DBPWD);
                }
            }
            catch (Exception ex)
            {
                Wirte_Log("Common - GetConnectionInfo : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// 업데이트 관련 실행프로그램(UpdatePatcher.exe{이하패치다운로드})을 자동  다운로드 해준다.
        /// 하위호환성을 위해 구축된 루틴이지만, 절대 삭제되면 안된다.
        /// </summary>
        private void DownloadUpdatePatcher()
        {
            // Every failure in this method, from a bad proxy port to a failed download, ends in
            // the empty catch, so the caller gets no result or exception either way.
            try
            {
                System.Net.WebClient client = new WebClient();

                if (SettingVariable.Instance.UseProxy)
                {
                    System.Net.NetworkCredential cre = new System.Net.NetworkCredential(SettingVariable.Instance.ProxyID, SettingVariable.Instance.ProxyPassword);
                    // int.Parse throws on an empty or non-numeric ProxyPort, which sends control
                    // straight to the empty catch.
                    System.Net.WebProxy prox = new System.Net.WebProxy(SettingVariable.Instance.ProxyIP, int.Parse(SettingVariable.Instance.ProxyPort));
                    prox.Credentials = cre;
                    client.Proxy = prox;
                }

                string downUrl = "http://update.vendor.example/ERPUUpdate2/UpdatePatcher.exe.zip";

                // Two specific certificate codes switch the download to a different host; every
                // other code uses the default address.
                if (SettingVariable.Instance.CertificateCode == "1111111111" || SettingVariable.Instance.CertificateCode == "NU0000-Z00-000000")
                    downUrl = "http://203.0.113.10/ERPUUpdate2/UpdatePatcher.exe.zip";

                // The archive is saved next to the running executable, unpacked by
                // ZipCompressor.DeCompressFile2, and then deleted.
                string fileDest = Application.StartupPath + "\\UpdatePatcher.exe.zip";

                client.DownloadFile(downUrl, fileDest);

                // Fixed one-second pauses around the unpack step block the calling thread for two
                // seconds in total.
                Thread.Sleep(1000);

                ZipCompressor.DeCompressFile2(fileDest);

                Thread.Sleep(1000);

                File.Delete(fileDest);
            }
            catch
            {
            }
        }

        /// <summary>
        /// UpdatePatcher.exe를 실행하고 종료될 때까지 기다린다.
        /// </summary>
        public void UpgraderFetch()
        {
            Process proc = null;
            try
            {
                // Arguments are space-separated: the update server first, then proxy IP, port, ID
                // and password when a proxy is used, e.g. srv host 8080 id pw. No quoting is
                // added, so a value containing a space becomes two arguments.
                string arg = SettingVariable.Instance.UpdateServer;
                if (SettingVariable.Instance.UseProxy)
                    arg = string.Format("{0} {1} {2} {3} {4}", arg,
                                                                SettingVariable.Instance.ProxyIP,
                                                                SettingVariable.Instance.ProxyPort,
                                                                SettingVariable.Instance.ProxyID,
                                                                SettingVariable.Instance.ProxyPassword);

                Wirte_Log("UpdatePatcher 실행 경로 : " + Application.StartupPath);

                string procPath = Application.StartupPath + "\\UpdatePatcher.exe";
                // A missing executable is reported as FileNotFoundException, which the catch below
                // logs and throws again.
                if (!File.Exists(procPath))
                    throw new FileNotFoundException("UpdatePatcher.exe 파일을 찾을수 없습니다.");

                proc = new Process();
                proc.StartInfo.FileName = procPath;
                proc.StartInfo.Arguments = arg;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                proc.Start();
                // Blocks the caller with no timeout until the patcher process ends.
                proc.WaitForExit();

                if (proc.HasExited)
                    proc.Close();
            }
            catch (Exception ex)
            {
                Wirte_Log("Common - UpgraderFetch : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
            finally
            {
                // Runs on success and failure alike, so the process handle is released even when
                // Start or WaitForExit throws.
                if (proc != null)
                    proc.Close();
            }

        }

        /// <summary>
        /// LOG를 기록한다.
        /// </summary>
        /// <param name="pstr_Message"></param>
        public static void Wirte_Log(string pstr_Message)
        {
            try
            {
                // Appends to <PATCHPATH>\LOG\Error.log and creates the folder first. OpenOrCreate
                // followed by a seek to the end adds one line per call instead of overwriting the
                // file.
                string m_Path = GetCurrentPath();
                string m_FilePath = m_Path + "\\" + "LOG";
                string m_LogtTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                if (!Directory.Exists(m_FilePath))
                    Directory.CreateDirectory(m_FilePath);

                using (StreamWriter m_StreamWriter = new StreamWriter(
                    new FileStream(m_FilePath + "\\" + "Error.log", FileMode.OpenOrCreate, FileAccess.ReadWrite)))
                {
                    m_StreamWriter.BaseStream.Seek(0, SeekOrigin.End);
                    m_StreamWriter.WriteLine(m_LogtTime + "  " + "Error Message -> " + pstr_Message);
                    m_StreamWriter.Flush();
                }

                // A failed file write skips this step and throws from the catch below. The UI sink
                // therefore only sees messages that reached the file.
                if (m_Log != null)
                    m_Log.WriteLog(pstr_Message, System.Drawing.Color.Black, true);
            }

            catch (Exception ex)
            {
                // A logging failure replaces the exception of whichever method called Wirte_Log
                // from its own catch block.
                throw ex;
            }
        }

        /// <summary>
        /// LOG를 기록한다.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="pstr_Message"></param>
        /// <param name="color"></param>
        public static void Wirte_Log(string title, string pstr_Message, System.Drawing.Color color)
        {
            try
            {
                // Same file write as the one-argument overload. The title and color reach only the
                // UI sink, never the file.
                string m_Path = GetCurrentPath();
                string m_FilePath = m_Path + "\\" + "LOG";
                string m_LogtTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                if (!Directory.Exists(m_FilePath))
                    Directory.CreateDirectory(m_FilePath);

                using (StreamWriter m_StreamWriter = new StreamWriter(
                    new FileStream(m_FilePath + "\\" + "Error.log", FileMode.OpenOrCreate, FileAccess.ReadWrite)))
                {
                    m_StreamWriter.BaseStream.Seek(0, SeekOrigin.End);
                    m_StreamWriter.WriteLine(m_LogtTime + "  " + "Error Message -> " + pstr_Message);
                    m_StreamWriter.Flush();
                }

                if (m_Log != null)
                    m_Log.WriteLog(title, pstr_Message, color);
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// DB를 Backup받는다. MSSQL은 Back up이 가능함
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        public bool ExcuteBackup(string Path)
        {
            try
            {
                string l_Query = "";

                // Example: Path D:\BK at 14:xx gives D:\BK\<yyyyMMdd>14.bak. The name changes once
                // an hour, and WITH INIT overwrites an earlier backup from the same hour.
                ZIP_FILENAME = Path + "\\" + System.DateTime.Now.ToString("yyyyMMddHH") + ".bak";

                // Only MSSQL gets a backup statement; any other type logs a message and returns
                // false without touching the database. The database server writes the file, so the
                // path is resolved on the server's machine.
                if (SettingVariable.Instance.DBTYPE == ERPUDBType.MSSQL) l_Query = "BACKUP DATABASE NEOE TO DISK='" + EscapeQuote(ZIP_FILENAME) + "' WITH INIT";
                else { Wirte_Log("오라클은 지원예정입니다."); return false; }

                return DACHelper.ExecuteQuery(l_Query);
            }
            catch (Exception ex)
            {
                Wirte_Log("Common - ExcuteBackup : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// 업그레이드 로그를 가져온다.
        /// </summary>
        /// <param name="pstr_GUBUN"></param>
        /// <param name="pstr_YN"></param>
        /// <returns></returns>
        public DataTable UpgradeLogSelect(string pstr_GUBUN, string pstr_YN)
        {
            try
            {
                // Filters UG_UPINFO by both GUBUN and YN and orders the rows by UG_KEY, with each
                // value escaped into its quoted literal.
                string l_Query = string.Format("SELECT * FROM UG_UPINFO WHERE GUBUN = '{0}' AND YN = '{1}' ORDER BY UG_KEY",

                                                        EscapeQuote(pstr_GUBUN), EscapeQuote(pstr_YN));
                DataTable dt = DACHelper.ExecuteTable(l_Query);
                return dt;
            }
            catch (Exception ex)
            {
                Wirte_Log("Common - Upgrade_Log_Select : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// 업그레이드 로그를 가져온다.
        /// </summary>
        /// <param name="pstr_GUBUN"></param>
        /// <returns></returns>
        public DataTable UpgradeLogSelect(string pstr_GUBUN)
        {
            try
            {
                // Same query without the YN filter, so rows in every YN state for that GUBUN come
                // back.
                string l_Query = string.Format("SELECT * FROM UG_UPINFO WHERE GUBUN = '{0}' ORDER BY UG_KEY", EscapeQuote(pstr_GUBUN));

                DataTable dt = DACHelper.ExecuteTable(l_Query);
                return dt;
            }
            catch (Exception ex)
            {
                Wirte_Log("Common - Upgrade_Log_Select : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// 업그레이드 로그데이터 저장
        /// </summary>
        /// <param name="pstr_U_KEY"></param>
        /// <param name="pstr_GUBUN"></param>
        /// <param name="pstr_YN"></param>
        /// <returns></returns>
        public bool UpgradeLogInsert(string pstr_U_KEY, string pstr_GUBUN, string pstr_YN)
        {
            try
            {
                string l_Query = "";
                // On MSSQL the insert is skipped when a row with the same UG_KEY and GUBUN already
                // exists, so a repeated call adds nothing. The Oracle branch has no such check and
                // takes UG_SEQ from UG_SEQ_UPINFO, so every call adds a row.
                if (SettingVariable.Instance.DBTYPE == ERPUDBType.MSSQL)
                    l_Query = string.Format("IF NOT EXISTS(SELECT TOP 1 * FROM UG_UPINFO WHERE UG_KEY = '{0}' AND GUBUN ='{1}') INSERT INTO UG_UPINFO(UG_KEY,GUBUN,YN) VALUES('{0}', '{1}', '{2}')", EscapeQuote(pstr_U_KEY), EscapeQuote(pstr_GUBUN), EscapeQuote(pstr_YN));
                else
                    l_Query = string.Format("INSERT INTO UG_UPINFO(UG_SEQ,UG_KEY,GUBUN,YN) VALUES(UG_SEQ_UPINFO.NEXTVAL, '{0}','{1}','{2}')",

                                                     EscapeQuote(pstr_U_KEY),
                                                     EscapeQuote(pstr_GUBUN),
                                                     EscapeQuote(pstr_YN));

                return DACHelper.ExecuteQuery(l_Query);
            }
            catch (Exception ex)
            {
                Wirte_Log("Common - Upgrade_Log_Insert : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// 업그레이드 로그데이터 갱신
        /// </summary>
        /// <param name="pstr_GUBUN"></param>
        /// <param name="pstr_YN"></param>
        /// <returns></returns>
        public bool UpgradeLogUpdate(string pstr_GUBUN, string pstr_YN)
        {
            try
            {
                // Sets YN on every row of that GUBUN, whatever its UG_KEY.
                string l_Query = string.Format("UPDATE UG_UPINFO SET YN = '{0}' WHERE GUBUN = '{1}'",

                                                        EscapeQuote(pstr_YN), EscapeQuote(pstr_GUBUN));

                return DACHelper.ExecuteQuery(l_Query);
            }
            catch (Exception ex)
            {
                Wirte_Log("Common - Upgrade_Log_Update : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// 업그레이드 로그데이터 갱신
        /// </summary>
        /// <param name="pstr_U_KEY"></param>
        /// <param name="pstr_GUBUN"></param>
        /// <param name="pstr_YN"></param>
        /// <returns></returns>
        public bool UpgradeLogUpdate(string pstr_U_KEY, string pstr_GUBUN, string pstr_YN)
        {
            try
            {
                // Narrows the update to one UG_KEY. The format arguments run YN, GUBUN, key,
                // matching {0}, {1}, {2} in the text.
                string l_Query = string.Format("UPDATE UG_UPINFO SET YN = '{0}' WHERE GUBUN = '{1}' AND UG_KEY = '{2}'",

                                                        EscapeQuote(pstr_YN), EscapeQuote(pstr_GUBUN), EscapeQuote(pstr_U_KEY));

                return DACHelper.ExecuteQuery(l_Query);
            }
            catch (Exception ex)
            {
                Wirte_Log("Common - Upgrade_Log_Update : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        
        /// <summary>
        /// 신규모듈을 체크한다.
        /// </summary>
        /// <returns></returns>
        public static string GetNewModule()
        {
            // Each of the three lookups below throws before contacting the connector when the
            // certificate code is null or empty.
            if (string.IsNullOrEmpty(SettingVariable.Instance.CertificateCode))
            {
                throw new Exception("인증키 정보를 가져올수 없습니다. 입력되었는지 확인해보세요.");
            }
            return connector.GetNewModulInfo(SettingVariable.Instance.CertificateCode);
        }

        /// <summary>
        /// 사용 개별 제품정보
        /// </summary>
        /// <returns></returns>
        public static DataSet GetKeylockInfo()
        {
            if (string.IsNullOrEmpty(SettingVariable.Instance.CertificateCode))
            {
                throw new Exception("인증키 정보를 가져올수 없습니다. 입력되었는지 확인해보세요.");
            }
            return connector.GetKeylockInfo(SettingVariable.Instance.CertificateCode);
        }

        /// <summary>
        /// 신규모듈을 체크한다.
        /// </summary>
        /// <param name="error"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static Melralia.ERPiU.DDMS.NSMInfo GetNSMModule(ref bool error, ref string errorMessage)
        {
            if (string.IsNullOrEmpty(SettingVariable.Instance.CertificateCode))
            {
                throw new Exception("인증키 정보를 가져올수 없습니다. 입력되었는지 확인해보세요.");
            }
            // The caller's error and errorMessage are passed on by reference, so anything the
            // connector writes into them reaches the caller.
            return connector.GetNSMModuleInfo(SettingVariable.Instance.CertificateCode, ref error, ref errorMessage);
        }
    }
}
