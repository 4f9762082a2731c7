/*
 * Checks a server for newer files of the registered modules, downloads them as zips on a
 * background thread, and unpacks them into their install folders. A caller adds modules, then runs
 * CheckUpdate or CheckMergeUpdate. These read each module's zipped XML file list, drop files the
 * PC already has at the same or a later time, and store the rest in _xmlInfo, with their number in
 * _count. StartDownLoad then fetches the stored files one at a time and collects the local zip
 * paths in _installList. Install unpacks those zips and deletes them. Progress, completion and
 * errors of both stages reach the caller only through the events.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Melralia.Deploy.Net;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// The stages share _xmlInfo, _count and _installList, so they must be called in order on the
    /// same instance: a check method first, then StartDownLoad, then Install after
    /// FileDownLoadComplete.
    /// </summary>
    public class UpdateManager
    {
        #region members

        /// <summary>
        /// Module names in the order they were added. Each name is both the server list file name
        /// ({server}/{name}.xml.zip) and the key in _xmlInfo, and the name "Upgrade" turns on the
        /// SQL script filter.
        /// </summary>
        List<string> _modules;
        string _serverurl;
        string _installPath;
        /// <summary>
        /// Files to download per module, filled by CheckUpdate or CheckMergeUpdate. Empty lists are
        /// never stored, so each entry here has at least one file.
        /// </summary>
        Dictionary<string, List<UpdateFileInfo>> _xmlInfo;
        /// <summary>
        /// Number of files found by the last check, or -1 until a check has run. DownLoadProc and
        /// Install pass it as the total in their progress events.
        /// </summary>
        int _count;
        /// <summary>
        /// Local zip paths downloaded without error, in download order. Install works only from
        /// this list.
        /// </summary>
        List<string> _installList;
        /// <summary>
        /// Created anew by each StartDownLoad call. Its completion and progress handlers drive the
        /// download thread.
        /// </summary>
        WebClient _client;
        /// <summary>
        /// Error of the latest async download, written by OnWebClientDownloadFileCompleted and read
        /// by the download thread after WaitOne returns. Null means the file arrived.
        /// </summary>
        Exception _downloadError;
        string _proxyid;
        /// <summary>
        /// Kept as text and parsed with int.Parse only when a WebClient is built with UseProxy on,
        /// so a non-numeric port throws at that point, not in SetProxy.
        /// </summary>
        string _proxyport;
        string _proxyip;
        string _proxypassword;
        bool _useProxy;

        /// <summary>
        /// The download events are raised on the download thread or in WebClient callbacks, not on
        /// the thread that called StartDownLoad, so UI handlers need to marshal to their own
        /// thread.
        /// </summary>
        public event EventHandler FileDownLoadStart;
        public event FileDownloadProgressChangedEventHandler FileDownloadProgressChanged;
        public event EventHandler FileDownLoadComplete;
        public event FileDownloadErrorEventHandler FileDownloadError;
        public event FileInstallProgressChangedEventHandler FileInstallProgressChanged;
        public event FileInstallErrorEventHandler FileInstallError;
        public event EventHandler FileInstallComplete;
        /// <summary>
        /// Shared by DownLoadProc and OnWebClientDownloadFileCompleted. AutoReset releases one
        /// waiting thread per Set and then closes again, so each file waits for its own completion
        /// signal.
        /// </summary>
        EventWaitHandle _evtCompleted = new EventWaitHandle(false, EventResetMode.AutoReset);

        /// <summary>
        /// On FileDownLoadStart handler
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFileDownLoadStart(EventArgs e)
        {
            // Each On* method raises its event only when a handler is attached. They are protected
            // virtual, so subclasses can override them.
            if (FileDownLoadStart != null)
                FileDownLoadStart(this, e);
        }

        /// <summary>
        /// OnFileDownloadProgressChanged handler
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFileDownloadProgressChanged(FileDownloadProgressChangedEventArgs e)
        {
            if (FileDownloadProgressChanged != null)
                FileDownloadProgressChanged(this, e);
        }

        /// <summary>
        /// OnFileDownLoadComplete handler
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFileDownLoadComplete(EventArgs e)
        {
            if (FileDownLoadComplete != null)
                FileDownLoadComplete(this, e);
        }

        /// <summary>
        /// OnFileDownloadError handler
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFileDownloadError(FileDownloadErrorEventArgs e)
        {
            if (FileDownloadError != null)
                FileDownloadError(this, e);
        }

        /// <summary>
        /// OnFileInstallProgressChanged handler
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFileInstallProgressChanged(FileInstallProgressChangedEventArgs e)
        {
            if (FileInstallProgressChanged != null)
                FileInstallProgressChanged(this, e);
        }

        /// <summary>
        /// OnFileInstallComplete handler
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFileInstallComplete(EventArgs e)
        {
            if (FileInstallComplete != null)
                FileInstallComplete(this, e);
        }

        /// <summary>
        /// OnFileInstallError handler
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnFileInstallError(FileInstallErrorEventArgs e)
        {
            if (FileInstallError != null)
                FileInstallError(this, e);
        }
        #endregion


        #region Constructor

        public UpdateManager()
        {
            _modules = new List<string>();
            _serverurl = string.Empty;
            _xmlInfo = new Dictionary<string, List<UpdateFileInfo>>();
            // -1 marks that no check has run yet. _installPath stays null in this constructor, so
            // Create(serverUrl, installPath) should supply it before a check, because every local
            // path starts with it.
            _count = -1;
            _installList = new List<string>();
            _proxyid = string.Empty;
            _proxyport = string.Empty;
            _proxyip = string.Empty;
            _proxypassword = string.Empty;
            _useProxy = false;
        }

        /// <summary>
        /// setting a server url and install path to update
        /// </summary>
        /// <param name="serverUrl"></param>
        /// <param name="installPath"></param>
        public UpdateManager(string serverUrl, string installPath)
            : this()
        {
            this._serverurl = serverUrl;
            _installPath = installPath;
        }
        #endregion

        #region Public Method

        /// <summary>
        /// setting a server url to download the update files.
        /// </summary>
        /// <param name="serverUrl"></param>
        public void Create(string serverUrl)
        {
            // Changes only the server URL. Results of an earlier check in _xmlInfo are kept.
            this._serverurl = serverUrl;
        }

        /// <summary>
        /// setting a server url and install path to update
        /// </summary>
        /// <param name="serverUrl"></param>
        /// <param name="installPath"></param>
        public void Create(string serverUrl, string installPath)
        {
            this._serverurl = serverUrl;
            _installPath = installPath;
        }

        /// <summary>
        /// add an update module type (erp, hr ,pcm, pdm ..)
        /// </summary>
        /// <param name="modulename"></param>
        public void AddModule(string modulename)
        {
            // List.Contains compares names case-sensitively, so "ERP" and "erp" would both be
            // added.
            if (!_modules.Contains(modulename))
                _modules.Add(modulename);
        }

        /// <summary>
        /// Call file download method of a thread
        /// </summary>
        /// <param name="filelist">excetpted or selected list</param>
        /// <param name="except">excepted list or selected list</param>
        public void StartDownLoad(List<string> filelist, bool except)
        {
            // A check method must fill _xmlInfo first. With nothing to fetch, the call returns
            // without starting a thread or raising any event.
            if (_xmlInfo == null || _xmlInfo.Count == 0)
                return;
            if (_count == -1)
                _count = CheckUpdate(filelist, except);

            if (_count == 0)
                return;

            // Paths from an earlier run are dropped, so Install sees only the files of this run.
            _installList.Clear();

            // A fresh client per run means the handlers below are attached once to this run's
            // client instead of piling up on a reused one.
            _client = new WebClient();
            if (_useProxy)
            {
                // Uses the SetProxy values. int.Parse throws FormatException on an empty or
                // non-numeric port, and that exception leaves StartDownLoad before any thread
                // starts.
                NetworkCredential cre = new NetworkCredential(_proxyid, _proxypassword);
                WebProxy proxy = new WebProxy(_proxyip, int.Parse(_proxyport));
                proxy.Credentials = cre;
                _client.Proxy = proxy;
            }
            else
            {
                // Without the proxy option, a default proxy that carries credentials is replaced
                // by an empty WebProxy that has no address.
                if (_client.Proxy != null && _client.Proxy.Credentials != null)
                    _client.Proxy = new WebProxy();
                
            }

            // Both handlers receive the DownLoadInfo that DownLoadProc passes as user state to
            // DownloadFileAsync.
            _client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnWebClientDownloadProgressChanged);
            _client.DownloadFileCompleted += new AsyncCompletedEventHandler(OnWebClientDownloadFileCompleted);
            // The download loop blocks on a wait handle for each file, so it runs on its own
            // thread and StartDownLoad returns at once. The outcome is reported by
            // FileDownLoadComplete or FileDownloadError.
            ThreadStart startDownload = new ThreadStart(DownLoadProc);
            Thread download = new Thread(startDownload);
            download.Start();
        }

        /// <summary>
        /// set http proxy infomation for downloading update files.
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="id"></param>
        /// <param name="password"></param>
        public void SetProxy(string ip, string port, string id, string password)
        { 
            // Only stores the values. UseProxy must also be true for them to be used, and they
            // apply only to clients created afterwards.
            _proxyid = id;
            _proxyip = ip;
            _proxypassword = password;
            _proxyport = port;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// download thread
        /// </summary>
        private void DownLoadProc()
        {
            // Runs on the thread started by StartDownLoad and downloads files strictly one after
            // another, in module order and then list order.
            OnFileDownLoadStart(EventArgs.Empty);

            // Running 1-based index across all modules. With 3 files in the first module and 2 in
            // the next, the second module's files get 4 and 5, reported against the total _count.
            int count = 0;

            foreach (string key in _xmlInfo.Keys)
            {
                List<UpdateFileInfo> fileList = _xmlInfo[key];
                foreach (UpdateFileInfo info in fileList)
                {
                    count++;

                    DownLoadInfo downInfo = new DownLoadInfo(_evtCompleted, info.Name, count, _count);

                    string localPath = string.Empty;
                    string installPath = string.Empty;
                    // FolderType decides the target folder. 0, and any value outside the ranges
                    // below, uses the install path. 1 to 42 are cast to Environment.SpecialFolder.
                    // Character codes of letters name a drive root.
                    if (info.FolderType == 0)
                    {
                        localPath = "UserFolder";
                        installPath = string.Format(@"{0}\{1}", _installPath, info.Path);
                    }
                    else if (info.FolderType > 0 && info.FolderType < 43)
                    {
                        // The server keeps these files under SpecialFolder\{number}. Locally the
                        // file goes under the matching Environment special folder plus info.Path.
                        localPath = @"SpecialFolder\" + info.FolderType;
                        string installRoot = Environment.GetFolderPath((Environment.SpecialFolder)info.FolderType);
                        installPath = string.Format(@"{0}\{1}", installRoot, info.Path);
                    }
                    else if ((info.FolderType >= 97 && info.FolderType <= 122) || (info.FolderType >= 65 && info.FolderType <= 90))
                    {
                        // 65-90 and 97-122 are the ASCII codes of A-Z and a-z. Casting gives a
                        // drive such as "D:", and info.Path is not appended locally, though it is
                        // still part of the server URL.
                        localPath = @"FixedFolder\" + info.FolderType;
                        installPath = string.Format(@"{0}:", (char)info.FolderType);
                    }
                    else
                    {
                        localPath = "UserFolder";
                        installPath = string.Format(@"{0}\{1}", _installPath, info.Path);
                    }
                    
                    // MergeUpdate sets ServerUrl on an entry, and that picks the server which
                    // listed the file. Entries from CheckUpdate fall back to the configured URL.
                    string serverusrl = string.Empty;
                    if (!string.IsNullOrEmpty(info.ServerUrl))
                        serverusrl = info.ServerUrl;
                    else
                        serverusrl = _serverurl;
                    // Example: server S, FolderType 0, Path "bin\x" and Name "a.dll" give
                    // S/UserFolder/bin/x/a.dll.zip. That file is saved as {install
                    // path}\bin\x\a.dll.zip.
                    string serverip = string.Format(@"{0}/{1}/{2}/{3}.zip", serverusrl, localPath,
                                                        info.Path.Replace('\\', '/'), info.Name);
                    string localip = string.Format(@"{0}\{1}.zip", installPath, info.Name);

                    // The target folder has to exist before the download writes into it.
                    if (!Directory.Exists(installPath))
                        Directory.CreateDirectory(installPath);

                    try
                    {
                        // The async call returns immediately. WaitOne blocks until
                        // OnWebClientDownloadFileCompleted stores the outcome in _downloadError
                        // and signals, which turns the async API into one file at a time.
                        _client.DownloadFileAsync(new Uri(serverip), localip, downInfo);
                        _evtCompleted.WaitOne(); 
                        // Rethrowing sends a failed download to the same catch as a bad URI or an
                        // exception thrown by DownloadFileAsync itself.
                        if (_downloadError != null)
                            throw _downloadError;

                        // Only files that arrived without error are queued for Install.
                        _installList.Add(localip);
                        
                    }
                    catch (Exception e)
                    {
                        // The first failure ends the whole run. The error event fires, DeleteFile
                        // removes the zips of every listed file, including those already
                        // downloaded, and FileDownLoadComplete is not raised. Paths already in
                        // _installList stay, but Install skips them because their zips no longer
                        // exist.
                        FileDownloadErrorEventArgs error = new FileDownloadErrorEventArgs(e);
                        OnFileDownloadError(error);
                        DeleteFile();
                        return;
                    }

                }
            }
            OnFileDownLoadComplete(EventArgs.Empty);
        }

        /// <summary>
        /// delete the downloaded files (after an error has occured)
        /// </summary>
        private void DeleteFile()
        {
            // Rebuilds each zip path with the same FolderType rules as DownLoadProc, so the two
            // must change together, and deletes the zips that exist.
            foreach (string key in _xmlInfo.Keys)
            {
                List<UpdateFileInfo> fileList = _xmlInfo[key];
                foreach (UpdateFileInfo info in fileList)
                {
                    // An error on one file is ignored so that the remaining files still get
                    // removed.
                    try
                    {
                        string installPath = string.Empty;
                        if (info.FolderType == 0)
                        {
                            installPath = string.Format(@"{0}\{1}", _installPath, info.Path);
                        }
                        else if (info.FolderType > 0 && info.FolderType < 43)
                        {
                            string path = Environment.GetFolderPath((Environment.SpecialFolder)info.FolderType);
                            installPath = string.Format(@"{0}\{1}", path, info.Path);
                        }
                        else if ((info.FolderType >= 97 && info.FolderType <= 122) || (info.FolderType >= 65 && info.FolderType <= 90))
                        {
                            installPath = string.Format(@"{0}:", (char)info.FolderType);
                        }
                        else
                        {
                            installPath = string.Format(@"{0}\{1}", _installPath, info.Path);
                        }


                        string localFile = string.Format(@"{0}\{1}.zip", installPath, info.Name);
                        if (File.Exists(localFile))
                            File.Delete(localFile);

                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// install the downloaded files 
        /// </summary>
        public void Install()
        {
            // Call after FileDownLoadComplete. It runs on the caller's thread and works through
            // _installList in download order.
            int count = 0;

            foreach (string s in _installList)
            {
                try
                {
                    // The index counts every listed path, including missing ones, so progress
                    // numbers keep their place in the download order.
                    count++;

                    if (File.Exists(s))
                    {
                        FileInfo file = new FileInfo(s);
                        // An empty zip is not unpacked, but it is still reported and deleted.
                        if (file.Exists && file.Length > 0)
                            ZipCompressor.DeCompressFile2(s);

                        // Progress is raised after unpacking, with the last check's _count as the
                        // total.
                        FileInstallProgressChangedEventArgs e = new FileInstallProgressChangedEventArgs(s, count, _count);
                        OnFileInstallProgressChanged(e);

                        // The zip is removed once unpacked. The unpacked files remain.
                        File.Delete(s);
                    }
                }
                catch (Exception e)
                {
                    // On the first failure the error event fires, DeleteFile removes all zips
                    // still described in _xmlInfo, and the method returns without
                    // FileInstallComplete. Files unpacked before the failure stay in place.
                    FileInstallErrorEventArgs error = new FileInstallErrorEventArgs(e);
                    OnFileInstallError(error);
                    DeleteFile();
                    return;
                }
            }
            OnFileInstallComplete(EventArgs.Empty);
            // Cleared only after a full pass without error.
            _installList.Clear();
        }

        /// <summary>
        /// Check update data : get update file from server to check additional update files
        /// </summary>
        /// <param name="fileList">excepted or selected files</param>
        /// <param name="except">excepted list or selected list</param>
        /// <returns>count of additional update files</returns>
        public int CheckUpdate(List<string> fileList, bool except)
        {
            // With no modules there is nothing to look up, and _xmlInfo and _count keep their
            // earlier values.
            if (_modules.Count == 0)
                return 0;

            // Earlier results are dropped before the new ones are collected.
            _xmlInfo.Clear();

            // This synchronous client is separate from the download client and uses the same proxy
            // rules.
            WebClient client = new WebClient();
            if (_useProxy)
            {
                NetworkCredential cre = new NetworkCredential(_proxyid, _proxypassword);
                WebProxy proxy = new WebProxy(_proxyip, int.Parse(_proxyport));
                proxy.Credentials = cre;
                client.Proxy = proxy;
            }
            else
            {
                if (client.Proxy != null && client.Proxy.Credentials != null)
                    client.Proxy = new WebProxy();
            }


            int count = 0;

            // Short codes of the registered modules. A module is left out when GetShortModule
            // returns null. Upgrade scripts are kept only if their two-character code is in this
            // list.
            List<string> moduleList = new List<string>();
            foreach (string module in _modules)
            {
                string moduleName = module;

                string shortModule = SettingVariable.Instance.GetShortModule(moduleName);
                if (shortModule != null)
                    moduleList.Add(shortModule);
            }

            // Upgrade script names start with SQL for an MSSQL database and ORA otherwise, so
            // scripts for the other database never match.
            string srcType = SettingVariable.Instance.DBTYPE == ERPUDBType.MSSQL ? "SQL" : "ORA";
            string FORMAT = string.Empty;

            // Example: "SQL_12345678_01_AB_C.sql" has a 20-character base name and matches this
            // pattern with MODULE "AB". With 14 digits in place of 8, the base name has 26
            // characters and the next pattern applies.
            string Upgrade_SQLSERVER_200X_FORMAT = srcType + @"_\d{8}_\d{2}_(?<MODULE>\w{2})_\w{1}\.sql";
            string Upgrade_SQLSERVER_2005_FORMAT = srcType + @"_\d{14}_\d{2}_(?<MODULE>\w{2})_\w{1}\.sql";

            foreach (string module in _modules)
            {
                string moduleName = module;
                // Each module's list is fetched from {server}/{module}.xml.zip and saved in the
                // Internet cache folder under the module's name, replacing any earlier copy.
                string serverip = string.Format(@"{0}/{1}.xml.zip", _serverurl, moduleName);

                string downloadFolder = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);
                string downloadpath = string.Format(@"{0}\{1}.xml.zip", downloadFolder, moduleName);

                // 서버에 있는 xml.zip파일을 다운로드

                try
                {
                    // A module whose list cannot be downloaded, unpacked, found or read is skipped
                    // without notice and adds nothing to the count.
                    client.DownloadFile(serverip, downloadpath);
                }
                catch
                {
                    continue;
                }

                try
                {
                    ZipCompressor.DeCompressFile2(downloadpath);
                }
                catch
                {
                    continue;
                }

                // The unpacked list is expected next to the zip as {module}.xml.
                string filepath = string.Format(@"{0}\{1}.xml", downloadFolder, moduleName);
                if (!File.Exists(filepath))
                    continue;

                DataSet ds = new DataSet();

                #region 서버 업데이트 파일에서 파일정보 가져오기

                try
                {
                    ds.ReadXml(filepath);
                }
                catch
                {
                    continue;
                }

                if (ds.Tables.Count == 0)
                {
                    continue;
                } 

                #endregion

                // Only the first table is used. Its rows need the columns name, date, path,
                // folderType, version, size, selfregister, hidden and readonly.
                DataTable table = ds.Tables[0];

                List<UpdateFileInfo> xmlInfo = new List<UpdateFileInfo>();

                //추가 파일 카운트,정보 가져오기
                foreach (DataRow row in table.Rows)
                {
                    string name = row["name"].ToString();	//파일이름
                    string date = row["date"].ToString();	//수정날짜
                    string path = row["path"].ToString();

                    #region except file name blank check
                    // Names are upper-cased before the lookup, so fileList entries must be upper
                    // case. With except true, a listed name is skipped; with except false, only
                    // listed names are kept. Example: fileList {"A.DLL"} with except false keeps
                    // only a.dll.
                    if (fileList.Contains((name.ToUpper())) == except)
                    {
                        continue;
                    } 
                    #endregion

                    #region Upgrade File Filtering
                    // Only the module named exactly "Upgrade" is filtered by script name. Other
                    // modules take every row.
                    if (moduleName == "Upgrade")
                    {
                        string filename_ = Path.GetFileNameWithoutExtension(name);
                        // The length of the base name picks the pattern. Any other length skips
                        // the row.
                        if (filename_.Length == 20)
                        {
                            FORMAT = Upgrade_SQLSERVER_200X_FORMAT;
                        }
                        else if (filename_.Length == 26)
                        {
                            FORMAT = Upgrade_SQLSERVER_2005_FORMAT;
                        }
                        else
                        {
                            continue;
                        }

                        // IgnoreCase lets the pattern also accept prefixes such as "sql_" and
                        // extensions such as ".SQL".
                        Regex fileRegularEx = new Regex(FORMAT, RegexOptions.IgnoreCase);
                        Match fileRegularMatch = fileRegularEx.Match(name);

                        if (!fileRegularMatch.Success)
                        {
                            continue;
                        }

                        // MODULE is the two word characters just before the final field of the
                        // name.
                        string filemodule = fileRegularMatch.Groups["MODULE"].Value;
                        if (!moduleList.Contains(filemodule))
                        {
                            continue;
                        }
                    } 
                    #endregion

                    string localFile = string.Empty;
                    // The comparison always looks under _installPath, plus the optional
                    // sub-folder, whatever the file's FolderType is.
                    if (path == string.Empty)
                        localFile = string.Format(@"{0}\{1}", this._installPath, name);
                    else
                        localFile = string.Format(@"{0}\{1}\{2}", this._installPath, path, name);

                    FileInfo localInfo = new FileInfo(localFile);

                    if (localInfo.Exists)
                    {
                        //PC에 파일이 있으면, 날짜 비교.
                        DateTime date1 = DateTime.Parse(date);
                        DateTime date2 = localInfo.LastWriteTime;

                        // Both times are cut to minutes as yyyyMMddHHmm numbers, so seconds are
                        // ignored. The row is skipped unless the server time is later: a server
                        // time one minute after the local one counts, the same minute does not.
                        // DateTime.Parse uses the current culture and throws on text it cannot
                        // read, which ends the whole check.
                        long l_date1 = long.Parse(date1.ToString("yyyyMMddHHmm"));
                        long l_date2 = long.Parse(date2.ToString("yyyyMMddHHmm"));

                        if (l_date1 <= l_date2)
                        {
                            continue;
                        }
                    }

                    // The file is counted before its remaining columns are parsed. A folderType or
                    // size that is not an integer makes int.Parse throw out of CheckUpdate.
                    count++;


                    string folderType = row["folderType"].ToString();

                    string version = row["version"].ToString();
                    string size = row["size"].ToString();
                    string selfRegister = row["selfregister"].ToString();
                    string hidden = row["hidden"].ToString();
                    string readonly_ = row["readonly"].ToString();

                    // Each flag is true for any text other than "0", including an empty value.
                    UpdateFileInfo info = new UpdateFileInfo(
                                                                int.Parse(folderType),
                                                                version,
                                                                path,
                                                                DateTime.Parse(date),
                                                                int.Parse(size),
                                                                selfRegister != "0",
                                                                hidden != "0",
                                                                readonly_ != "0",
                                                                name
                                                                );
                    xmlInfo.Add(info);
                }

                // Modules with no files to fetch get no entry, so StartDownLoad sees an empty
                // _xmlInfo when nothing is new.
                if (xmlInfo.Count != 0)
                    _xmlInfo[moduleName] = xmlInfo;
            }
            // The count also becomes the total used by later progress events.
            _count = count;
            return count;
        }


        /// <summary>
        /// merge the update files of the precede server and the update server (newer date wins)
        /// </summary>
        /// <returns>count of update files</returns>
        public int CheckMergeUpdate(string precedeUrl, string updateUrl)
        {
            // Collects candidate lists from two servers and keeps the entry with the later date
            // for each file name. The result replaces _xmlInfo and _count, and each entry
            // remembers which server listed it.
            if (_modules.Count == 0)
                return 0;

            _xmlInfo.Clear();

            Dictionary<string, List<UpdateFileInfo>> updateinfo = MergeUpdate(updateUrl);
            // If the update server yields nothing, the precede server is never asked and the
            // result is 0, with _xmlInfo already cleared.
            if (updateinfo.Count == 0)
                return 0;
            Dictionary<string, List<UpdateFileInfo>> precedeinfo = MergeUpdate(precedeUrl);

            int count = 0;
            foreach (string module in _modules)
            {
                bool hasPrecede = precedeinfo.ContainsKey(module);
                bool hasUpdate = updateinfo.ContainsKey(module);

                // A module listed on only one server takes that server's list as it is.
                if (hasPrecede && !hasUpdate)
                {
                    List<UpdateFileInfo> fileList = precedeinfo[module];
                    _xmlInfo[module] = fileList;
                    count = count + fileList.Count;
                }
                else if (!hasPrecede && hasUpdate)
                {
                    List<UpdateFileInfo> fileList = updateinfo[module];
                    _xmlInfo[module] = fileList;
                    count = count + fileList.Count;
                }
                else if (hasPrecede && hasUpdate)
                {
                    // Keyed by file name. Precede entries go in first, and an update entry
                    // replaces one only when its Date is strictly later. Example: a.dll at 10:00
                    // on precede and 11:00 on update takes the update entry; equal times keep the
                    // precede entry.
                    Dictionary<string , UpdateFileInfo> helper = new Dictionary<string, UpdateFileInfo>();

                    List<UpdateFileInfo> preelist = precedeinfo[module];
                    List<UpdateFileInfo> updatelist = updateinfo[module];
                    foreach(UpdateFileInfo preinfo in preelist)
                    {
                        UpdateFileInfo info = preinfo;
                        helper[info.Name] = info;
                    }

                    foreach (UpdateFileInfo udinfo in updatelist)
                    {
                        UpdateFileInfo info = udinfo;
                        if (helper.ContainsKey(info.Name))
                        {
                            UpdateFileInfo helpinfo = helper[info.Name];
                            if (helpinfo.Date < info.Date)
                                helper[info.Name] = info;
                        }
                        else
                        {
                            helper[info.Name] = info;
                        }
                    }

                    if(helper.Count == 0)
                        continue;
                    
                    List<UpdateFileInfo> list = new List<UpdateFileInfo>();
                    // Dictionary enumeration order is not guaranteed to be insertion order, so the
                    // merged download order may differ from either server's list.
                    foreach(string key in helper.Keys)
                    {
                        list.Add(helper[key]);
                        // Each merged name counts once, even when both servers listed it.
                        count++;
                    }

                    _xmlInfo[module] = list;
                }
            }
            _count = count;
            return count;
        }

        /// <summary>
        /// Reads one server's module lists the same way as CheckUpdate, but without the fileList
        /// filter, and returns them instead of storing them. It leaves _xmlInfo and _count
        /// untouched.
        /// </summary>
        private Dictionary<string, List<UpdateFileInfo>> MergeUpdate(string serverurl)
        {
            Dictionary<string, List<UpdateFileInfo>> result = new Dictionary<string, List<UpdateFileInfo>>();

            #region update file Check
            WebClient client = new WebClient();
            if (_useProxy)
            {
                NetworkCredential cre = new NetworkCredential(_proxyid, _proxypassword);
                WebProxy proxy = new WebProxy(_proxyip, int.Parse(_proxyport));
                proxy.Credentials = cre;
                client.Proxy = proxy;
            }
            else
            {
                if (client.Proxy != null && client.Proxy.Credentials != null)
                    client.Proxy = new WebProxy();

            }

            List<string> moduleList = new List<string>();
            foreach (string module in _modules)
            {
                string moduleName = module;

                string shortModule = SettingVariable.Instance.GetShortModule(moduleName);
                if (shortModule != null)
                    moduleList.Add(shortModule);
            }

            string dbType = SettingVariable.Instance.DBTYPE == ERPUDBType.MSSQL ? "SQL" : "ORA";
            string Upgrade_SQLSERVER_200X_FORMAT = dbType + @"_\d{8}_\d{2}_(?<MODULE>\w{2})_\w{1}\.sql";
            string Upgrade_SQLSERVER_2005_FORMAT = dbType + @"_\d{14}_\d{2}_(?<MODULE>\w{2})_\w{1}\.sql";

            foreach (string module in _modules)
            {
                string moduleName = module;
                // Uses the server passed in, not _serverurl. The cached zip and XML use the same
                // names for both servers, so the second server's lists overwrite the first's on
                // disk.
                string serverip = string.Format(@"{0}/{1}.xml.zip", serverurl, moduleName);

                string downloadFolder = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);
                string downloadpath = string.Format(@"{0}\{1}.xml.zip", downloadFolder, moduleName);

                try
                {
                    client.DownloadFile(serverip, downloadpath);
                }
                catch
                {
                    continue;
                }

                try
                {
                    ZipCompressor.DeCompressFile2(downloadpath);
                }
                catch
                {
                    continue;
                }

                string filepath = string.Format(@"{0}\{1}.xml", downloadFolder, moduleName);
                if (!File.Exists(filepath))
                    continue;

                DataSet ds = new DataSet();
                try
                {
                    ds.ReadXml(filepath);
                }
                catch
                {
                    continue;
                }

                if (ds.Tables.Count == 0)
                {
                    continue;
                }

                DataTable table = ds.Tables[0];

                List<UpdateFileInfo> xmlInfo = new List<UpdateFileInfo>();
                foreach (DataRow row in table.Rows)
                {
                    string name = row["name"].ToString();	//파일이름
                    string date = row["date"].ToString();	//수정날짜
                    string path = row["path"].ToString();

                    #region Upgrade File Filtering
                    if (moduleName == "Upgrade")
                    {
                        string filename_ = Path.GetFileNameWithoutExtension(name);
                        // Same length rule as CheckUpdate: 20 characters pick the 8-digit pattern,
                        // 26 the 14-digit one, and other lengths are skipped.
                        if (filename_.Length != 20 && filename_.Length != 26)
                        {
                            continue;
                        }

                        Regex fileRegularEx = new Regex(filename_.Length == 20 ? Upgrade_SQLSERVER_200X_FORMAT : Upgrade_SQLSERVER_2005_FORMAT, RegexOptions.IgnoreCase);
                        Match fileRegularMatch = fileRegularEx.Match(name);

                        if (!fileRegularMatch.Success)
                        {
                            continue;
                        }

                        string filemodule = fileRegularMatch.Groups["MODULE"].Value;
                        if (!moduleList.Contains(filemodule))
                        {
                            continue;
                        }
                    }
                    #endregion

                    string localFile = string.Empty;
                    if (path == string.Empty)
                        localFile = string.Format(@"{0}\{1}", this._installPath, name);
                    else
                        localFile = string.Format(@"{0}\{1}\{2}", this._installPath, path, name);

                    FileInfo localInfo = new FileInfo(localFile);

                    if (localInfo.Exists)
                    {
                        //PC에 파일이 있으면, 날짜 비교.
                        DateTime date1 = DateTime.Parse(date);
                        DateTime date2 = localInfo.LastWriteTime;

                        long l_date1 = long.Parse(date1.ToString("yyyyMMddHHmm"));
                        long l_date2 = long.Parse(date2.ToString("yyyyMMddHHmm"));

                        if (l_date1 <= l_date2)
                        {
                            continue;
                        }
                    }

                    string folderType = row["folderType"].ToString();

                    string version = row["version"].ToString();
                    string size = row["size"].ToString();
                    string selfRegister = row["selfregister"].ToString();
                    string hidden = row["hidden"].ToString();
                    string readonly_ = row["readonly"].ToString();

                    // The extra serverurl argument is what DownLoadProc later reads as ServerUrl,
                    // so the file is fetched from the server that listed it.
                    UpdateFileInfo info = new UpdateFileInfo(
                                                                int.Parse(folderType),
                                                                version,
                                                                path,
                                                                DateTime.Parse(date),
                                                                int.Parse(size), 
                                                                selfRegister!="0", 
                                                                hidden!="0", 
                                                                readonly_!="0",
                                                                name,
                                                                serverurl
                                                                );
                    xmlInfo.Add(info);
                }

                if (xmlInfo.Count != 0)
                {
                    result[moduleName] = xmlInfo;
                }
            }
            #endregion


            return result;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// update module list
        /// </summary>
        public List<string> Modules
        {
            // Returns the live list, so changes made through it bypass AddModule's duplicate
            // check.
            get
            {
                return _modules;
            }
        }

        /// <summary>
        /// use the http proxy set by SetProxy
        /// </summary>
        public bool UseProxy
        {
            get
            {
                return _useProxy;
            }
            // Read each time a WebClient is built, so set it before CheckUpdate, CheckMergeUpdate
            // or StartDownLoad.
            set
            {
                _useProxy = value;
            }
        }

        #endregion

        #region WebClient Handlers

        /// <summary>
        /// signal the download thread that the current file is done, with its error if it failed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnWebClientDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The user state is the DownLoadInfo created in DownLoadProc, and its handle is the
            // shared _evtCompleted.
            DownLoadInfo downloadInfo = (DownLoadInfo)e.UserState;
            // Stored before Set, so when WaitOne returns the waiting thread reads this file's
            // error, or null.
            _downloadError = e.Error;
            downloadInfo.EventWaitHandle.Set();
        }

        /// <summary>
        /// call our OnFileDownloadProgressChanged method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnWebClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Combines WebClient's byte counts and percentage with the file name, index and total
            // carried in DownLoadInfo.
            DownLoadInfo info = (DownLoadInfo)e.UserState;
            FileDownloadProgressChangedEventArgs prog =
                new FileDownloadProgressChangedEventArgs(info.FileName, e.BytesReceived, e.TotalBytesToReceive, info.Count, info.Total, e.ProgressPercentage);

            OnFileDownloadProgressChanged(prog);
        }
        #endregion
    }
}
