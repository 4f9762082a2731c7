/*
 * Holds the upgrade settings as one shared object whose writable properties map one-to-one onto
 * child elements of a single XML file in the program folder. Instance builds the object with empty
 * defaults, then Load overwrites each property whose name matches an element, converting the text
 * by property type. Save walks the same property list by reflection and writes each writable,
 * non-indexed property as an element under a "Setting" root. Element names are therefore property
 * names, so renaming a property changes the file format. WriteXml only delegates to Save.
 */
using System;
using System.IO;
using System.Xml;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// 업그레이드 설정값. 프로그램 폴더의 설정파일(ERPU_Upgrade.setting.xml) 하나에서 처음 사용할 때 읽고,
    /// Save()/WriteXml()로 같은 파일에 쓴다.
    /// </summary>
    public sealed class SettingVariable
    {
        private const string FILENAME = "ERPU_Upgrade.setting.xml";
        /// <summary>
        /// Stays null until Instance is first read; it is assigned only after Load returns, so a
        /// Load that throws leaves it null and the next read tries again.
        /// </summary>
        private static SettingVariable _instance;

        #region Constructors

        private SettingVariable()
        {
            // These defaults stay in effect when the file or an element is missing; the bool
            // properties keep their default false.
            DBTYPE = ERPUDBType.MSSQL;
            DBSERVER = DBID = DBPWD = DBPort = string.Empty;
            PATCHPATH = AUTOPATCHDB = DownPath = UpdateServer = TIME = string.Empty;
            PrivateModule = CertificateCode = string.Empty;
            ProxyIP = ProxyPort = ProxyID = ProxyPassword = string.Empty;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// 설정값 (처음 사용할 때 설정파일에서 읽는다)
        /// </summary>
        public static SettingVariable Instance
        {
            get
            {
                if (_instance == null)
                {
                    SettingVariable setting = new SettingVariable();
                    setting.Load();
                    _instance = setting;
                }
                return _instance;
            }
        }

        /// <summary>
        /// 설정파일 경로 (프로그램 폴더)
        /// </summary>
        public static string FilePath
        {
            // BaseDirectory is the folder of the running program, not the working directory, so
            // the path does not depend on where the program was started.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FILENAME); }
        }

        public ERPUDBType DBTYPE { get; set; }
        public string DBSERVER { get; set; }
        public string DBID { get; set; }
        public string DBPWD { get; set; }
        public string DBPort { get; set; }
        public bool UseEnlist { get; set; }
        public string PATCHPATH { get; set; }
        public string AUTOPATCHDB { get; set; }
        public bool RunScript { get; set; }
        public string DownPath { get; set; }
        public string UpdateServer { get; set; }
        public string TIME { get; set; }
        public bool NotUseSchedule { get; set; }
        public string PrivateModule { get; set; }
        public string CertificateCode { get; set; }
        public bool UseProxy { get; set; }
        public string ProxyIP { get; set; }
        public string ProxyPort { get; set; }
        public string ProxyID { get; set; }
        public string ProxyPassword { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// 업그레이드 스크립트 이름(SQL_yyyyMMdd_NN_XX_Y.sql)의 모듈코드(XX): 패키지코드 앞 두글자를 대문자로.
        /// </summary>
        public string GetShortModule(string name)
        {
            // Example: "hr" gives "HR" and "Human" gives "HU"; null or a one-character name gives
            // null.
            if (name == null || name.Length < 2) return null;
            return name.Substring(0, 2).ToUpper();
        }

        /// <summary>
        /// 설정파일에 저장한다.
        /// </summary>
        public void Save()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("Setting"));
            // GetProperties also returns the static Instance and FilePath, but both have no
            // setter, so the CanWrite check keeps them out of the file.
            foreach (System.Reflection.PropertyInfo p in GetType().GetProperties())
            {
                if (p.GetIndexParameters().Length > 0 || !p.CanWrite) continue;
                XmlNode node = root.AppendChild(doc.CreateElement(p.Name));
                // Convert.ToString writes an enum as its name and a bool as "True" or "False", the
                // forms Load parses back; a null string property is written as empty text.
                node.InnerText = Convert.ToString(p.GetValue(this, null));
            }
            // The whole file is rewritten, so elements Load skipped are not kept.
            doc.Save(FilePath);
        }

        /// <summary>
        /// 업데이트 전에 현재 설정을 설정파일로 남긴다 (Save와 같은 파일, 같은 형식).
        /// </summary>
        public void WriteXml()
        {
            // Produces exactly the same file as Save, overwriting it.
            Save();
        }

        #endregion

        #region Private Methods

        private void Load()
        {
            // A missing file is not an error; the constructor defaults remain.
            if (!File.Exists(FilePath)) return;

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external resources the file refers to.
            doc.XmlResolver = null;
            doc.Load(FilePath);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                // The lookup is case-sensitive, so an element whose name differs from every
                // property, even only in case, is ignored.
                System.Reflection.PropertyInfo p = GetType().GetProperty(node.Name);
                if (p == null || !p.CanWrite) continue;

                // Enum.Parse throws on an unknown name, and the exception leaves Instance. A bool
                // is true only for the exact text "True", so "true" or "1" gives false. Every
                // other property is a string, so raw text is stored.
                if (p.PropertyType == typeof(ERPUDBType))
                    p.SetValue(this, Enum.Parse(typeof(ERPUDBType), node.InnerText), null);
                else if (p.PropertyType == typeof(bool))
                    p.SetValue(this, node.InnerText == bool.TrueString, null);
                else
                    p.SetValue(this, node.InnerText, null);
            }
        }

        #endregion
    }
}
