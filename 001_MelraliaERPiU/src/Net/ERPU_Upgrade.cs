/*
 * Runs as a tray-resident window that downloads and installs program updates, either on a daily
 * schedule or on request, and then applies database scripts, rebuilds UI metadata and registers
 * components. Four UpdateManager instances handle the regular, emergency, first-apply and patcher
 * flows. The first three share one set of handlers: a download start clears _updateProgress, a
 * finished download calls Install, and a finished install runs the post-install steps and sets
 * _updateProgress back to true. A one-second timer drives the schedule, and a ten-second timer
 * mirrors the state of a Windows service. Settings come from the SettingVariable singleton, the
 * module list that GetModule binds to _lstmodule feeds each *SetInfo method, and results and
 * errors go to the web service proxy held in _updater.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.ServiceProcess;

using System.Data;
using System.Xml;

using Melralia.ERPiU.Log;
using Melralia.ERPiU.Win32API;
using Melralia.ERPiU.Security;
using Melralia.ERPiU.DDMS;
using Melralia.ERPiU.UIUpdater;
using Melralia.ERPiU.InteropServices;
using Melralia.ERPiU.Net.ERPUUpdater;

namespace Melralia.ERPiU.Net
{
    public sealed class ERPU_Upgrade : System.Windows.Forms.Form, ILog
    {
        private const Int32 MAXTIMETICK = 3600; //60*60*1
        /// <summary>
        /// Win32 BroadcastSystemMessage flags that CheckPrevious combines: post the message instead
        /// of sending it, skip the calling task, and address it to applications.
        /// </summary>
        public const byte BSF_IGNORECURRENTTASK = 0x00000002
                        , BSF_POSTMESSAGE = 0x00000010
                        , BSM_APPLICATIONS = 0x00000008;

        /// <summary>
        /// Regular update channel. SetInfo points it at UpdateServer, and both the update button
        /// and the scheduled tick use it.
        /// </summary>
        private UpdateManager _fo     = new UpdateManager();
        /// <summary>
        /// Emergency channel. EmergencySetInfo points it at UpdateServer with "_119" appended, and
        /// UpdateEmergency drives it.
        /// </summary>
        private UpdateManager _fo119  = new UpdateManager();
        /// <summary>
        /// First-apply channel. ApplySetInfo points it at UpdateServer with "_APPLY" appended, and
        /// UpdateApply drives it.
        /// </summary>
        private UpdateManager _foapply = new UpdateManager();
        /// <summary>
        /// Patcher channel, used only by PatcherSetInfo. It is not passed to
        /// RegistUpdateManagerEvent, so none of the download or install handlers below run for it.
        /// </summary>
        private UpdateManager _patcher = new UpdateManager();

        /// <summary>
        /// Named mutex that CheckPrevious creates. The field keeps it referenced from the form for
        /// as long as the window lives.
        /// </summary>
        private Mutex _mutex;
        /// <summary>
        /// Window message id that CheckPrevious registers under the mutex name. WndProc treats an
        /// incoming message with this id as a request to bring the window to the front.
        /// </summary>
        public int MessageId = 0;
        private TraceWindow _traceWindow;

        /// <summary>
        /// Set by the bool constructor. When true, OnLoad clicks the update button at startup,
        /// which still shows the confirmation box.
        /// </summary>
        private bool _start;   //업데이트 바로시작
        /// <summary>
        /// When true, OnClosing lets the form really close instead of hiding it. CheckPrevious,
        /// WndProc on WM_QUERYENDSESSION and the exit context-menu item set it.
        /// </summary>
        private bool _systemShutdown = false;
        /// <summary>
        /// Number of files in the update now running. Upgrade stores it, and OnFileInstallComplete
        /// passes it to the server logs.
        /// </summary>
        private int _count = 0;
        /// <summary>
        /// True after the user starts an update with the button, false for scheduled and emergency
        /// runs. It chooses between UpdateType.USER and UpdateType.AUTO in the install handlers.
        /// </summary>
        private bool _userUpdate = false;
        /// <summary>
        /// Busy flag with inverted sense: true means idle. Clicks and timer checks return at once
        /// while it is false; OnFileDownLoadStart clears it, and the error and completion handlers
        /// set it again.
        /// </summary>
        private bool _updateProgress;

        private Melralia.ERPiU.Net.ERPUUpdater.ERPUUpdateService _updater;

        /// <summary>
        /// Paths of installed files whose names appear in COMPlusHelper.COMPlusList.
        /// OnFileInstallProgressChanged fills it, and OnFileInstallComplete registers each entry
        /// and then clears the list in its finally block.
        /// </summary>
        private List<string> _comPlusList;       
        private Common com_config = new Common();

        /// <summary>
        /// Builds the controls, the service proxy and the event wiring. Any exception is only
        /// written through LogWriter, so a failure part way leaves a form with whatever had been
        /// set up before the throw.
        /// </summary>
        public ERPU_Upgrade()
        {
            try
            {
                // Must run first, because the following lines touch _pgTotal and other
                // designer-created controls.
                InitializeComponent();

                _updater = new ERPUUpdateService();
                // The service address comes from the application config key; a built-in address is
                // the fallback when the key is absent.
                _updater.Url = System.Configuration.ConfigurationManager.AppSettings["ERPUUpdateServiceUrl"] ?? "http://updates.example/ERPUUpdate2/ERPUUpdateService.asmx";
                // Receives the result of the SetUpdaterLogAsync call made in
                // OnFileInstallComplete.
                _updater.SetUpdaterLogCompleted += new SetUpdaterLogCompletedEventHandler(OnSetUpdaterLogCompleted);

                // Registers this form as the shared ILog, so Common code such as the
                // Common.Log.SendUpdateError calls in InitializeKeylockInfo reaches the Send*
                // methods of this form.
                Common.Log = this;

                _pgTotal.Maximum = 100;
                _pgTotal.Value = 0;

                // Only these three managers get handlers; _patcher is left out.
                RegistUpdateManagerEvent(_fo);
                RegistUpdateManagerEvent(_fo119);
                RegistUpdateManagerEvent(_foapply);

                _start = false;

                LogWriter.Writer("프로그램 구동됨");

                // Starts in the idle state so that the first button click or timer check may run.
                _updateProgress = true;

                _comPlusList = new List<string>();
                // Must run before SendServerInfo, which returns early unless OSInfomation.IsInit
                // is set.
                OSInfomation.CreateInstance();
            }
            catch(Exception ex)
            {
                LogWriter.Writer("오류 - ERPU_Upgrade : [" + ex.Message + "] " + ex.ToString());
            }
        }

        /// <summary>
        /// Chains to the default constructor, which first sets _start to false, and then overwrites
        /// it with the argument.
        /// </summary>
        public ERPU_Upgrade(bool start)
            : this()
        {
            _start = start;
        }
        /// <summary>
        /// Attaches the shared download and install handlers to one manager. The handlers tell the
        /// channels apart by comparing sender with _fo, _fo119 and _foapply.
        /// </summary>
        private void RegistUpdateManagerEvent(UpdateManager fo)
        {
            #region [UpdateManager] - 이벤트 등록
            fo.FileDownLoadStart += new EventHandler(OnFileDownLoadStart);
            fo.FileDownLoadComplete += new EventHandler(OnFileDownLoadComplete);
            
            fo.FileDownloadError += new FileDownloadErrorEventHandler(OnFileDownloadError);
            fo.FileDownloadProgressChanged += new FileDownloadProgressChangedEventHandler(OnFileDownloadProgressChanged);
            
            fo.FileInstallComplete += new EventHandler(OnFileInstallComplete);
            fo.FileInstallError += new FileInstallErrorEventHandler(OnFileInstallError);
            fo.FileInstallProgressChanged += new FileInstallProgressChangedEventHandler(OnFileInstallProgressChanged);
            #endregion
        }

        /// <summary>
        /// Startup sequence. The trace window is created first because every WriteLog overload
        /// dereferences _traceWindow. Any exception is logged and ends the application.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                _traceWindow = new TraceWindow();
                _traceWindow.Owner = this;
                _traceWindow.Show();
                // Set after Show so the trace window sits directly to the right of the main
                // window.
                _traceWindow.Location = new Point(this.Location.X + this.Width, this.Location.Y);

                // Checks for a running instance by mutex; if one is found, it signals that
                // instance and requests exit.
                CheckPrevious();
                LoadConfig();

                GetModule();

                // From here on, OnMainTimerTick fires every second (Interval 1000 in
                // InitializeComponent).
                _mainTimer.Start();

                _lbVersion.Text = Common.Version;

                SaveERPUServiceInfo();

                ServiceController srvc = GetWindowService();

                // Sends custom command 128 only to a running service.
                // ServiceController.ExecuteCommand accepts codes from 128 to 255, and commands
                // cannot be sent to a stopped service.
                if (null != srvc && srvc.Status == ServiceControllerStatus.Running)
                    srvc.ExecuteCommand(128);

                _servicetimer.Start();

                // PerformClick goes through OnStartUpdateBtnClick, including its _updateProgress
                // guard and the Yes/No prompt.
                if (_start)
                {
                    _bnStartUpdate.PerformClick();
                }
                SendServerInfo();
                
                // Reports a START event with the current version; the matching EXIT event is sent
                // from OnFormClosed.
                SendUpdaterChecker(LogEventType.START, Common.Version, string.Empty, string.Empty);              
            }
            catch (Exception ex)
            {
                WriteLog("오류 - ERPU_Upgrade_Load : [" + ex.Message + "] " + ex.ToString());
                Application.Exit();
            }
        }
        
        /// <summary>
        /// Asks the service for module data, passing whether the schedule is in use, which is the
        /// inverse of NotUseSchedule. Any failure falls back to UNewModuleInfo.Init2 instead of
        /// propagating.
        /// </summary>
        private void InitNewModule()
        {
            try
            {
                string xmlString = _updater.UseUpdateScheduleAndGetModuleInfo(SettingVariable.Instance.CertificateCode, !SettingVariable.Instance.NotUseSchedule);                
                UNewModuleInfo.Init(xmlString);
            }
            catch
            {
                UNewModuleInfo.Init2();
            }
        }

        /// <summary>
        /// Rebuilds the module list bound to _lstmodule and refreshes keylock data. Returns false,
        /// with a message in the status bar, when no module can be determined. SetInfo,
        /// EmergencySetInfo and ApplySetInfo read _lstmodule, so they depend on a prior successful
        /// call.
        /// </summary>
        private bool GetModule()
        {
            try
            {
                _tsMessage.Text = string.Empty;
                // Optional first step: turn a digit-based certificate code into a serial. Every
                // failure here, including a non-numeric proxy port, is swallowed and the method
                // continues with the existing code.
                try
                {
                    string str = SettingVariable.Instance.CertificateCode;
                    // The lookbehind only checks that the code contains ten consecutive digits
                    // somewhere; it does not require the whole code to be digits.
                    if (!string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"(?<=\d{10})", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                    {
                        string biznoToserialEncSource = SecurityFactory.EncryptString(str, "<encryption-key>");

                        #region 프록시
                        if (SettingVariable.Instance.UseProxy)
                        {
                            System.Net.NetworkCredential proxyCre = new System.Net.NetworkCredential(SettingVariable.Instance.ProxyID, SettingVariable.Instance.ProxyPassword);
                            // int.Parse throws FormatException for a non-numeric port; inside this
                            // try the empty catch below absorbs it.
                            System.Net.WebProxy proxy = new System.Net.WebProxy(SettingVariable.Instance.ProxyIP, int.Parse(SettingVariable.Instance.ProxyPort));

                            proxy.Credentials = proxyCre;
                            _updater.Proxy = proxy;
                        }
                        else
                        {
                            // Without a configured proxy, a proxy that carries credentials is
                            // replaced by a blank WebProxy; a proxy without credentials is left in
                            // place.
                            if (_updater.Proxy != null && _updater.Proxy.Credentials != null)
                                _updater.Proxy = new System.Net.WebProxy();
                        }
                        #endregion

                        string seiralEnc = _updater.GetBiznoToSerial(biznoToserialEncSource);

                        // Stores the reply only if it contains the NU####-Z0#-XXXXXX serial
                        // pattern, for example "NU1234-Z01-AB12CD". The new code is saved and
                        // shown at once.
                        if (!string.IsNullOrEmpty(seiralEnc) && Regex.IsMatch(seiralEnc, @"(?<=NU\d{4}-Z0\d-\w{6})", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                        {
                            SettingVariable.Instance.CertificateCode = seiralEnc;
                            _lbCertificate.Text = seiralEnc;
                            SettingVariable.Instance.Save();
                        }
                    }
                }
                catch
                {
                }

                // Runs after the possible conversion above, so the module request already uses the
                // converted code.
                InitNewModule();

                // A 17-character code is treated as a product serial; "NU1234-Z01-AB12CD" has
                // exactly 17 characters. Any other length takes the else branch.
                if (null != SettingVariable.Instance.CertificateCode && 17 == SettingVariable.Instance.CertificateCode.Length)
                {
                    // 제품번호 입력한 경우
                    _lstmodule.DataSource = null;
                    string errmsg = string.Empty;
                    bool outIsErr = false;
                    // Errors are returned through the two ref arguments rather than thrown;
                    // outIsErr true stops the method with errmsg shown.
                    NSMInfo nsmInfo = Common.GetNSMModule(ref outIsErr, ref errmsg);
                    if (true == outIsErr)
                    {
                        _tsMessage.Text = errmsg;
                        WriteLog("ERPU_Upgrade - GetModule : [" + errmsg + "]");
                        return false;
                    }

                    // Characters at index 2 and 3 pick the module entry; for "NU1234-Z01-AB12CD",
                    // Substring(2, 2) gives "12".
                    string certificate = SettingVariable.Instance.CertificateCode;
                    // 모듈 코드만 분리
                    string key = certificate.Substring(2, 2);

                    // 모듈 코드를 이용하여 기업 정보 및 제품 정보 호출
                    string str = DDMSInfo.ModulInfo[key];

                    Repository repo = new Repository();
                    repo.AddDBCodeEx(str, nsmInfo);

                    // An empty dictionary after AddDBCodeEx is reported with the ENDDATE message,
                    // and the list box stays unbound.
                    if (0 == repo.ModuleDIC.Count)
                    {
                        string errMsg = DDMSInfo.GetErrorMessage("ENDDATE");
                        _tsMessage.Text = errMsg;
                        WriteLog("ERPU_Upgrade - GetModule : [" + errMsg + "]");
                        return false;
                    }

                    // The list box is bound through a BindingSource over Dictionary<string,
                    // string>. SetInfo and the other readers cast back along this same path, so
                    // the binding shape must stay as it is.
                    BindingSource src = new BindingSource();
                    src.DataSource = repo.ModuleDIC;

                    _lstmodule.DataSource = src;
                    _lstmodule.ValueMember = "Key";
                    _lstmodule.DisplayMember = "Value";
                }
                else
                {
                    // The non-serial path: the returned value is either an error code handled by
                    // the switch below or the data passed to AddDBCode.
                    string module = Common.GetNewModule();
                    string str = DDMSInfo.ModulInfo[module];

                    Repository repo = new Repository();
                    _lstmodule.DataSource = null;

                    // These four values are error codes and not module data; each is turned into a
                    // display message and ends the method with false.
                    switch (str)
                    {
                        case "NONE":
                        case "ENDDATE":
                        case "NOTTAXNO":
                        case "NOTPRODNO":
                            {
                                string errMsg = DDMSInfo.GetErrorMessage(str);
                                _tsMessage.Text = errMsg;
                                WriteLog("ERPU_Upgrade - GetModule : [" + errMsg + "]");
                                return false;
                            }
                    }

                    // Create를 통해서 안하고 DB Conncection을 통해서 바로 담아준다.
                    repo.AddDBCode(str);

                    BindingSource src = new BindingSource();
                    src.DataSource = repo.ModuleDIC;

                    _lstmodule.DataSource = src;
                    _lstmodule.ValueMember = "Key";
                    _lstmodule.DisplayMember = "Value";

                }
                // Keylock problems never change the result of GetModule; this step logs and
                // reports on its own.
                try
                {
                    InitializeKeylockInfo();
                }
                catch
                {
                    //Ignore
                }

                return true;
            }
            catch (Exception ex)
            {
                // Failures in the module lookup, such as a missing dictionary key, end up here and
                // return false.
                WriteLog("ERPU_Upgrade - GetModule : [" + ex.Message + "] " + ex.Source);
                return false;
            }
        }

        /// <summary>
        /// Reloads the keylock configuration into the SDBCFG table. A null DataSet is reported with
        /// code "1" and leaves the table untouched. An empty first table is reported with code "2"
        /// after the table has already been cleared, so it stays empty.
        /// </summary>
        private void InitializeKeylockInfo()
        {
            try
            {
                _tsMessage.Text = string.Empty;
                DataSet ds = Common.GetKeylockInfo();

                if (null == ds)
                {
                    _tsMessage.Text = "모듈 정보 없음";
                    WriteLog("ERPU_Upgrade - InitializeKeylockInfo : [권한정보호출 실패]");
                    Common.Log.SendUpdateError("InitializeKeylockInfo : [권한정보호출 실패]", "1", string.Empty, string.Empty);
                    return;
                }

                // The clear runs before the row-count check, which is why an empty result also
                // leaves SDBCFG empty.
                DACHelper.ClearSDBCFGTable();
                if (0 == ds.Tables[0].Rows.Count)
                {
                    _tsMessage.Text = "모듈 정보 없음";
                    WriteLog("ERPU_Upgrade - InitializeKeylockInfo : [KeyLock 정보 없음]");
                    Common.Log.SendUpdateError("InitializeKeylockInfo : [KeyLock 정보 없음]", "2", string.Empty, string.Empty);
                    return;
                }

                SDBCFGFactory.InitializeComponent(ds);
                //권한정보 변경확인
                DataTable dtSdbcfg = DACHelper.ExecuteTable("SELECT MOD_CNT, MOD_CNT_ENC, MOD_DT FROM SDBCFG");

                // Only an SDBCFG holding exactly one row is compared with the values now in
                // SDBCFGFactory; any difference in MOD_CNT, MOD_CNT_ENC or MOD_DT is reported with
                // code "3".
                if (dtSdbcfg != null && dtSdbcfg.Rows.Count == 1)
                {
                    DataRow retrow = dtSdbcfg.Rows[0];
                    if (retrow["MOD_CNT"].ToString() != SDBCFGFactory.MOD_CNT || retrow["MOD_CNT_ENC"].ToString() != SDBCFGFactory.MOD_CNT_ENC ||
                        retrow["MOD_DT"].ToString() != SDBCFGFactory.MOD_DT)
                    {
                        Common.Log.SendUpdateError("권한정보 변경됨", "3", "", "");
                    }
                }

                // Writes the values just loaded into SDBCFGFactory as the new row.
                DACHelper.InsertSDBCFGTable(SDBCFGFactory.MOD_CNT, SDBCFGFactory.MOD_CNT_ENC, SDBCFGFactory.MOD_DT, SDBCFGFactory.G_TAXREG);                
            }
            catch (Exception ex)
            {
                WriteLog("ERPU_Upgrade - GetModule2 : [" + ex.Message + "] " + ex.Source);
            }
        }

        /// <summary>
        /// Manual update. The checks run in order: idle flag, user confirmation, download server or
        /// proxy, database connection, certificate code, GetModule, SetInfo, and finally
        /// CheckUpdate. The first failing check logs a message and stops.
        /// </summary>
        private void OnStartUpdateBtnClick(object sender, EventArgs e)
        {
            if (!_updateProgress) return;

            if (MessageBox.Show("업데이트가 있을경우 업그레이드 적용됩니다. 진행하시겠습니까?", "ERPiU_Upgrade", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            // Marks this run as user-started, so the install handlers record UpdateType.USER.
            _userUpdate = true;

            SaveERPUServiceInfo();

            // The direct reachability test is skipped when a proxy is used; in that case the proxy
            // is configured on _fo instead.
            if (!SettingVariable.Instance.UseProxy)
            {
                if (!ServerConnectionTester.ConnectionTest(SettingVariable.Instance.UpdateServer))
                {
                    WriteLog(string.Format("다운로드 서버 {0} 접속에 실패 했습니다.", SettingVariable.Instance.UpdateServer));
                    return;
                }
            }
            else
            {
                _fo.SetProxy(SettingVariable.Instance.ProxyIP, SettingVariable.Instance.ProxyPort, SettingVariable.Instance.ProxyID, SettingVariable.Instance.ProxyPassword);
                _fo.UseProxy = true;
            }

            string dbServer = SettingVariable.Instance.DBSERVER;
            try
            {
                // A false result and a thrown exception are treated the same way: both log the DB
                // server name and stop.
                if (!DACHelper.ConnectionTest())
                {
                    WriteLog(string.Format("{0} DB 접속에 실패 했습니다.", dbServer));
                    return;
                }
            }
            catch
            {
                WriteLog(string.Format("{0} DB 접속에 실패 했습니다.", dbServer));
                return;
            }

            try
            {
                WriteLog("사용자가 업데이트 버튼 누름");
                _tsMessage.Text = string.Empty;

                // Only an empty string stops here; the thrown exception is caught below and logged
                // in red.
                if (SettingVariable.Instance.CertificateCode == string.Empty)
                {
                    _tsMessage.Text = "인증코드가 없습니다.";
                    throw new Exception("인증코드가 없습니다.");
                }
                // Must succeed before SetInfo, which reads the list-box binding that GetModule
                // creates.
                if (!GetModule())
                {
                    return;
                }
               

                if (SetInfo())
                {
                    // Reset so that a run finding nothing leaves no stale count; Upgrade sets the
                    // real value.
                    _count = 0;

                    // May return null when the certificate is empty or the service returns
                    // nothing. The list goes to CheckUpdate and StartDownLoad with except set to
                    // true.
                    List<string> filelist = GetOtherCustomerFile();                    

                    int countTmp = _fo.CheckUpdate(filelist, true);

                    if (countTmp > 0)
                    {
                        // Settings are written before the download starts.
                        SettingVariable.Instance.WriteXml();
                        Upgrade(_fo, countTmp, filelist, true);
                    }
                    else
                    {
                        _tsMessage.Text = "업그레이드 사항이 없습니다.";
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog("오류", "StartUpdateBtn_Click : " + ex.ToString(), Color.Red);
            }
        }

        /// <summary>
        /// Writes the service info file, the SettingVariable settings and com_config. Only the
        /// com_config result decides which message is shown.
        /// </summary>
        private void OnSaveClick(object sender, EventArgs e)
        {
            try
            {
                SaveERPUServiceInfo();
                SettingVariable.Instance.Save();
                if (com_config.ConfigSave())
                    WriteLog("저장버튼클릭", "업그레이드 설정이 저장 되었습니다.", Color.Red);
                else
                    Common.Wirte_Log("저장버튼클릭", "업그레이드 설정이 저장 실패 하였습니다", Color.Red);
            }
            catch (Exception ex)
            {
                WriteLog("오류", ex.Message, Color.Red);
            }            
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs once per installed file. It updates both progress bars, records the file in
        /// UG_DOWNFILE with the update type of the sending channel, and collects COM+ candidates
        /// for OnFileInstallComplete.
        /// </summary>
        private void OnFileInstallProgressChanged(object sender, FileInstallProgressChangedEventArgs e)
        {
            SetTextBoxValueCallback(_lbSetupInfo, e.FileName);
            // Maximum is set before Value on each bar; setting a ProgressBar Value above its
            // Maximum throws ArgumentOutOfRangeException.
            SetPropertyValueCallback(_pgTotal, "Maximum", e.TotalCount);
            SetPropertyValueCallback(_pgTotal, "Value", e.InstallCount);
            SetPropertyValueCallback(_pgCurrent, "Maximum", e.TotalCount);
            SetPropertyValueCallback(_pgCurrent, "Value", e.InstallCount);

            string directoryPath = Path.GetDirectoryName(e.FileName);
            string fileName = Path.GetFileNameWithoutExtension(e.FileName);

            // The last extension is stripped from the installed name; "dir\a.dll.zip" gives
            // fileName "a.dll" and dllFile "dir\a.dll". Only an existing stripped path is
            // recorded.
            string dllFile = directoryPath + "\\" + fileName;
            if (File.Exists(dllFile))
            {
                try
                {
                    FileInfo info = new FileInfo(dllFile);
                    // Reference equality with the three fields selects the update type: AUTO or
                    // USER for _fo, EMERGENCY for _fo119, FIRSTAPPLY for _foapply.
                    if (object.ReferenceEquals(sender, _fo))
                    {
                        UpdateType type = _userUpdate ? UpdateType.USER : UpdateType.AUTO;
                        DACHelper.InsertUG_DOWNFILETable(fileName, type, info.LastWriteTime);
                    }
                    else if (object.ReferenceEquals(sender, _fo119))
                    {
                        DACHelper.InsertUG_DOWNFILETable(fileName, UpdateType.EMERGENCY, info.LastWriteTime);
                    }
                    else if (object.ReferenceEquals(sender, _foapply))
                    {
                        DACHelper.InsertUG_DOWNFILETable(fileName, UpdateType.FIRSTAPPLY, info.LastWriteTime);
                    }
                }
                catch
                { //Ignore
                }              

                // The lookup uses the lower-cased stripped name, so membership in COMPlusList does
                // not depend on casing in the installed file name.
                if( COMPlusHelper.COMPlusList.Contains( fileName.ToLower()) )
                    _comPlusList.Add(dllFile);
            }

            // When the last file is reached, the label switches to a waiting message until
            // OnFileInstallComplete runs.
            if (e.InstallCount == e.TotalCount)
            {
                SetTextBoxValueCallback(_lbSetupInfo, "적용중입니다. 잠시만 기다려 주세요..");                
            }
        }

        /// <summary>
        /// Marks the application busy for the whole download and install, so the timer and the
        /// buttons skip new runs.
        /// </summary>
        private void OnFileDownLoadStart(object sender, EventArgs e)
        {
            lock (this)
            {
                _updateProgress = false;
            }
        }

        /// <summary>
        /// Shows and reports the install error. The finally block sets the application back to idle
        /// even if reporting throws.
        /// </summary>
        private void OnFileInstallError(object sender, FileInstallErrorEventArgs e)
        {
            try
            {
                SetTextBoxValueCallback(_lbSetupInfo, string.Format("설치 에러 : {0}", e.Exception.Message));
                SendUpdateError("파일 설치 에러 : " + e.Exception.Message, string.Empty, string.Empty, string.Empty);
            }
            finally
            {
                _updateProgress = true;
            }
        }

        /// <summary>
        /// Post-install pipeline in a fixed order: mark the upgrade log, run DB scripts, delete
        /// listed files, rebuild UI XML, send menu data, set up the Windows service, then report,
        /// register COM+ files and send the final state. Any exception outside the inner reporting
        /// try skips every later step and only logs. The finally block always resets the bars, the
        /// idle flag and _comPlusList.
        /// </summary>
        private void OnFileInstallComplete(object sender, EventArgs e)
        {
            try
            {  
                //필수
                try
                {
                    com_config.UpgradeLogUpdate("W", "Y");

                    //업그레이드 추가 기능 - 스크립트 사항 추가
                    if (SettingVariable.Instance.RunScript)
                        Fetch_SQL();
                    else
                        WriteLog("옵션설정에 의해 DB스크립트 실행하지 않음");

                    SetTextBoxValueCallback(_lbSetupInfo, "설치 완료");

                    #region[업데이트 강제 삭제 체크]
                    // An optional deletion list is dropped into the install folder by an update;
                    // each line names a file relative to shared\browser.
                    string deleteFile = SettingVariable.Instance.DownPath + "\\shared\\browser\\deleteFile.txt";
                    if (File.Exists(deleteFile))
                        DeleteFile(deleteFile);
                    #endregion

                    WriteLog("완료");

                    // UI Update
                    MakeXML();

                    // 메뉴 데이터 쌓기.
                    InsertMenuData();

                    SetupWindowService();

                    #region[업데이트 체크 함수 호출]
                    try
                    {
                        #region - 프록시
                        if (SettingVariable.Instance.UseProxy)
                        {
                            System.Net.NetworkCredential proxyCre = new System.Net.NetworkCredential(SettingVariable.Instance.ProxyID, SettingVariable.Instance.ProxyPassword);
                            System.Net.WebProxy proxy = new System.Net.WebProxy(SettingVariable.Instance.ProxyIP, int.Parse(SettingVariable.Instance.ProxyPort));

                            proxy.Credentials = proxyCre;
                            _updater.Proxy = proxy;
                        }
                        else
                        {
                            if (_updater.Proxy != null && _updater.Proxy.Credentials != null)
                                _updater.Proxy = new System.Net.WebProxy();
                        }
                        #endregion

                        //업그레이드 완료시 복사가 다 성공했는지 데이터베이스 화일 삭제 여부 판단할수있도록함
                        string cLientName = System.Net.Dns.GetHostName();
                        // Fire-and-forget call. !_userUpdate sends true for scheduled and
                        // emergency runs; OnSetUpdaterLogCompleted logs the result later.
                        _updater.SetUpdaterLogAsync(SettingVariable.Instance.CertificateCode, !_userUpdate, cLientName, _count, Common.Version, string.Empty, string.Empty, string.Empty);

                        bool bitOS = Is64BitOS();

                        // Each file collected during install is registered with the architecture
                        // flag from Is64BitOS.
                        foreach (string s in _comPlusList)
                        {
                            WriteLog("COM+ 관련파일 등록 : " + s);
                            COMPlusHelper.RunGactutil(s, bitOS);
                        }

                        // The COM+ application is shut down once after all registrations, and only
                        // when at least one file was registered.
                        if (_comPlusList.Count > 0)
                        {
                            COMPlusHelper.ShutdownApplication("ERP-U");
                            WriteLog("COM+ Shutdown");
                        }

                        // Plain == compares object references here, so it picks the channel the
                        // same way as OnFileInstallProgressChanged.
                        if (sender == _fo)
                        {
                            UpdateType type = _userUpdate ? UpdateType.USER : UpdateType.AUTO;
                            SendUpdaterStateNewVersion(type, _count, string.Empty, string.Empty, string.Empty);
                        }
                        else if (sender == _fo119)
                        {
                            SendUpdaterStateNewVersion(UpdateType.EMERGENCY, _count, string.Empty, string.Empty, string.Empty);
                        }
                        else if (sender == _foapply)
                        {
                            SendUpdaterStateNewVersion(UpdateType.FIRSTAPPLY, _count, string.Empty, string.Empty, string.Empty);
                        }
                    }
                    catch
                    {//Ignore
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    Common.Wirte_Log("FrmProgress - fo_foInstallComplete : [" + ex.Message + "] " + ex.ToString());
                }
            }
            finally
            {
                // Runs on success and failure alike, so the next run starts with empty bars and an
                // empty COM+ list and is not blocked by _updateProgress.
                SetPropertyValueCallback(_pgTotal, "Value", 0);
                SetPropertyValueCallback(_pgCurrent, "Value", 0);
                _updateProgress = true;

                _comPlusList.Clear();
            }
        }

        /// <summary>
        /// Reads one relative name per line, resolves it under shared\browser, and deletes it if it
        /// stays inside that folder. Each delete failure is logged and the loop goes on to the next
        /// line.
        /// </summary>
        private void DeleteFile(string file)
        {
            using (StreamReader reader = new StreamReader(file))
            {
                string baseFolder = SettingVariable.Instance.DownPath + "\\shared\\browser\\";
                // Peek returns -1 at end of stream, so the loop stops after the last line; blank
                // lines resolve to the folder itself, which fails File.Exists.
                while (reader.Peek() >= 0)
                {
                    string deleteFileName = baseFolder + reader.ReadLine();
                    if (!IsInsideFolder(baseFolder, deleteFileName))
                    {
                        Common.Wirte_Log(deleteFileName + " 삭제 대상 경로 오류");
                        continue;
                    }
                    if (File.Exists(deleteFileName))
                    {
                        try
                        {
                            Common.Wirte_Log(deleteFileName + " 삭제 시도");
                            File.Delete(deleteFileName);
                            Common.Wirte_Log(deleteFileName + " 삭제 성공");
                        }
                        catch (Exception ex)
                        {
                            Common.Wirte_Log(deleteFileName + " 삭제 실패 : " + ex.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether path, after full normalisation, lies under folder. Any exception from
        /// GetFullPath, for example invalid characters, gives false.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            try
            {
                string root = Path.GetFullPath(folder);
                // The trailing separator prevents a sibling with a longer name from matching;
                // "C:\x\browser" becomes "C:\x\browser\", so "C:\x\browserOld\f" is rejected.
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    root += Path.DirectorySeparatorChar;

                // GetFullPath resolves ".." segments first; "C:\x\browser\..\y.txt" becomes
                // "C:\x\y.txt" and fails the prefix test. The comparison ignores case, as Windows
                // paths do.
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// module 에 등록된 Module을 이용하여 파일목록을 GET하고 다운로드 한다.
        /// </summary>
        /// <param name="module"></param>
        private void DownLoadPrivateFile(string module)
        {
            #region 프록시

            // Configures the service proxy the same way GetModule does before the file list is
            // requested.
            if (SettingVariable.Instance.UseProxy)
            {
                System.Net.NetworkCredential proxyCre = new System.Net.NetworkCredential(SettingVariable.Instance.ProxyID, SettingVariable.Instance.ProxyPassword);
                System.Net.WebProxy proxy = new System.Net.WebProxy(SettingVariable.Instance.ProxyIP, int.Parse(SettingVariable.Instance.ProxyPort));

                proxy.Credentials = proxyCre;
                _updater.Proxy = proxy;
            }
            else
            {
                if (_updater.Proxy != null && _updater.Proxy.Credentials != null)
                    _updater.Proxy = new System.Net.WebProxy();
            }
            #endregion

            WriteLog("업체전용 파일 정보 요청");
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            string xml = null;
            try
            {
                // Any exception from the request is logged and ends the method; a null reply ends
                // it without a log entry.
                xml = _updater.GetFileList(module);
            }
            catch
            {
                WriteLog("업체전용 파일 정보 요청 실패");
                return;
            }

            if (null == xml)
                //업체전용 파일 요청 실패
                return;

            WriteLog("업체전용 파일 정보 요청성공");

            // LoadXml throws on malformed text, and nothing in this method catches it, so the
            // exception reaches the caller.
            doc.LoadXml(xml);

            // Each catalog/fileinfo element carries a name attribute plus date and size child
            // elements. The date holds tick counts, which are compared with the local file below.
            System.Xml.XmlNodeList nodes = doc.SelectNodes("catalog/fileinfo");
            System.Xml.XmlNode node;
            // The WebClient needs its own proxy settings; the service proxy set above does not
            // apply to it.
            System.Net.WebClient wc = new System.Net.WebClient();

            if (SettingVariable.Instance.UseProxy)
            {
                System.Net.NetworkCredential proxyCre = new System.Net.NetworkCredential(SettingVariable.Instance.ProxyID, SettingVariable.Instance.ProxyPassword);
                System.Net.WebProxy proxy = new System.Net.WebProxy(SettingVariable.Instance.ProxyIP, int.Parse(SettingVariable.Instance.ProxyPort));

                proxy.Credentials = proxyCre;
                wc.Proxy = proxy;
            }
            else
            {
                if (wc.Proxy != null && wc.Proxy.Credentials != null)
                    wc.Proxy = new System.Net.WebProxy();
            }

            string serverUrl = string.Format("http://updates.example/ERPUUpdate2/Giveout/{0}/", module);            
            // Two specific certificate codes switch downloads to a different host; every other
            // code uses the address above.
            if (SettingVariable.Instance.CertificateCode == "1234567890" || SettingVariable.Instance.CertificateCode == "NU2000-Z01-100000")
                serverUrl = string.Format("http://203.0.113.10/ERPUUpdate2/Giveout/{0}/", module);

            string targetPath = SettingVariable.Instance.DownPath + "\\shared\\browser\\";

            //request xml parse & downloads file.
            foreach (System.Xml.XmlNode n in nodes)
            {
                string fileName = n.Attributes["name"].InnerText;

                node = n.SelectSingleNode("date");
                string date = node.InnerText;

                node = n.SelectSingleNode("size");
                string size = node.InnerText;

                // Names from the server are checked with IsInsideFolder before use; a name that
                // resolves outside shared\browser is logged and skipped.
                if (!IsInsideFolder(targetPath, targetPath + fileName))
                {
                    WriteLog(fileName + " 파일 경로 오류");
                    continue;
                }

                FileInfo fi = new FileInfo(SettingVariable.Instance.DownPath + "\\shared\\browser\\" + fileName);

                long ticks = 0;

                // An existing file is downloaded again only when the server ticks are newer. An
                // unparseable date gives 0, which is never newer, so such a file is skipped. For
                // example, server 638000000000000000 against local 637999999999999999 downloads,
                // while equal values skip.
                if (fi.Exists)
                {
                    if (!long.TryParse(date, out ticks))
                    {
                        ticks = 0;
                    }

                    if (ticks <= fi.LastWriteTime.Ticks)
                    {
                        continue;
                    }
                }

                // The archive is saved next to the target as "<name>.zip" and deleted in the
                // finally block below, whatever the outcome.
                string filePath = targetPath + fileName + ".zip";

                WriteLog(filePath + " 다운로드 시작");

                try
                {
                    wc.DownloadFile(serverUrl + fileName + ".zip", filePath); 
                    
                }
                catch
                {
                    WriteLog(filePath + " 다운로드 에러");
                    continue;
                }

                WriteLog(filePath + " 다운로드 완료");
                WriteLog(filePath + " 다운로드 압축해제시작");

                try
                {
                    // A two-second pause comes between the download and the extraction.
                    System.Threading.Thread.Sleep(2000);
                    //압축해제
                    ZipCompressor.DeCompressFile2(filePath);
                    // Stamps the extracted file with the server ticks, so the next comparison with
                    // the same catalog entry skips it. Files that did not exist before keep ticks
                    // 0 and are not stamped.
                    if (ticks > 0)
                    {
                        fi.LastWriteTime = new DateTime(ticks);
                    }
                }
                catch
                {
                    WriteLog(filePath+" 다운로드 압축해제에러");
                }
                finally
                {
                    if (File.Exists(filePath))
                        File.Delete(filePath);
                }
                 // Reached after both a successful and a logged failed extraction, since the catch
                 // does not skip to the next file.
                 WriteLog(filePath + " 다운로드 압축해제완료");
            }
        }

        /// <summary>
        /// Current bar shows the percentage of the file being downloaded (0 to 100). Total bar
        /// shows files done out of all files. The title shows both counts, for example "(3/10) -
        /// (2048/4096)".
        /// </summary>
        private void OnFileDownloadProgressChanged(object sender, FileDownloadProgressChangedEventArgs e)
        {
            SetPropertyValueCallback(_pgCurrent, "Maximum", 100);
            SetPropertyValueCallback(_pgCurrent, "Value", e.Percent);
            SetPropertyValueCallback(_pgTotal, "Maximum", e.TotalFileCount);
            SetPropertyValueCallback(_pgTotal, "Value", e.DownloadedFileCount);
            SetFormValueCallback(this, string.Format("ERPiU Upgrade - ({0}/{1}) - ({2}/{3})", e.DownloadedFileCount, e.TotalFileCount, e.BytesReceived, e.TotalBytesToReceive));
            SetTextBoxValueCallback(_lbSetupInfo, e.FileName);
        }

        /// <summary>
        /// Ends a failed download: shows and reports the error, clears both bars and sets the
        /// application back to idle so a later run can start.
        /// </summary>
        void OnFileDownloadError(object sender, FileDownloadErrorEventArgs e)
        {
            SetTextBoxValueCallback(_lbSetupInfo, "에러 : " + e.Exception.Message);
            Common.Wirte_Log("ERPU_Upgrade - fo_foInstallError : [" + e.Exception.Message + "] ");
            SendUpdateError("파일다운로드 에러 : " + e.Exception.Message, string.Empty, string.Empty, string.Empty);
            SetPropertyValueCallback(_pgCurrent, "Value", 0);
            SetPropertyValueCallback(_pgTotal, "Value", 0);
            _updateProgress = true;
        }

        /// <summary>
        /// Hands over from download to install on the same manager; the install events then drive
        /// the handlers above.
        /// </summary>
        private void OnFileDownLoadComplete(object sender, EventArgs e)
        {
            SetTextBoxValueCallback(_lbSetupInfo, "설치중....");
            SetPropertyValueCallback(_pgCurrent, "Value", 0);
            SetPropertyValueCallback(_pgTotal, "Value", 0);
            UpdateManager um = sender as UpdateManager;
            um.Install();
        }

        /// <summary>
        /// Requires server, id and password; otherwise it opens the DB dialog. The update and patch
        /// buttons are enabled only when CM_SERVER_CONFIG has at least one row with YN_UPGRADE =
        /// 'Y', and the grid shows those rows.
        /// </summary>
        private void OnDBConTestClick(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(SettingVariable.Instance.DBSERVER) || String.IsNullOrEmpty(SettingVariable.Instance.DBID) || String.IsNullOrEmpty(SettingVariable.Instance.DBPWD))
            {
                MessageBox.Show("DB설정이 잘 못되었습니다.");
                _bnDBSet.PerformClick();
            }
            else
            {
                try
                {
                    string sql = "SELECT SERVER_KEY, APP_PATH, ASSEMBLY_HOST_SERVER, BUSINESS_HOST_SERVER " +
                                 "FROM CM_SERVER_CONFIG " +
                                 "WHERE YN_UPGRADE = 'Y' ";
                    DataTable dt = DACHelper.ExecuteTable(sql);
                    if (null != dt && dt.Rows.Count > 0)
                    {
                        _grid.DataSource = dt;
                        _bnStartUpdate.Enabled = true;
                        _bnUpdateFetch.Enabled = true;
                    }
                    else
                    {
                        Common.Wirte_Log("DB테스트", "데이터베이스 정보가 불분명하거나 데이터베이스가 설치되어있지 않으므로 이 서버는 파일을 업그레이드 받으실수 없습니다.", Color.Red);
                        _bnStartUpdate.Enabled = false;
                        _bnUpdateFetch.Enabled = false;
                    }
                }
                catch (Exception ex)
                {
                    Common.Wirte_Log("ERPiU - btn_ConTest_Click : [" + ex.Message + "] " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Same settings check as the DB test, but it also switches to the second tab before
        /// opening the DB dialog, and it only reports success or failure of
        /// DACHelper.ConnectionTest.
        /// </summary>
        private void OnConnectTestClick(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(SettingVariable.Instance.DBSERVER) || String.IsNullOrEmpty(SettingVariable.Instance.DBID) || String.IsNullOrEmpty(SettingVariable.Instance.DBPWD))
            {
                MessageBox.Show("DB 설정이 잘못 되었습니다.");
                _tabControl.SelectedIndex = 1;
                _bnDBSet.PerformClick();
            }
            else
            {
                try
                {
                    if (!DACHelper.ConnectionTest())
                    {
                        WriteLog("접속에 실패 했습니다.", Color.Red);
                        _tsMessage.Text = "접속에 실패 했습니다";
                    }
                    else
                    {
                        WriteLog("접속에 성공 했습니다.", Color.Red);
                        _tsMessage.Text = "접속에 성공 했습니다.";
                    }
                }
                catch (Exception ex)
                {
                    Common.Wirte_Log("ERPiU - btn_ConTest_Click : [" + ex.Message + "] " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Only logs a prompt when the patch path box is empty; otherwise it does nothing.
        /// </summary>
        private void SynchronizationDB()
        {
            if (string.IsNullOrEmpty(_txtPatchPath.Text))
            {
                Common.Wirte_Log("데이터베이스 패치경로를 지정하시기 바랍니다.");
            }
        }
        /// <summary>
        /// Shows and activates a hidden window, and restores a minimised one.
        /// </summary>
        private void OnNotifyIconDoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (!this.Visible)
                {
                    this.Activate();
                    this.Show();
                }

                if( WindowState == FormWindowState.Minimized )
                    WindowState = FormWindowState.Normal;    
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("오류 - notifyIcon_DoubleClick : [" + ex.Message + "] " + ex.ToString());
            }
        }

        /// <summary>
        /// Runs every second. Outside a two-hour window centred on TIME, it starts first-apply
        /// checks at minutes 10, 30 and 50 and emergency checks at minute 00 of each hour. Inside
        /// the window, it runs the patcher five minutes before TIME and the regular update exactly
        /// at TIME. Each match needs the tick to land in that exact second.
        /// </summary>
        private void OnMainTimerTick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            _lbNow.Text = now.ToString("yyyy-MM-dd HH:mm:ss");

            // The clock label keeps updating even while a run is in progress; only the scheduling
            // below is skipped.
            if (!_updateProgress) return;
            TimeSpan now2 = new TimeSpan(now.Hour, now.Minute, now.Second);
            TimeSpan ts = TimeSpan.MinValue;
            // TIME is a "HH:mm" string; "02:00" parses to a TimeSpan of two hours.
            if (!TimeSpan.TryParse(SettingVariable.Instance.TIME, out ts))
            {
                Common.Wirte_Log("시간설정에 오류가 있어 업데이트 취소");
                return;
            }

              
            // With TIME 02:00 the window is 01:00:00 to 03:00:00 inclusive; any time outside it
            // takes this branch.
            if (now2 < ts.Subtract(new TimeSpan(1, 0, 0)) || now2 > ts.Add(new TimeSpan(1, 0, 0)))
            {
                // "mmss" of the current time; 14:30:00 gives "3000", which selects the first-apply
                // check.
                string minsec = now.ToString("mmss");
                if (minsec == "1000" || minsec == "3000" || minsec == "5000")
                {
                    // 선반영 업데이트 체크
                    Common.Wirte_Log("선반영 틱");
                    // With the schedule turned off, these ticks only refresh the module list and
                    // the keylock data.
                    if (SettingVariable.Instance.NotUseSchedule)
                    {
                        GetModule();
                        Common.Wirte_Log("선반영 : 업데이트 스케줄 사용하지 않음.");
                        return;
                    }

                    UpdateApply();
                }
                else if (minsec == "0000")
                {
                    // 긴급 업데이트 체크
                    Common.Wirte_Log("긴급 틱");
                    if (SettingVariable.Instance.NotUseSchedule)
                    {
                        GetModule();
                        Common.Wirte_Log("긴급 : 업데이트 스케줄 사용하지 않음.");
                        return;
                    }

                    UpdateEmergency();
                }

                return;
            }
            
            try
            {
                // Patch check time: with TIME 02:00 it fires at 01:55:00.
                TimeSpan ts1 = ts.Subtract(new TimeSpan(0, 5, 0));

                if (now2 == ts1)     //매일 5분전에 한번 체크하여 해당화일을 업데이트 받는다.
                {
                    WriteLog("업데이트패치 시작");
                    try
                    {
                        // DB내용도 Patch적용.
                        if (PatcherSetInfo())
                            com_config.UpgraderFetch();

                        return;
                    }
                    catch (Exception ex)
                    {
                        WriteLog("업데이치 패치 에러 : " + ex.Message);
                    }
                }
                // Regular update at exactly TIME. The order of checks matches
                // OnStartUpdateBtnClick, except that modules are fetched before the schedule flag
                // is checked, and no prompt is shown.
                if (ts == now2)
                {
                    SaveERPUServiceInfo();                   
                    #region 프록시 테스트
                    if (!SettingVariable.Instance.UseProxy)
                    {
                        if (!ServerConnectionTester.ConnectionTest(SettingVariable.Instance.UpdateServer))
                        {
                            WriteLog(string.Format("다운로드 서버 {0} 접속에 실패 했습니다.", SettingVariable.Instance.UpdateServer));
                            return;
                        }
                    }
                    #endregion

                    if (!GetModule())
                    {
                        return;
                    }


                    // 일반 업데이트 체크
                    if (SettingVariable.Instance.NotUseSchedule)
                    {
                        Common.Wirte_Log("정규 : 업데이트 스케줄 사용하지 않음.");
                        return;
                    }
                    // Runs before the DB check, so the image report goes out even when the
                    // database is unreachable.
                    ReportCustomerImage();

                    // Marks the run as automatic, so the install handlers record UpdateType.AUTO.
                    _userUpdate = false;

                    string dbServer = SettingVariable.Instance.DBSERVER;
                    try
                    {
                        if (!DACHelper.ConnectionTest())
                        {
                            WriteLog(string.Format("{0} DB 접속에 실패 했습니다.", dbServer));
                            return;
                        }
                    }
                    catch
                    {
                        WriteLog(string.Format("{0} DB 접속에 실패 했습니다.", dbServer));
                        return;
                    }

                    if (SetInfo())
                    {
                        _count = 0;
                        WriteLog("파일 업데이트 시작");

                        try
                        {
                            // Weekly reports by weekday: client statistics on Sunday, server keys
                            // on Saturday, DB information on Monday. Their failures never stop the
                            // update.
                            if (now.DayOfWeek == DayOfWeek.Sunday)        // 매주 일요일에 정보전송
                                SendClientInfomation();
                            else if (now.DayOfWeek == DayOfWeek.Saturday)
                                SendServerKey(string.Empty, string.Empty, string.Empty);
                            else if (now.DayOfWeek == DayOfWeek.Monday)
                                SendDBInfo();
                        }
                        catch
                        { //Ignore
                        }

                        List<string> filelist = GetOtherCustomerFile();
                        int countTmp = _fo.CheckUpdate(filelist, true);
                        
                        if (countTmp > 0)
                        {
                            SettingVariable.Instance.WriteXml();
                            Upgrade(_fo, countTmp, filelist, true);
                        }
                        else
                        {
                            // A run that finds no update is still reported as AUTO with count 0.
                            SendUpdaterStateNewVersion(UpdateType.AUTO, 0, string.Empty, string.Empty, string.Empty);
                            _tsMessage.Text = "업그레이드 사항이 없습니다.";
                            return;
                        }
                    }
                 }
            }
            catch (Exception ex)
            {
                WriteLog("오류", "OnMainTimerTick : " + ex.ToString(), Color.Red);
            }
        }

        /// <summary>
        /// Runs com_config.UpgraderFetch directly when idle. Unlike the scheduled path, it does not
        /// consult the patcher channel first.
        /// </summary>
        private void OnUpdateFetchClick(object sender, EventArgs e)
        {
            if (!_updateProgress) return;
            try
            {
                com_config.UpgraderFetch();
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("오류 - btn_Update_Fetch_Click : [" + ex.Message + "] " + ex.ToString());
            }
        }

        /// <summary>
        /// Records the expected file count for later logging and starts the download on the given
        /// manager. Exceptions are logged and rethrown to the caller.
        /// </summary>
        private void Upgrade(UpdateManager fo, int count, List<string> filelist, bool except)
        {
            try
            {
                _count = count;
                fo.StartDownLoad(filelist, except);
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("ERPU_Upgrade - UpdateReal : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Single-instance check. The mutex and the registered message share a name derived from
        /// the executable path, so every copy of the same executable uses the same pair.
        /// </summary>
        private void CheckPrevious()
        {
            // Backslashes are not allowed in mutex names except for a namespace prefix;
            // "C:\App\Up.exe" becomes "C:_App_Up.exe".
            string mutexName = Application.ExecutablePath.Replace("\\", "_");

            _mutex = new Mutex(false, mutexName);

            MessageId = User32.RegisterWindowMessage(mutexName);

            // Waits at most one millisecond. Success means this is the first instance; exitContext
            // true leaves the synchronisation context before waiting.
            if (_mutex.WaitOne(1, true))
            {
            }
            else
            {
                // BroadcastSystemMessage takes the recipient flags by reference and may rewrite
                // them, so a local copy is passed.
                int BSM_RECIPIENTS = BSM_APPLICATIONS;

                int res = BSF_IGNORECURRENTTASK | BSF_POSTMESSAGE;

                // The running instance receives MessageId in its WndProc and comes to the front.
                int iRet = User32.BroadcastSystemMessage(res, ref BSM_RECIPIENTS, MessageId, 0, 0);
                
                // Set so OnClosing does not cancel, letting Application.Exit close this second
                // instance.
                _systemShutdown = true;
                Application.Exit();
            }
        }

        /// <summary>
        /// Points _fo at UpdateServer, installing into DownPath when that is set, and adds every
        /// module key from the list box. It returns false only when UpdateServer is empty. It needs
        /// GetModule to have bound _lstmodule, since src is dereferenced without a null check.
        /// </summary>
        private bool SetInfo()
        {
            if (string.IsNullOrEmpty(SettingVariable.Instance.UpdateServer))
            {
                _tsMessage.Text = "주소를 입력하여 주시기 바랍니다.";
                return false;
            }
            else
            {
                string server = SettingVariable.Instance.UpdateServer;

                // Without DownPath, Create is called without a target, leaving the manager's own
                // default.
                if (string.IsNullOrEmpty(SettingVariable.Instance.DownPath))
                    _fo.Create(server);
                else
                    _fo.Create(server, SettingVariable.Instance.DownPath);

                BindingSource src = _lstmodule.DataSource as BindingSource;
                Dictionary<string, string> dic = src.DataSource as Dictionary<string, string>;

                if (null != dic)
                {
                    foreach (string key in dic.Keys)
                        _fo.AddModule(key);
                }

                return true;
            }
        }

        /// <summary>
        /// Prepares the patcher channel at "&lt;UpdateServer&gt;/UpdatePatcher" with one module
        /// named UpdatePatcher. It returns true only when CheckUpdate reports exactly one pending
        /// file; zero or more than one gives false.
        /// </summary>
        private bool PatcherSetInfo()
        {
            if (string.IsNullOrEmpty(SettingVariable.Instance.UpdateServer)) return false;

            {
                string server = string.Format("{0}/UpdatePatcher", SettingVariable.Instance.UpdateServer);

                // When DownPath is set, the patcher installs into the application's startup
                // folder, not into DownPath.
                if (string.IsNullOrEmpty(SettingVariable.Instance.DownPath))
                    _patcher.Create(server);
                else
                    _patcher.Create(server, Application.StartupPath);

                if (SettingVariable.Instance.UseProxy)
                {
                    _patcher.SetProxy(SettingVariable.Instance.ProxyIP,
                                      SettingVariable.Instance.ProxyPort,
                                      SettingVariable.Instance.ProxyID,
                                      SettingVariable.Instance.ProxyPassword);
                    _patcher.UseProxy = true;
                }
                else
                {
                    // Proxy use is set explicitly in both directions here, while the other
                    // channels only ever turn it on.
                    _patcher.UseProxy = false;
                }

                _patcher.AddModule("UpdatePatcher");

                int count = _patcher.CheckUpdate(new List<string>(), true);

                if (1 == count)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Like SetInfo but for _fo119 at "&lt;UpdateServer&gt;_119"; for example "srv" becomes
        /// "srv_119".
        /// </summary>
        private bool EmergencySetInfo()
        {
            if (String.IsNullOrEmpty(SettingVariable.Instance.UpdateServer))
            {
                _tsMessage.Text = "주소를 입력하여 주시기 바랍니다.";
                return false;
            }
            else
            {
                string server = string.Format("{0}_119", SettingVariable.Instance.UpdateServer);

                if (string.IsNullOrEmpty(SettingVariable.Instance.DownPath))
                    _fo119.Create(server);
                else
                    _fo119.Create(server, SettingVariable.Instance.DownPath);

                BindingSource src = _lstmodule.DataSource as BindingSource;
                Dictionary<string, string> dic = src.DataSource as Dictionary<string, string>;

                if (null != dic)
                {
                    foreach (string key in dic.Keys)
                        _fo119.AddModule(key);
                }

                return true;
            }
        }

        /// <summary>
        /// Like SetInfo but for _foapply at "&lt;UpdateServer&gt;_APPLY"; for example "srv" becomes
        /// "srv_APPLY".
        /// </summary>
        private bool ApplySetInfo()
        {
            if (String.IsNullOrEmpty(SettingVariable.Instance.UpdateServer))
            {
                _tsMessage.Text = "주소를 입력하여 주시기 바랍니다.";
                return false;
            }
            else
            {
                string server = string.Format("{0}_APPLY", SettingVariable.Instance.UpdateServer);

                if (string.IsNullOrEmpty(SettingVariable.Instance.DownPath))
                    _foapply.Create(server);
                else
                    _foapply.Create(server, SettingVariable.Instance.DownPath);

                BindingSource src = _lstmodule.DataSource as BindingSource;
                Dictionary<string, string> dic = src.DataSource as Dictionary<string, string>;

                if (null != dic)
                {
                    foreach (string key in dic.Keys)
                        _foapply.AddModule(key);
                }

                return true;
            }
        }

        /// <summary>
        /// Copies saved settings into the labels. An empty TIME is replaced with "02:00" in the
        /// settings object itself, so the scheduler always has a value to parse.
        /// </summary>
        private void LoadConfig()
        {
            if (!string.IsNullOrEmpty(SettingVariable.Instance.DownPath))
                _txtSetupPath.Text = SettingVariable.Instance.DownPath;
            _lbPrivateMoude.Text = SettingVariable.Instance.PrivateModule;

            if (string.IsNullOrEmpty(SettingVariable.Instance.TIME))
                SettingVariable.Instance.TIME = "02:00";

            _lbUpdateTime.Text = SettingVariable.Instance.TIME;

            //DB접속정보
            _lbDB.Text = ((ERPUDBType)SettingVariable.Instance.DBTYPE).ToString();
            _lbDBServer.Text = SettingVariable.Instance.DBSERVER;
            _lbDBID.Text = SettingVariable.Instance.DBID;
            _txtDBPWD.Text = SettingVariable.Instance.DBPWD;
            _lbDBPort.Text = SettingVariable.Instance.DBPort;

            // AUTOPATCHDB is stored as "1" (run) or "2" (do not run) by OnDBSetClick; an empty
            // value also reads as do not run.
            if (String.IsNullOrEmpty(SettingVariable.Instance.AUTOPATCHDB)||SettingVariable.Instance.AUTOPATCHDB == "2")
                _lbAutoPatch.Text = "실행하지 않음";
            else
                _lbAutoPatch.Text = "실행";

            _txtPatchPath.Text = SettingVariable.Instance.PATCHPATH;

            if (String.IsNullOrEmpty(SettingVariable.Instance.DBSERVER))
                Common.Wirte_Log("데이터베이스 설정 하세요.");

            _lbCertificate.Text = SettingVariable.Instance.CertificateCode;
            _lbRunScript.Text = SettingVariable.Instance.RunScript ? "실행" : "실행하지 않음";
            _lbSchedule.Text = SettingVariable.Instance.NotUseSchedule ? "사용하지 않음" : "사용함";
            
            _txtServerURL.Text = SettingVariable.Instance.UpdateServer;
        }

        /// <summary>
        /// Walks the taskbar window tree by class name: Shell_TrayWnd, then TrayNotifyWnd, then
        /// SysPager, then ToolbarWindow32. If SysPager is not found, it returns IntPtr.Zero.
        /// </summary>
        private IntPtr GetNotificationAreaHandle()
        {
            IntPtr HoomWnd = User32.FindWindowEx(IntPtr.Zero, IntPtr.Zero, "Shell_TrayWnd", null);
            HoomWnd = User32.FindWindowEx(HoomWnd, IntPtr.Zero, "TrayNotifyWnd", null);
            HoomWnd = User32.FindWindowEx(HoomWnd, IntPtr.Zero, "SysPager", null);

            if (HoomWnd != IntPtr.Zero)
                HoomWnd = User32.FindWindowEx(HoomWnd, IntPtr.Zero, "ToolbarWindow32", null);

            return HoomWnd;
        }

        /// <summary>
        /// 받은 스크립트 파일로 DB Patch 하기.
        /// </summary>
        public void Fetch_SQL()
        {
            // Runs downloaded DB scripts with an executor chosen by DBTYPE and logs progress
            // through the four events. An empty connection string only logs and returns; any
            // exception is logged and rethrown to OnFileInstallComplete.
            try
            {
                Common.Wirte_Log("Fetch_SQL 함수 호출");
                
                DBScriptExecuter sqlExecuter = null;                
                string connStr = Common.GetConnectionInfo();

                if (String.IsNullOrEmpty(connStr))
                {
                    Common.Wirte_Log("DataBase 설정이 안되어 있습니다.");
                    return;
                }

                // Every DBTYPE other than MSSQL gets the Oracle executor.
                if (SettingVariable.Instance.DBTYPE == ERPUDBType.MSSQL)
                    sqlExecuter = new SQLScriptExecuter(connStr);
                else
                    sqlExecuter = new OracleScriptExecuter(connStr);

                // Handlers are attached before Run, so events raised during the run reach them.
                sqlExecuter.ScriptRunProgressChanged += new ScriptRunProgressChangedEventHandler(OnScriptRunProgressChanged);
                sqlExecuter.ScriptRunError += new ScriptRunErrorEventHandler(OnScriptRunError);
                sqlExecuter.ScriptRunComplete += new ScriptRunCompleteEventHandler(OnScriptRunComplete);
                sqlExecuter.ScriptRunProgressChanging += new ScriptRunProgressChangingEventHandler(OnScriptRunProgressChanging);
                    sqlExecuter.Run();

                Common.Wirte_Log("Fetch_SQL 함수 완료");
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("Fetch_SQL : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        private void OnScriptRunProgressChanging(object sender, ScriptRunProgressChangingEventArgs e)
        {
            Common.Wirte_Log(e.ScriptName + " 실행 준비");
        }

        private void OnScriptRunComplete(object sender, ScriptRunCompleteArgs e)
        {
            if (e.UpdateCount == 0)
            {
                Common.Wirte_Log("스크립트 업데이트가 없습니다.");
            }
        }

        /// <summary>
        /// Logs a failed script in red and reports its message with the script file name as the
        /// third field.
        /// </summary>
        void OnScriptRunError(object sender, ScriptRunErrorEventArgs e)
        {
            if (e.Error != null)
            {
                WriteLog(e.FileName + " 에러", Color.Red, true);
                WriteLog(e.Error.Message);
                SendUpdateError(e.Error.Message, string.Empty, e.FileName, string.Empty);
            }
        }

        private void OnScriptRunProgressChanged(object sender, ScriptRunProgressChangedEventArgs e)
        {
            Common.Wirte_Log(e.ScriptName + " 실행 완료");
        }

        /// <summary>
        /// Closing normally only hides the window and the trace window, so the app keeps running in
        /// the tray. It really closes only after _systemShutdown is set.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            try
            {
                if( this._systemShutdown )
                    e.Cancel = false;
                else
                {
                    e.Cancel = true;
                    this.Hide();
                    this._traceWindow.Hide();
                }
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("OnClosing : [" + ex.Message + "] " + ex.ToString());
            }
            // Called after e.Cancel is set, so Closing subscribers see the final decision.
            base.OnClosing(e);
        }

        /// <summary>
        /// Sends the EXIT event and removes the tray icon, so no stale icon stays in the
        /// notification area after the process ends.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try {
                //업데이트 종료가 되었다면 이벤트를 보낸다.
                SendUpdaterChecker(LogEventType.EXIT, string.Empty, string.Empty, string.Empty);
                LogWriter.Writer("사용자에 의해 종료됨");
                _notifyIcon.Visible = false;
                _notifyIcon.Icon.Dispose();
                _notifyIcon.Dispose();
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("OnFormClosed : [" + ex.Message + "] " + ex.ToString());
            }

            base.OnFormClosed(e);
        }

        protected override void WndProc(ref Message m)
        {
            // Sent by Windows when the session is ending; marking the shutdown lets OnClosing
            // allow the close that follows.
            const int WM_QUERYENDSESSION = 0x0011;

            try {
                if (WM_QUERYENDSESSION == m.Msg)
                    this._systemShutdown = true;

                // A broadcast from a second instance; see CheckPrevious. A minimised window is
                // restored before activation.
                if (m.Msg == MessageId)
                {
                    if (this.WindowState == FormWindowState.Minimized)
                    {
                        this.Show();
                        this.WindowState = FormWindowState.Normal;
                    }

                    this.Activate();
                    this.Focus();
                }

                // The base call comes after the flags are set, so default processing of the same
                // message sees the updated state.
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("WndProc : [" + ex.Message + "] " + ex.ToString());
            }
        }

        private void OnReceiveClick(object sender, EventArgs e)
        {
            GetModule();
        }

        /// <summary>
        /// One handler for both tray menu items, told apart by reference. Exit asks first and sets
        /// _systemShutdown so Close is not turned into a hide.
        /// </summary>
        private void OnContextMenuClick(object sender, EventArgs e)
        {
            if (object.ReferenceEquals(_tsExit, sender))
            {
                if (MessageBox.Show("정말로 종료하시겠습니까?", "ERPiU Upgrade", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    LogWriter.Writer("사용자에 의해 종료됨");
                    _systemShutdown = true;
                    Close();
                }
            }
            else if (object.ReferenceEquals(_tsActivate, sender))
            {
                this.Show();
                this.Activate();
            }
        }

        /// <summary>
        /// The new code only updates the settings object and the label; it is persisted when Save
        /// runs, for example from OnSaveClick.
        /// </summary>
        private void OnCertificateClick(object sender, EventArgs e)
        {
            CertificateConfigDialog dlg = new CertificateConfigDialog();

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                SettingVariable.Instance.CertificateCode = dlg.CertificateKey;
                _lbCertificate.Text = SettingVariable.Instance.CertificateCode;
            }
        }

        /// <summary>
        /// The WriteLog overloads run on any thread: off the UI thread they call Invoke
        /// synchronously on the trace window. They all need _traceWindow, which exists only from
        /// OnLoad onward.
        /// </summary>
        public void WriteLog(string log)
        {
            if (_traceWindow.InvokeRequired)
            {
                LogWrite1 lw = new LogWrite1(_traceWindow.Writer.Write);
                _traceWindow.Invoke(lw, new object[] { log });
            }

            else
            {
                _traceWindow.Writer.Write(log);
            }
        }

        public void WriteLog(string log, Color color)
        {
            if (_traceWindow.InvokeRequired)
            {
                LogWrite2 lw = new LogWrite2(_traceWindow.Writer.Write);
                _traceWindow.Invoke(lw, new object[] { log, color });
            }

            else
            {
                _traceWindow.Writer.Write(log, color);
            }
        }

        public void WriteLog(string title, string value, Color textColor)
        {
            if (_traceWindow.InvokeRequired)
            {
                LogWrite3 lw = new LogWrite3(_traceWindow.Writer.Write);
                _traceWindow.Invoke(lw, new object[] { title, value, textColor });
            }

            else
            {
                _traceWindow.Writer.Write(title, value, textColor);
            }
        }

        public void WriteLog(string value, Color textColor, bool wrtieTime)
        {
            if (_traceWindow.InvokeRequired)
            {
                LogWrite4 lw = new LogWrite4(_traceWindow.Writer.Write);
                _traceWindow.Invoke(lw, new object[] { value, textColor, wrtieTime });
            }

            else
            {
                _traceWindow.Writer.Write(value, textColor, wrtieTime);
            }
        }

        /// <summary>
        /// Sends memory size, OS language, version, service pack and caption. The certificate code
        /// is encrypted with a fixed key, and every other field is encrypted using the certificate
        /// code as the key. It needs both a certificate and OSInfomation to be initialised, and it
        /// ignores service failures.
        /// </summary>
        public void SendServerInfo()
        {
            if (string.IsNullOrEmpty(SettingVariable.Instance.CertificateCode)) return;
            if (!OSInfomation.IsInit) return;

            string source = SettingVariable.Instance.CertificateCode;
            string certificateEnc = SecurityFactory.EncryptString(source, "<encryption-key>");
            string msizeEnc = SecurityFactory.EncryptString(OSInfomation.MemorySize.ToString(), source);
            string oslangEnc = SecurityFactory.EncryptString(OSInfomation.OSLang.ToString(), source);
            string versionEnc = SecurityFactory.EncryptString(OSInfomation.Version, source);            
            string csdverEnc = SecurityFactory.EncryptString(OSInfomation.CSD_VERSION, source);
            string captionEnc = SecurityFactory.EncryptString(OSInfomation.Caption, source);            

            try
            {
                _updater.UpdateServerInfo(certificateEnc, msizeEnc, oslangEnc, OSInfomation.Is64Bit,
                                          versionEnc, csdverEnc, captionEnc);
            }
            catch
            {
                //IGNORE
            }
        }

        /// <summary>
        /// Adds a server-side update log entry with type, count, version and scheduled TIME. Unlike
        /// the other Send* methods, the host name is passed unencrypted.
        /// </summary>
        public void SendUpdaterStateNewVersion(UpdateType updatetype, int updateCount,
                                               string temp1, string temp2, string temp3)
        {
            if (string.IsNullOrEmpty(SettingVariable.Instance.CertificateCode))
            {
                return;
            }

            string source = SettingVariable.Instance.CertificateCode;
            string clientName = System.Net.Dns.GetHostName();

            string certificateEnc = SecurityFactory.EncryptString(source, "<encryption-key>");
            string cLientNameEnc = clientName;

            try
            {
                #region 업데이트 로그 쌓기
                _updater.InsertNewUpdateLog(certificateEnc, (int)updatetype, cLientNameEnc,
                                            updateCount, Common.Version, SettingVariable.Instance.TIME, temp1, temp2, temp3);
                #endregion
            }
            catch
            { //Ignore
            }
        }

        /// <summary>
        /// Sends a START or EXIT event with the encrypted host name. Skipped when no certificate is
        /// set.
        /// </summary>
        public void SendUpdaterChecker(LogEventType eventType, string temp1, string temp2, string temp3)
        {
            if (string.IsNullOrEmpty(SettingVariable.Instance.CertificateCode))
            {
                return;
            }

            string source = SettingVariable.Instance.CertificateCode;
            string clientName = System.Net.Dns.GetHostName();

            string clientNameEnc = SecurityFactory.EncryptString(clientName, source);
            string certificateEnc = SecurityFactory.EncryptString(source, "<encryption-key>");

            try
            {
                _updater.InsertReadyLog(certificateEnc, (int)eventType, clientNameEnc, temp1, temp2, temp3);
            }
            catch
            {
                //Ignore
            }
        }

        /// <summary>
        /// Reports an error with its text and host name encrypted under the certificate code.
        /// Skipped without a certificate; service failures are ignored, so error reporting itself
        /// never throws from the web call.
        /// </summary>
        public void SendUpdateError(string errorContent, string temp1, string temp2, string temp3)
        {
            if (string.IsNullOrEmpty(SettingVariable.Instance.CertificateCode))
            {
                return;
            }

            string source = SettingVariable.Instance.CertificateCode;
            string clientName = System.Net.Dns.GetHostName();

            string errorEnc = SecurityFactory.EncryptString(errorContent, source);
            string clientNameEnc = SecurityFactory.EncryptString(clientName, source);
            string certificateEnc = SecurityFactory.EncryptString(source, "<encryption-key>");

            try
            {
                _updater.InsertUpdateError(certificateEnc, errorEnc, clientNameEnc, temp1, temp2, temp3);
            }
            catch
            {
                //IGNORE
            }
        }

        /// <summary>
        /// Sends each non-blank SERVER_KEY from upgrade-enabled rows as its own call. Any failure,
        /// including one part way through the loop, stops silently.
        /// </summary>
        public void SendServerKey(string temp1, string temp2, string temp3)
        {
            if (string.IsNullOrEmpty(SettingVariable.Instance.CertificateCode))
            {
                //IGNORE
                return;
            }

            try
            {
                string sql = "SELECT SERVER_KEY FROM CM_SERVER_CONFIG WHERE YN_UPGRADE = 'Y'";
                DataTable dt = DACHelper.ExecuteTable(sql);

                if (dt.Rows.Count == 0)
                    return;

                string source = SettingVariable.Instance.CertificateCode;
                string clientName = System.Net.Dns.GetHostName();

                string clientNameEnc = SecurityFactory.EncryptString(clientName, source);
                string certificateEnc = SecurityFactory.EncryptString(source, "<encryption-key>");

                foreach (DataRow row in dt.Rows)
                {
                    string serverKey = row["SERVER_KEY"].ToString();

                    if (serverKey.Trim() == string.Empty)
                        continue;

                    string serverKeyEnc = SecurityFactory.EncryptString(serverKey, source);

                    _updater.InsertServerKey(certificateEnc, serverKeyEnc, clientNameEnc, temp1, temp2,
                                             temp3);
                }
            }
            catch
            { //Ignore
            }
        }

        /// <summary>
        /// Sends the DB description with the numeric DBTYPE. Any failure is ignored.
        /// </summary>
        public void SendDBInfo()
        {
            if (string.IsNullOrEmpty(SettingVariable.Instance.CertificateCode))
            {
                //IGNORE
                return;
            }

            try
            {
                string dbInfo = DACHelper.GetDBInfo();

                string source = SettingVariable.Instance.CertificateCode;
                string clientName = System.Net.Dns.GetHostName();
                string clientNameEnc = SecurityFactory.EncryptString(clientName, source);
                string certificateEnc = SecurityFactory.EncryptString(source, "<encryption-key>");
                string dbInfoEnc = SecurityFactory.EncryptString(dbInfo, source);

                _updater.InsertDBInfo(certificateEnc, clientNameEnc, dbInfoEnc, (int)SettingVariable.Instance.DBTYPE);
            }
            catch
            { //Ignore
            }
        }

        /// <summary>
        /// Returns the server's list of files belonging to other customers, or null when there is
        /// no certificate or no reply. Service exceptions are not caught here and propagate to the
        /// caller.
        /// </summary>
        public List<string> GetOtherCustomerFile()
        {
            if (string.IsNullOrEmpty(SettingVariable.Instance.CertificateCode))
                return null;

            string source = SettingVariable.Instance.CertificateCode;
            string certificateEnc = SecurityFactory.EncryptString(source, "<encryption-key>");

            string[] filelist = _updater.GetCustomFileExceptMyCompany(certificateEnc);

            if (filelist == null)
                return null;

            return new List<string>(filelist);
        }

        /// <summary>
        /// Returns this customer's first-apply file list. A service failure gives an empty list
        /// instead of null, while a missing certificate or a null reply still gives null.
        /// </summary>
        public List<string> GetMyFirstApplyFile()
        {
            try
            {
                if (string.IsNullOrEmpty(SettingVariable.Instance.CertificateCode))
                    return null;

                string source = SettingVariable.Instance.CertificateCode;
                string certificateEnc = SecurityFactory.EncryptString(source, "<encryption-key>");

                string[] filelist = _updater.GetMyFirstApply(certificateEnc);

                if (filelist == null)
                    return null;

                return new List<string>(filelist);
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Sends counts of client OS, CPU, RAM and resolution values from MA_CLIENT_OSINFO as one
        /// encrypted DataSet XML. Any failure at any step logs the same missing-table message.
        /// </summary>
        public void SendClientInfomation()
        {
            try
            {
                string source = SettingVariable.Instance.CertificateCode;
                string certificateEnc = SecurityFactory.EncryptString(source, "<encryption-key>");

                DataTable dt1 = DACHelper.ExecuteTable("SELECT OSVER, COUNT(OSVER)AS COUNT FROM MA_CLIENT_OSINFO GROUP BY OSVER");
                DataTable dt2 = DACHelper.ExecuteTable("SELECT CPU, COUNT(CPU)AS COUNT FROM MA_CLIENT_OSINFO GROUP BY CPU");
                DataTable dt3 = DACHelper.ExecuteTable("SELECT RAM, COUNT(RAM)AS COUNT FROM MA_CLIENT_OSINFO GROUP BY RAM");
                DataTable dt4 = DACHelper.ExecuteTable("SELECT RESOLUTION, COUNT(RESOLUTION)AS COUNT FROM MA_CLIENT_OSINFO GROUP BY RESOLUTION");

                // Each table gets a distinct name before being added, because a DataSet rejects
                // two tables with the same name.
                dt1.TableName = "OSVER_";
                dt2.TableName = "CPU_";
                dt3.TableName = "RAM_";
                dt4.TableName = "RESOLUTION_";

                DataSet ds = new DataSet("INFO");
                ds.Tables.Add(dt1);
                ds.Tables.Add(dt2);
                ds.Tables.Add(dt3);
                ds.Tables.Add(dt4);
                ds.RemotingFormat = SerializationFormat.Xml;

                using (StringWriter sw = new StringWriter())
                {
                    ds.WriteXml(sw);
                    string impormation = sw.ToString();

                    string impormationEnc = SecurityFactory.EncryptString(impormation, source);

                    _updater.BringClientInfomation(certificateEnc, impormationEnc);
                }
            }
            catch
            {
                WriteLog("정보 테이블 없음");
            }
        }

        /// <summary>
        /// Tells the server that custom images exist when main.jpg or top.gif is present under
        /// User\Images. A missing folder, or any error, sends nothing.
        /// </summary>
        public void ReportCustomerImage()
        {
            try
            {
                string cliNo = SettingVariable.Instance.CertificateCode;
                string updatePath = SettingVariable.Instance.DownPath + @"\shared\browser\User\Images\";
                if (!Directory.Exists(updatePath))
                    return;

                string mainPath = updatePath + "main.jpg";
                string topPath = updatePath + "top.gif";
                if (File.Exists(mainPath) || File.Exists(topPath))
                    _updater.ReportCustomerImage(SettingVariable.Instance.CertificateCode);

            }
            catch
            { //Ignore
            }
        }

        /// <summary>
        /// One handler for the menu items, told apart by reference. The trace item toggles the
        /// trace window, re-anchoring it to the right of the main window only when it is about to
        /// appear.
        /// </summary>
        private void OnMenuClick(object sender, EventArgs e)
        {
            if (_tsTrace == sender)
            {
                if (!_traceWindow.Visible)
                    _traceWindow.Location = new Point(this.Location.X + this.Width, this.Location.Y);

                _traceWindow.Visible = !_traceWindow.Visible;
                _traceWindow.BringToFront();
                this.Activate();
            }
            else if (_tsClose == sender)
            {
                this.Close();
            }
            else if (_tsUpdateLog == sender)
            {
                UpdateLogDialog ul = new UpdateLogDialog();
                ul.ShowDialog(this);
            }
        }

        private void OnUIUpdateClick(object sender, EventArgs e)
        {            
            MakeXML();
        }

        private void OnMenuAboutClick(object sender, EventArgs e)
        {
            AboutDialog dlg = new AboutDialog();
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// After the dialog saves the proxy settings, the service proxy is rebuilt. Turning the
        /// proxy off sets _updater.Proxy to null, while the other proxy blocks substitute a blank
        /// WebProxy.
        /// </summary>
        private void OnProxyConfigClick(object sender, EventArgs e)
        {
            ProxyConfigDialog dlg = new ProxyConfigDialog();

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                dlg.SaveProxyConfig();

                if (SettingVariable.Instance.UseProxy)
                {
                    System.Net.NetworkCredential proxyCre = new System.Net.NetworkCredential(SettingVariable.Instance.ProxyID, SettingVariable.Instance.ProxyPassword);
                    System.Net.WebProxy proxy = new System.Net.WebProxy(SettingVariable.Instance.ProxyIP, int.Parse(SettingVariable.Instance.ProxyPort));

                    proxy.Credentials = proxyCre;
                    _updater.Proxy = proxy;
                }
                else
                {
                       _updater.Proxy = null;
                }
            }
        }
        delegate void SetPropertyValue(ProgressBar control, string propertyName, int value);
        /// <summary>
        /// Sets a ProgressBar property by name from any thread, re-entering itself through Invoke
        /// when called off the UI thread. Invoke blocks the calling download or install thread
        /// until the UI thread has applied the value.
        /// </summary>
        private void SetPropertyValueCallback(ProgressBar control, string propertyName, Int32 value)
        {
            if (this.InvokeRequired)
            {
                SetPropertyValue d = new SetPropertyValue(SetPropertyValueCallback);

                this.Invoke(d, new object[] { control, propertyName, value });
            }
            else
            {
                // The property is looked up by string; a name that does not exist on ProgressBar
                // gives a null descriptor here.
                PropertyDescriptor pd = TypeDescriptor.GetProperties(control)[propertyName];
                pd.SetValue(control, value);
            }
        }

        delegate void SetTextBoxValue(TextBox control, string value);
        /// <summary>
        /// Same marshalling pattern for a TextBox's Text.
        /// </summary>
        private void SetTextBoxValueCallback(TextBox control, string value)
        {
            if (this.InvokeRequired)
            {
                SetTextBoxValue d = new SetTextBoxValue(SetTextBoxValueCallback);

                this.Invoke(d, new object[] { control, value });
            }
            else
            {
                control.Text = value;
            }
        }
        delegate void SetFormValue(Form control, string value);
        /// <summary>
        /// Same marshalling pattern for a Form's Text, used for the window title during downloads.
        /// </summary>
        private void SetFormValueCallback(Form control, string value)
        {
            if (this.InvokeRequired)
            {
                SetFormValue d = new SetFormValue(SetFormValueCallback);

                this.Invoke(d, new object[] { control, value });
            }
            else
            {
                control.Text = value;
            }
        }        

        /// <summary>
        /// Writes the resource info file and runs both XML generators in that order. A failure
        /// anywhere is reported to the server with the full exception text instead of being logged
        /// locally.
        /// </summary>
        public void MakeXML()
        {
            try
            {
                MakeResourceInfo();              
				Melralia.ERPiU.UIUpdater.UpdateXmlGenerator.Generator();
				Melralia.ERPiU.UIUpdater.UpdateCloudXmlGenerator.Generator();
                WriteLog("UIUpdate 완료");
            }
            catch (Exception ex)
            {
                SendUpdateError("UI UPdate실패 - MakeXML()을 실행할 수 없습니다." + ex.ToString(),
                                        string.Empty, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Keeps shared\browser\NeoWeb.Resource.Info holding the resource DLL name for
        /// PrivateModule. Empty or COMMON gives an empty name, EFIS gives a fixed name, and any
        /// name not in the enum is built from the module name. The file is rewritten only when the
        /// trimmed content differs.
        /// </summary>
        private void MakeResourceInfo()
        {
            try
            {
                if (String.IsNullOrEmpty(SettingVariable.Instance.DownPath))
                    return;

                string ninfoPath = string.Format(@"{0}\shared\browser", SettingVariable.Instance.DownPath);
                if (!Directory.Exists(ninfoPath))
                    Directory.CreateDirectory(ninfoPath);
                string ninfoPathFile = string.Format(@"{0}\NeoWeb.Resource.Info", ninfoPath);
                // Membership is checked against the enum names first, so Enum.Parse below only
                // sees valid names and cannot throw.
                List<string> privateModules = new List<string>(Enum.GetNames(typeof (PrivateModule)));

                string resource = string.Empty;


                if (!string.IsNullOrEmpty(SettingVariable.Instance.PrivateModule))
                {
                    if (privateModules.Contains(SettingVariable.Instance.PrivateModule))
                    {
                        switch ((PrivateModule)Enum.Parse(typeof(PrivateModule), SettingVariable.Instance.PrivateModule))
                        {
                            case PrivateModule.COMMON:
                                resource = string.Empty;
                                break;

                            case PrivateModule.EFIS:
                                resource = "Melralia.BizOn.Erpu.Resource.EFIS.dll";
                                break;
                        }
                    }
                    else
                    {
                        resource = string.Format("Melralia.BizOn.Erpu.Resource.{0}.dll", SettingVariable.Instance.PrivateModule);
                    }
                }

                // Comparing with the trimmed old content avoids rewriting a file that differs only
                // by surrounding whitespace.
                if (File.Exists(ninfoPathFile))
                {
                    using (StreamReader sr = new StreamReader(ninfoPathFile))
                    {
                        string finalSource = sr.ReadToEnd();

                        if (resource.Equals(finalSource.Trim()))
                            return;
                    }
                }

                // append false truncates the file, so an empty resource leaves an empty file.
                using (StreamWriter sw = new StreamWriter(ninfoPathFile, false))
                {
                    sw.Write(resource);
                }
            }
            catch
            {
                //Ignore
                WriteLog("리소스정보파일생성실패");
            }
        }

        /// <summary>
        /// Applies the settings dialog values to SettingVariable and the labels. Nothing is
        /// persisted here; OnSaveClick does that.
        /// </summary>
        private void OnSetUpgradeClick(object sender, EventArgs e)
        {
            UpgradeSettingForm ufm = new UpgradeSettingForm();

            if (ufm.ShowDialog(this) == DialogResult.OK)
            {
                SettingVariable.Instance.TIME = ufm.UpdateHour;
                SettingVariable.Instance.UpdateServer = ufm.UpdateURL;
                SettingVariable.Instance.DownPath = ufm.SetupPath;
                SettingVariable.Instance.PrivateModule = ufm.PrivateModuleInfo;
                SettingVariable.Instance.NotUseSchedule = ufm.NotUseSchedule;

                _lbUpdateTime.Text = SettingVariable.Instance.TIME;
                _txtServerURL.Text = SettingVariable.Instance.UpdateServer;
                _txtSetupPath.Text = SettingVariable.Instance.DownPath;
                _lbPrivateMoude.Text = SettingVariable.Instance.PrivateModule;
                _lbSchedule.Text = SettingVariable.Instance.NotUseSchedule ? "사용하지 않음" : "사용함";
            }
        }

        /// <summary>
        /// Applies the DB dialog values to SettingVariable and the labels without saving them to
        /// disk.
        /// </summary>
        private void OnDBSetClick(object sender, EventArgs e)
        {
            DBSetDialog Dlg = new DBSetDialog();

            if (Dlg.ShowDialog(this) == DialogResult.OK)
            {
                SettingVariable.Instance.DBTYPE = Dlg.DBType;
                SettingVariable.Instance.DBSERVER = Dlg.DBServer;
                SettingVariable.Instance.DBID = Dlg.DBID;
                SettingVariable.Instance.DBPWD = Dlg.DBPassword;
                SettingVariable.Instance.DBPort = Dlg.DBPort;
                // Stored as a string flag: "1" for automatic patching, "2" otherwise, matching the
                // check in LoadConfig.
                SettingVariable.Instance.AUTOPATCHDB = Dlg.AutoPatch ? "1": "2";
                SettingVariable.Instance.PATCHPATH = Dlg.PatchPath;
                SettingVariable.Instance.RunScript = Dlg.RunScript;
                SettingVariable.Instance.UseEnlist = Dlg.UseEnlist;

                _lbDB.Text = ((ERPUDBType)SettingVariable.Instance.DBTYPE).ToString();
                _lbDBServer.Text = SettingVariable.Instance.DBSERVER;
                _lbDBID.Text = SettingVariable.Instance.DBID;
                _txtDBPWD.Text = SettingVariable.Instance.DBPWD;
                _lbDBPort.Text = SettingVariable.Instance.DBPort;
                _txtPatchPath.Text = SettingVariable.Instance.PATCHPATH;
                _lbRunScript.Text = SettingVariable.Instance.RunScript ? "실행" : "실행하지 않음";

                if (!Dlg.AutoPatch)
                    _lbAutoPatch.Text = "실행하지 않음";
                else
                    _lbAutoPatch.Text = "실행";
            }
        }

        /// <summary>
        /// Completion of SetUpdaterLogAsync. A transport error, a false result from the server and
        /// success each produce a different log line.
        /// </summary>
        private void OnSetUpdaterLogCompleted(object sender, SetUpdaterLogCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                WriteLog("업데이트 로그 쓰기 실패 : " + e.Error.Message);
            }
            else if (e.Result)
                WriteLog("업데이트 저장");
            else
                WriteLog("업데이트 로그 쓰기 실패 : 서버에서 실패");

        }

        /// <summary>
        /// Manual emergency update after confirmation. Every exception from UpdateEmergency is
        /// swallowed here.
        /// </summary>
        private void OnEmergencyUpdateClick(object sender, EventArgs e)
        {
            if (!_updateProgress) return;

            if (MessageBox.Show("긴급 업데이트가 있을경우 업그레이드 적용됩니다. 진행하시겠습니까?", "ERPiU_Upgrade", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            try
            {
                UpdateEmergency();
            }
            catch
            { //Ignore
            }
        }

        /// <summary>
        /// Emergency flow: server or proxy check, DB check, GetModule and EmergencySetInfo, then a
        /// merged check of the regular and "_119" servers. Files found are downloaded through
        /// _fo119, and the install handlers record them as EMERGENCY.
        /// </summary>
        private void UpdateEmergency()
        {
            _userUpdate = false;

            if (!SettingVariable.Instance.UseProxy)
            {
                if (!ServerConnectionTester.ConnectionTest(SettingVariable.Instance.UpdateServer))
                {
                    WriteLog(string.Format("다운로드 서버 {0} 접속에 실패 했습니다.", SettingVariable.Instance.UpdateServer));
                    return;
                }
            }
            else
            {
                _fo119.SetProxy(SettingVariable.Instance.ProxyIP, SettingVariable.Instance.ProxyPort, SettingVariable.Instance.ProxyID, SettingVariable.Instance.ProxyPassword);
                _fo119.UseProxy = true;
            }

            string dbServer = SettingVariable.Instance.DBSERVER;
            try
            {
                if (!DACHelper.ConnectionTest())
                {
                    WriteLog(string.Format("{0} DB 접속에 실패 했습니다.", dbServer));
                    return;
                }
            }
            catch
            {
                WriteLog(string.Format("{0} DB 접속에 실패 했습니다.", dbServer));
                return;
            }

            if (!GetModule())
                return;

            if (EmergencySetInfo())
            {
                _count = 0;
                // 중요 업데이트 체크
                WriteLog("긴급 파일 업데이트 체크", Color.Black, true);

                List<string> filelist = GetOtherCustomerFile();
                // Unlike the other channels, the count comes from comparing the base server with
                // its "_119" counterpart; the file list from GetOtherCustomerFile is used only for
                // the download.
                int countTmp = _fo119.CheckMergeUpdate(string.Format("{0}", SettingVariable.Instance.UpdateServer), string.Format("{0}_119", SettingVariable.Instance.UpdateServer));

                if (countTmp > 0)
                {
                    WriteLog(string.Format("긴급 파일 업데이트 : {0} 개", countTmp), Color.Black, true);
                    Upgrade(_fo119, countTmp, filelist, true);
                }
                else
                {
                    WriteLog("긴급 업그레이드 사항이 없습니다.", Color.Black, true);
                }
            }
        }

        /// <summary>
        /// Manual first-apply run after confirmation. Unlike OnEmergencyUpdateClick, exceptions
        /// from UpdateApply are not caught here.
        /// </summary>
        private void OnApplyClick(object sender, EventArgs e)
        {
            if (!_updateProgress) return;

            if (MessageBox.Show("선반영 업데이트가 있을경우 업그레이드 적용됩니다. 진행하시겠습니까?", "ERPiU_Upgrade", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            UpdateApply();
        }

        /// <summary>
        /// First-apply flow: the same connectivity and module checks as the emergency flow, then
        /// CheckUpdate on _foapply with this customer's own file list. Both the check and the
        /// download pass except as false, where every other channel passes true.
        /// </summary>
        private void UpdateApply()
        {
            if (!SettingVariable.Instance.UseProxy)
            {
                if (!ServerConnectionTester.ConnectionTest(SettingVariable.Instance.UpdateServer))
                {
                    WriteLog(string.Format("다운로드 서버 {0} 접속에 실패 했습니다.", SettingVariable.Instance.UpdateServer));
                    return;
                }
            }
            else
            {
                _foapply.SetProxy(SettingVariable.Instance.ProxyIP, SettingVariable.Instance.ProxyPort, SettingVariable.Instance.ProxyID, SettingVariable.Instance.ProxyPassword);
                _foapply.UseProxy = true;
            }

            string dbServer = SettingVariable.Instance.DBSERVER;
            try
            {
                if (!DACHelper.ConnectionTest())
                {
                    WriteLog(string.Format("{0} DB 접속에 실패 했습니다.", dbServer));
                    return;
                }
            }
            catch
            {
                WriteLog(string.Format("{0} DB 접속에 실패 했습니다.", dbServer));
                return;
            }

            if (!GetModule())
                return;

            // 선반영 업데이트 체크
            if (ApplySetInfo())
            {
                _count = 0;
                WriteLog("선반영 업데이트 체크", Color.Black, true);

                List<string> filelist = GetMyFirstApplyFile();
                int countTmp = _foapply.CheckUpdate(filelist, false);
                if (countTmp > 0)
                {
                    WriteLog(string.Format("선반영 업데이트 : {0} 개", countTmp), Color.Black, true);
                    Upgrade(_foapply, countTmp, filelist, false);
                }
                else
                {
                    WriteLog("선반영 업그레이드 사항이 없습니다.", Color.Black, true);
                }
            }
        }

        /// <summary>
        /// Writes an "Upgrade" XML with the startup folder in Setup and the schedule in UpdateTime.
        /// The file goes to DownPath only when that folder exists; otherwise nothing is written.
        /// </summary>
        private void SaveERPUServiceInfo()
        {
            XmlDocument dom = new XmlDocument();
            XmlNode root = dom.CreateNode(XmlNodeType.Element, "Upgrade", "");
            dom.AppendChild(root);

            XmlNode node = dom.CreateNode(XmlNodeType.Element, "Setup", "");
            node.InnerText = Application.StartupPath;
            root.AppendChild(node);

            node = dom.CreateNode(XmlNodeType.Element, "UpdateTime", "");
            node.InnerText = SettingVariable.Instance.TIME;
            root.AppendChild(node);

            if (Directory.Exists(SettingVariable.Instance.DownPath))
                dom.Save(SettingVariable.Instance.DownPath + "\\ERPU_Upgrade.xml");
        }

        /// <summary>
        /// Ensures the upgrade Windows service exists. If it is found, a stopped state is only
        /// logged. Otherwise it runs a batch file under DownPath with an architecture argument,
        /// waits for it, and starts the newly installed service if it is stopped or paused. Missing
        /// files end the method silently.
        /// </summary>
        private void SetupWindowService()
        {
            ServiceController[] srvList = ServiceController.GetServices();

            foreach (ServiceController srvc in srvList)
            {
                if ("ERPU_UpgradeService" == srvc.ServiceName)
                {
                    if (ServiceControllerStatus.Stopped == srvc.Status)
                    {
                        WriteLog("서비스 정지되어 있음 두번째 Tab에 Play 버튼 클릭해야  실행됨");
                    }

                    return;
                }
            }

            bool os64Bit = Is64BitOS();

            WriteLog("서비스 등록 시도");
            try
            {
                string serviceFile = SettingVariable.Instance.DownPath + "\\iUkjh\\ERPU_UpgradeService.exe";
                if (!File.Exists(serviceFile)) return;

                string batFile = SettingVariable.Instance.DownPath + "\\iUkjh\\ERPU_Service.bat";
                if (!File.Exists(batFile)) return;

                // The batch file receives "amd64" on a 64-bit OS and "x86" otherwise.
                string param = os64Bit ? "amd64" : "x86";

                ProcessStartInfo info = new ProcessStartInfo(batFile, param);
                info.WorkingDirectory = SettingVariable.Instance.DownPath;

                Process process = new Process();
                process.StartInfo = info;
                bool branRtn = process.Start();
                // Waits for the batch file to finish, and the short sleep below gives the service
                // database time to list the new service.
                process.WaitForExit();

                System.Threading.Thread.Sleep(500);

                ServiceController srvc = GetWindowService();

                if (null != srvc)
                {
                    if (ServiceControllerStatus.Stopped == srvc.Status || ServiceControllerStatus.Paused == srvc.Status)
                    {
                        srvc.Start();
                        // WaitForStatus throws a timeout exception if the service is not running
                        // within 30 seconds; the catch below turns that into a failure log and
                        // command 128 is not sent.
                        srvc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                        srvc.ExecuteCommand(128);
                    }
                }
            }
            catch
            {
                WriteLog("서비스 등록 실패");
            }
        }

        /// <summary>
        /// PROCESSOR_ARCHITECTURE shows the architecture of the current process, and
        /// PROCESSOR_ARCHITEW6432 is set only for a 32-bit process running on a 64-bit OS, so
        /// checking both detects a 64-bit OS from either kind of process.
        /// </summary>
        private bool Is64BitOS()
        {
            if ("AMD64" == Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE")
                || "IA64" == Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE")
                || "AMD64" == Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")
                || "IA64" == Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Starts the service and waits up to 30 seconds for Running; failures, including a missing
        /// service reached through a null check, are logged.
        /// </summary>
        private void OnServicePlayClick(object sender, EventArgs e)
        {
            try
            {
                ServiceController srvc = GetWindowService();

                if (null != srvc)
                {
                    srvc.Start();
                    srvc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
            catch (Exception ex)
            {
                WriteLog("서비스 실행 실패 : " + ex.Message);
            }
        }

        /// <summary>
        /// Stops the service and waits up to 30 seconds for Stopped, logging any failure.
        /// </summary>
        private void OnSerivceStopClick(object sender, EventArgs e)
        {
            try
            {
                ServiceController srvc = GetWindowService();

                if (null != srvc)
                {
                    srvc.Stop();
                    srvc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
            }
            catch (Exception ex)
            {
                WriteLog("서비스 중지 실패 : " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the first service whose name matches exactly, or null when it is not installed
        /// or the enumeration fails.
        /// </summary>
        private ServiceController GetWindowService()
        {
            try
            {
                ServiceController[] srvList = ServiceController.GetServices();

                foreach (ServiceController srvc in srvList)
                {
                    if ("ERPU_UpgradeService" == srvc.ServiceName)
                    {
                        return srvc;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Every ten seconds, mirrors the service state in the buttons and label. Pending states
        /// such as StartPending match no branch and leave the previous display.
        /// </summary>
        private void OnServiceTimerTick(object sender, EventArgs e)
        {
            ServiceController srvc = GetWindowService();

            if (null == srvc)
            {
                _bnServicePlay.Enabled = false;
                _bnServiceStop.Enabled = false;
                _lblServiceState.Text = "설치안됨";
            }
            else if (ServiceControllerStatus.Stopped == srvc.Status || ServiceControllerStatus.Paused == srvc.Status)
            {
                _bnServicePlay.Enabled = true;
                _bnServiceStop.Enabled = false;
                _lblServiceState.Text = "중지됨";
            }
            else if (ServiceControllerStatus.Running == srvc.Status)
            {
                _bnServicePlay.Enabled = false;
                _bnServiceStop.Enabled = true;
                _lblServiceState.Text = "실행중";
            }
        }


        /// <summary>
        /// Builds the cloud module file from the module keys that appear in a fixed list, plus
        /// "CZ". The match is case-sensitive, so a key "QUA" would not match the list entry "qua".
        /// Nothing is generated when the list box holds no dictionary, and any failure is ignored.
        /// </summary>
        private void OnCreateCloudInfoClick(object sender, EventArgs e)
        {
            try
            {
                List<string> filelist = new List<string>(new string[] { "Master", "Human", "Sale", "Pur", "Trade", "AS","EC","EIS","Cost","OutsideOrder",
                                                                        "Account", "CA", "SD", "Prd", "qua","PM", "WP"});

                BindingSource src = _lstmodule.DataSource as BindingSource;
                Dictionary<string, string> dic = src.DataSource as Dictionary<string, string>;

                List<string> moduleList = new List<string>();
                if (null != dic)
                {                    
                    foreach (string key in dic.Keys)
                    {
                        if (!filelist.Contains(key)) continue;

                        moduleList.Add(key);
                    }

                    // CZ
                    moduleList.Add("CZ");

                    UpdateCloudXmlGenerator.CreatedCloudModuleFile(moduleList);
                }
            }
            catch
            { //Ignore
            }
        }

        /// <summary>
        /// Sends the compressed common menu only when the server says this certificate may insert
        /// menus; any failure logs a short message.
        /// </summary>
        void InsertMenuData()
        {
            try
            {
                string certificate = SettingVariable.Instance.CertificateCode;
                bool bErpuMenuInsert = _updater.CanMenuInsert(certificate);
                if (!bErpuMenuInsert) return;

                string erpuMenuXmlPath = DACHelper.GetCommonMenu(certificate);
                string menuXmlCompress = ZipCompressor.CompressToBaseString(erpuMenuXmlPath);
                _updater.InsertMenu(certificate, menuXmlCompress);
                WriteLog("메뉴호출");
            }
            catch
            {
                WriteLog("메뉴호출 실패.");
            }
            
        }

        /// <summary>
        /// Hides the tray icon before disposing it so it leaves the notification area, then
        /// disposes the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _notifyIcon.Visible = false;
                _notifyIcon.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container; the tray icon, context menu and both timers are created with it, so
        /// components.Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TabControl _tabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button _bnStartUpdate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox _lstmodule;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox _lbSetupInfo;
        private System.Windows.Forms.ProgressBar _pgTotal;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button _bnSave;
        private System.Windows.Forms.Button _bnClose;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btn_Create;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Button btn_Server_Test;
        private System.Windows.Forms.TextBox txt_Server_Password;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txt_Server_ID;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txt_Server_Address;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button _bnConnectTest;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NotifyIcon _notifyIcon;
        private System.Windows.Forms.Button _bnDBConTest;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.TextBox _txtPatchPath;
        private System.Windows.Forms.Button _bnUpdateFetch;
        private System.Windows.Forms.Timer _mainTimer;
        private System.Windows.Forms.Label _lbNow;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DataGridView _grid;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button _bnReceive;
        private System.Windows.Forms.ContextMenuStrip _contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _tsExit;
        private System.Windows.Forms.ToolStripMenuItem _tsActivate;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.Button _bnCertificate;
        private System.Windows.Forms.Label _lbCertificate;
        private System.Windows.Forms.StatusStrip _statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel _tsMessage;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.MenuStrip _menuStrip;
        private System.Windows.Forms.ToolStripMenuItem _tsFile;
        private System.Windows.Forms.ToolStripMenuItem _tsClose;
        private System.Windows.Forms.ToolStripMenuItem 보기VToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _tsTrace;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button _bnUIUpdate;
        private System.Windows.Forms.Label _lbVersion;
        private System.Windows.Forms.ToolStripMenuItem 도움말HToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _mnuAbout;
        private System.Windows.Forms.ToolStripMenuItem 편집EToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _tsProxyConfig;
        private System.Windows.Forms.ProgressBar _pgCurrent;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button _bnSetUpgrade;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label _lbUpdateTime;
        private System.Windows.Forms.Label _lbCycle;
        private System.Windows.Forms.TextBox _txtServerURL;
        private System.Windows.Forms.TextBox _txtSetupPath;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label _lbPrivateMoude;
        private System.Windows.Forms.Button _bnDBSet;
        private System.Windows.Forms.Label _lbDB;
        private System.Windows.Forms.Label _lbDBPort;
        private System.Windows.Forms.Label _lbDBID;
        private System.Windows.Forms.Label _lbDBServer;
        private System.Windows.Forms.TextBox _txtDBPWD;
        private System.Windows.Forms.Label _lbRunScript;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label _lbAutoPatch;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ToolStripMenuItem _tsUpdateLog;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label _lblServiceState;
        private System.Windows.Forms.Button _bnServiceStop;
        private System.Windows.Forms.Button _bnServicePlay;
        private System.Windows.Forms.Timer _servicetimer;
        private System.Windows.Forms.ToolStripMenuItem _tsEmergencyUpdate;
        private System.Windows.Forms.ToolStripMenuItem _tsApply;
        private System.Windows.Forms.Label _lbSchedule;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem _tsCreateCloudInfo;

        /// <summary>
        /// Designer layout. Besides the visible controls it sets _mainTimer to 1000 ms and
        /// _servicetimer to 10000 ms, and wires every click handler used above. Both timers are
        /// started in OnLoad, not here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ERPU_Upgrade));
            this._tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._lbCertificate = new System.Windows.Forms.Label();
            this._bnReceive = new System.Windows.Forms.Button();
            this._bnCertificate = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this._lstmodule = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._bnUIUpdate = new System.Windows.Forms.Button();
            this._bnUpdateFetch = new System.Windows.Forms.Button();
            this._lbSetupInfo = new System.Windows.Forms.TextBox();
            this._pgCurrent = new System.Windows.Forms.ProgressBar();
            this._pgTotal = new System.Windows.Forms.ProgressBar();
            this._bnStartUpdate = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._lbSchedule = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this._txtSetupPath = new System.Windows.Forms.TextBox();
            this._txtServerURL = new System.Windows.Forms.TextBox();
            this._lbUpdateTime = new System.Windows.Forms.Label();
            this._lbCycle = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._lbPrivateMoude = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this._bnSetUpgrade = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this._lbNow = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this._lblServiceState = new System.Windows.Forms.Label();
            this._bnServiceStop = new System.Windows.Forms.Button();
            this._bnServicePlay = new System.Windows.Forms.Button();
            this._grid = new System.Windows.Forms.DataGridView();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this._lbRunScript = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this._lbAutoPatch = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this._txtPatchPath = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this._bnDBSet = new System.Windows.Forms.Button();
            this._lbDB = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this._txtDBPWD = new System.Windows.Forms.TextBox();
            this._lbDBPort = new System.Windows.Forms.Label();
            this._lbDBID = new System.Windows.Forms.Label();
            this._lbDBServer = new System.Windows.Forms.Label();
            this._bnDBConTest = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this._lbVersion = new System.Windows.Forms.Label();
            this._bnSave = new System.Windows.Forms.Button();
            this._bnClose = new System.Windows.Forms.Button();
            this._bnConnectTest = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btn_Create = new System.Windows.Forms.Button();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.btn_Server_Test = new System.Windows.Forms.Button();
            this.txt_Server_Password = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txt_Server_ID = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txt_Server_Address = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this._notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._tsActivate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this._tsExit = new System.Windows.Forms.ToolStripMenuItem();
            this._mainTimer = new System.Windows.Forms.Timer(this.components);
            this._statusStrip = new System.Windows.Forms.StatusStrip();
            this._tsMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this._menuStrip = new System.Windows.Forms.MenuStrip();
            this._tsFile = new System.Windows.Forms.ToolStripMenuItem();
            this._tsClose = new System.Windows.Forms.ToolStripMenuItem();
            this.편집EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._tsProxyConfig = new System.Windows.Forms.ToolStripMenuItem();
            this._tsEmergencyUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this._tsApply = new System.Windows.Forms.ToolStripMenuItem();
            this.보기VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._tsTrace = new System.Windows.Forms.ToolStripMenuItem();
            this._tsUpdateLog = new System.Windows.Forms.ToolStripMenuItem();
            this.도움말HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this._servicetimer = new System.Windows.Forms.Timer(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this._tsCreateCloudInfo = new System.Windows.Forms.ToolStripMenuItem();
            this._tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
            this.groupBox12.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this._contextMenuStrip.SuspendLayout();
            this._statusStrip.SuspendLayout();
            this._menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabControl
            // 
            this._tabControl.Controls.Add(this.tabPage1);
            this._tabControl.Controls.Add(this.tabPage2);
            this._tabControl.Location = new System.Drawing.Point(4, 27);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(503, 462);
            this._tabControl.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(495, 436);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "업데이트 설정";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._lbCertificate);
            this.groupBox1.Controls.Add(this._bnReceive);
            this.groupBox1.Controls.Add(this._bnCertificate);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this._lstmodule);
            this.groupBox1.Location = new System.Drawing.Point(4, 157);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(484, 150);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "설치 권한 정보";
            // 
            // _lbCertificate
            // 
            this._lbCertificate.AutoSize = true;
            this._lbCertificate.Location = new System.Drawing.Point(254, 17);
            this._lbCertificate.Name = "_lbCertificate";
            this._lbCertificate.Size = new System.Drawing.Size(114, 12);
            this._lbCertificate.TabIndex = 42;
            this._lbCertificate.Text = "NU0000-Z01-000000";
            // 
            // _bnReceive
            // 
            this._bnReceive.Location = new System.Drawing.Point(219, 54);
            this._bnReceive.Name = "_bnReceive";
            this._bnReceive.Size = new System.Drawing.Size(122, 85);
            this._bnReceive.TabIndex = 1;
            this._bnReceive.Text = "모듈가져오기";
            this._bnReceive.UseVisualStyleBackColor = true;
            this._bnReceive.Click += new System.EventHandler(this.OnReceiveClick);
            // 
            // _bnCertificate
            // 
            this._bnCertificate.Location = new System.Drawing.Point(347, 54);
            this._bnCertificate.Name = "_bnCertificate";
            this._bnCertificate.Size = new System.Drawing.Size(118, 85);
            this._bnCertificate.TabIndex = 2;
            this._bnCertificate.Text = "제품번호설정";
            this._bnCertificate.UseVisualStyleBackColor = true;
            this._bnCertificate.Click += new System.EventHandler(this.OnCertificateClick);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(187, 17);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(61, 12);
            this.label21.TabIndex = 17;
            this.label21.Text = "제품번호 :";
            // 
            // _lstmodule
            // 
            this._lstmodule.FormattingEnabled = true;
            this._lstmodule.ItemHeight = 12;
            this._lstmodule.Location = new System.Drawing.Point(3, 17);
            this._lstmodule.Name = "_lstmodule";
            this._lstmodule.Size = new System.Drawing.Size(178, 124);
            this._lstmodule.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._bnUIUpdate);
            this.groupBox2.Controls.Add(this._bnUpdateFetch);
            this.groupBox2.Controls.Add(this._lbSetupInfo);
            this.groupBox2.Controls.Add(this._pgCurrent);
            this.groupBox2.Controls.Add(this._pgTotal);
            this.groupBox2.Controls.Add(this._bnStartUpdate);
            this.groupBox2.Location = new System.Drawing.Point(4, 313);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(488, 115);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "업데이트 진행 정보";
            // 
            // _bnUIUpdate
            // 
            this._bnUIUpdate.Location = new System.Drawing.Point(386, 85);
            this._bnUIUpdate.Name = "_bnUIUpdate";
            this._bnUIUpdate.Size = new System.Drawing.Size(95, 23);
            this._bnUIUpdate.TabIndex = 5;
            this._bnUIUpdate.Text = "UI업데이트";
            this._bnUIUpdate.UseVisualStyleBackColor = true;
            this._bnUIUpdate.Click += new System.EventHandler(this.OnUIUpdateClick);
            // 
            // _bnUpdateFetch
            // 
            this._bnUpdateFetch.Location = new System.Drawing.Point(165, 86);
            this._bnUpdateFetch.Name = "_bnUpdateFetch";
            this._bnUpdateFetch.Size = new System.Drawing.Size(122, 23);
            this._bnUpdateFetch.TabIndex = 4;
            this._bnUpdateFetch.Text = "업데이트패치";
            this._bnUpdateFetch.UseVisualStyleBackColor = true;
            this._bnUpdateFetch.Click += new System.EventHandler(this.OnUpdateFetchClick);
            // 
            // _lbSetupInfo
            // 
            this._lbSetupInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._lbSetupInfo.Location = new System.Drawing.Point(14, 20);
            this._lbSetupInfo.Name = "_lbSetupInfo";
            this._lbSetupInfo.ReadOnly = true;
            this._lbSetupInfo.Size = new System.Drawing.Size(464, 14);
            this._lbSetupInfo.TabIndex = 0;
            this._lbSetupInfo.TabStop = false;
            // 
            // _pgCurrent
            // 
            this._pgCurrent.Location = new System.Drawing.Point(12, 40);
            this._pgCurrent.Name = "_pgCurrent";
            this._pgCurrent.Size = new System.Drawing.Size(469, 17);
            this._pgCurrent.TabIndex = 1;
            // 
            // _pgTotal
            // 
            this._pgTotal.Location = new System.Drawing.Point(12, 63);
            this._pgTotal.Name = "_pgTotal";
            this._pgTotal.Size = new System.Drawing.Size(469, 17);
            this._pgTotal.TabIndex = 2;
            // 
            // _bnStartUpdate
            // 
            this._bnStartUpdate.Location = new System.Drawing.Point(11, 86);
            this._bnStartUpdate.Name = "_bnStartUpdate";
            this._bnStartUpdate.Size = new System.Drawing.Size(146, 23);
            this._bnStartUpdate.TabIndex = 3;
            this._bnStartUpdate.Text = "프로그램 업데이트 시작";
            this._bnStartUpdate.UseVisualStyleBackColor = true;
            this._bnStartUpdate.Click += new System.EventHandler(this.OnStartUpdateBtnClick);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this._lbSchedule);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this._txtSetupPath);
            this.groupBox3.Controls.Add(this._txtServerURL);
            this.groupBox3.Controls.Add(this._lbUpdateTime);
            this.groupBox3.Controls.Add(this._lbCycle);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this._lbPrivateMoude);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this._bnSetUpgrade);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this._lbNow);
            this.groupBox3.Location = new System.Drawing.Point(4, 5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(484, 146);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "업데이트 정보";
            // 
            // _lbSchedule
            // 
            this._lbSchedule.AutoSize = true;
            this._lbSchedule.Location = new System.Drawing.Point(125, 118);
            this._lbSchedule.Name = "_lbSchedule";
            this._lbSchedule.Size = new System.Drawing.Size(41, 12);
            this._lbSchedule.TabIndex = 29;
            this._lbSchedule.Text = "사용함";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(10, 118);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(101, 12);
            this.label19.TabIndex = 28;
            this.label19.Text = "업데이트 스케줄 :";
            // 
            // _txtSetupPath
            // 
            this._txtSetupPath.Location = new System.Drawing.Point(77, 43);
            this._txtSetupPath.Name = "_txtSetupPath";
            this._txtSetupPath.ReadOnly = true;
            this._txtSetupPath.Size = new System.Drawing.Size(400, 21);
            this._txtSetupPath.TabIndex = 1;
            this._txtSetupPath.TabStop = false;
            this._txtSetupPath.Text = "D:\\ERP-U";
            // 
            // _txtServerURL
            // 
            this._txtServerURL.Location = new System.Drawing.Point(77, 15);
            this._txtServerURL.Name = "_txtServerURL";
            this._txtServerURL.ReadOnly = true;
            this._txtServerURL.Size = new System.Drawing.Size(400, 21);
            this._txtServerURL.TabIndex = 0;
            this._txtServerURL.TabStop = false;
            this._txtServerURL.Text = "http://updates.example/update/ERPU";
            // 
            // _lbUpdateTime
            // 
            this._lbUpdateTime.AutoSize = true;
            this._lbUpdateTime.Location = new System.Drawing.Point(148, 78);
            this._lbUpdateTime.Name = "_lbUpdateTime";
            this._lbUpdateTime.Size = new System.Drawing.Size(33, 12);
            this._lbUpdateTime.TabIndex = 27;
            this._lbUpdateTime.Text = "02:00";
            // 
            // _lbCycle
            // 
            this._lbCycle.AutoSize = true;
            this._lbCycle.Location = new System.Drawing.Point(113, 78);
            this._lbCycle.Name = "_lbCycle";
            this._lbCycle.Size = new System.Drawing.Size(29, 12);
            this._lbCycle.TabIndex = 26;
            this._lbCycle.Text = "매일";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 12);
            this.label2.TabIndex = 17;
            this.label2.Text = "설치경로 :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 12);
            this.label3.TabIndex = 25;
            this.label3.Text = "업체전용설정 :";
            // 
            // _lbPrivateMoude
            // 
            this._lbPrivateMoude.AutoSize = true;
            this._lbPrivateMoude.Location = new System.Drawing.Point(113, 98);
            this._lbPrivateMoude.Name = "_lbPrivateMoude";
            this._lbPrivateMoude.Size = new System.Drawing.Size(37, 12);
            this._lbPrivateMoude.TabIndex = 25;
            this._lbPrivateMoude.Text = "ERPU";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(10, 78);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(89, 12);
            this.label18.TabIndex = 25;
            this.label18.Text = "업데이트 시간 :";
            // 
            // _bnSetUpgrade
            // 
            this._bnSetUpgrade.Location = new System.Drawing.Point(347, 98);
            this._bnSetUpgrade.Name = "_bnSetUpgrade";
            this._bnSetUpgrade.Size = new System.Drawing.Size(130, 32);
            this._bnSetUpgrade.TabIndex = 3;
            this._bnSetUpgrade.Text = "업그레이드 정보 설정";
            this._bnSetUpgrade.UseVisualStyleBackColor = true;
            this._bnSetUpgrade.Click += new System.EventHandler(this.OnSetUpgradeClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "서버주소 :";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Blue;
            this.label8.Location = new System.Drawing.Point(195, 78);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 12);
            this.label8.TabIndex = 2;
            this.label8.Text = "현재시간:";
            // 
            // _lbNow
            // 
            this._lbNow.AutoSize = true;
            this._lbNow.ForeColor = System.Drawing.Color.Blue;
            this._lbNow.Location = new System.Drawing.Point(255, 78);
            this._lbNow.Name = "_lbNow";
            this._lbNow.Size = new System.Drawing.Size(97, 12);
            this._lbNow.TabIndex = 3;
            this._lbNow.Text = "2006-06-12 18:30";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Controls.Add(this._grid);
            this.tabPage2.Controls.Add(this.groupBox12);
            this.tabPage2.Controls.Add(this.groupBox6);
            this.tabPage2.Controls.Add(this.groupBox7);
            this.tabPage2.Controls.Add(this.label16);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(495, 436);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "데이터베이스 설정";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this._lblServiceState);
            this.groupBox4.Controls.Add(this._bnServiceStop);
            this.groupBox4.Controls.Add(this._bnServicePlay);
            this.groupBox4.Location = new System.Drawing.Point(13, 368);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(470, 54);
            this.groupBox4.TabIndex = 31;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "ERPiU 업데이트 서비스상태";
            // 
            // _lblServiceState
            // 
            this._lblServiceState.AutoSize = true;
            this._lblServiceState.Location = new System.Drawing.Point(299, 25);
            this._lblServiceState.Name = "_lblServiceState";
            this._lblServiceState.Size = new System.Drawing.Size(53, 12);
            this._lblServiceState.TabIndex = 1;
            this._lblServiceState.Text = "검색중...";
            // 
            // _bnServiceStop
            // 
            this._bnServiceStop.Enabled = false;
            this._bnServiceStop.Location = new System.Drawing.Point(52, 20);
            this._bnServiceStop.Name = "_bnServiceStop";
            this._bnServiceStop.Size = new System.Drawing.Size(36, 23);
            this._bnServiceStop.TabIndex = 0;
            this._bnServiceStop.Text = "■";
            this._bnServiceStop.UseVisualStyleBackColor = true;
            this._bnServiceStop.Click += new System.EventHandler(this.OnSerivceStopClick);
            // 
            // _bnServicePlay
            // 
            this._bnServicePlay.Enabled = false;
            this._bnServicePlay.Location = new System.Drawing.Point(10, 20);
            this._bnServicePlay.Name = "_bnServicePlay";
            this._bnServicePlay.Size = new System.Drawing.Size(36, 23);
            this._bnServicePlay.TabIndex = 0;
            this._bnServicePlay.Text = "▶";
            this._bnServicePlay.UseVisualStyleBackColor = true;
            this._bnServicePlay.Click += new System.EventHandler(this.OnServicePlayClick);
            // 
            // _grid
            // 
            this._grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._grid.Location = new System.Drawing.Point(13, 240);
            this._grid.Name = "_grid";
            this._grid.RowTemplate.Height = 23;
            this._grid.Size = new System.Drawing.Size(470, 119);
            this._grid.TabIndex = 0;
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this._lbRunScript);
            this.groupBox12.Controls.Add(this.label24);
            this.groupBox12.Controls.Add(this._lbAutoPatch);
            this.groupBox12.Controls.Add(this.label23);
            this.groupBox12.Controls.Add(this._txtPatchPath);
            this.groupBox12.Controls.Add(this.label20);
            this.groupBox12.Location = new System.Drawing.Point(13, 173);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(470, 61);
            this.groupBox12.TabIndex = 2;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "데이터베이스 패치파일 경로설정";
            // 
            // _lbRunScript
            // 
            this._lbRunScript.AutoSize = true;
            this._lbRunScript.Location = new System.Drawing.Point(334, 41);
            this._lbRunScript.Name = "_lbRunScript";
            this._lbRunScript.Size = new System.Drawing.Size(29, 12);
            this._lbRunScript.TabIndex = 29;
            this._lbRunScript.Text = "실행";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(221, 41);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(109, 12);
            this.label24.TabIndex = 29;
            this.label24.Text = "스크립트실행여부 :";
            // 
            // _lbAutoPatch
            // 
            this._lbAutoPatch.AutoSize = true;
            this._lbAutoPatch.Location = new System.Drawing.Point(95, 41);
            this._lbAutoPatch.Name = "_lbAutoPatch";
            this._lbAutoPatch.Size = new System.Drawing.Size(29, 12);
            this._lbAutoPatch.TabIndex = 29;
            this._lbAutoPatch.Text = "실행";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(5, 41);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(85, 12);
            this.label23.TabIndex = 29;
            this.label23.Text = "자동실행여부 :";
            // 
            // _txtPatchPath
            // 
            this._txtPatchPath.Location = new System.Drawing.Point(75, 15);
            this._txtPatchPath.Name = "_txtPatchPath";
            this._txtPatchPath.ReadOnly = true;
            this._txtPatchPath.Size = new System.Drawing.Size(385, 21);
            this._txtPatchPath.TabIndex = 0;
            // 
            // label20
            // 
            this.label20.AllowDrop = true;
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label20.Location = new System.Drawing.Point(8, 20);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(61, 12);
            this.label20.TabIndex = 28;
            this.label20.Text = "파일경로 :";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this._bnDBSet);
            this.groupBox6.Controls.Add(this._lbDB);
            this.groupBox6.Controls.Add(this.label4);
            this.groupBox6.Location = new System.Drawing.Point(13, 5);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(470, 39);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "데이터베이스 정보";
            // 
            // _bnDBSet
            // 
            this._bnDBSet.Location = new System.Drawing.Point(336, 11);
            this._bnDBSet.Name = "_bnDBSet";
            this._bnDBSet.Size = new System.Drawing.Size(124, 23);
            this._bnDBSet.TabIndex = 0;
            this._bnDBSet.Text = "데이타베이스설정";
            this._bnDBSet.UseVisualStyleBackColor = true;
            this._bnDBSet.Click += new System.EventHandler(this.OnDBSetClick);
            // 
            // _lbDB
            // 
            this._lbDB.AutoSize = true;
            this._lbDB.Location = new System.Drawing.Point(132, 19);
            this._lbDB.Name = "_lbDB";
            this._lbDB.Size = new System.Drawing.Size(48, 12);
            this._lbDB.TabIndex = 24;
            this._lbDB.Text = "MSSQL";
            // 
            // label4
            // 
            this.label4.AllowDrop = true;
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label4.Location = new System.Drawing.Point(5, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(113, 12);
            this.label4.TabIndex = 23;
            this.label4.Text = "데이터베이스 종류 :";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this._txtDBPWD);
            this.groupBox7.Controls.Add(this._lbDBPort);
            this.groupBox7.Controls.Add(this._lbDBID);
            this.groupBox7.Controls.Add(this._lbDBServer);
            this.groupBox7.Controls.Add(this._bnDBConTest);
            this.groupBox7.Controls.Add(this.label17);
            this.groupBox7.Controls.Add(this.label5);
            this.groupBox7.Controls.Add(this.label6);
            this.groupBox7.Controls.Add(this.label7);
            this.groupBox7.Location = new System.Drawing.Point(13, 50);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(470, 117);
            this.groupBox7.TabIndex = 1;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "데이타베이스 접속 정보";
            // 
            // _txtDBPWD
            // 
            this._txtDBPWD.Location = new System.Drawing.Point(136, 64);
            this._txtDBPWD.Name = "_txtDBPWD";
            this._txtDBPWD.PasswordChar = '●';
            this._txtDBPWD.ReadOnly = true;
            this._txtDBPWD.Size = new System.Drawing.Size(194, 21);
            this._txtDBPWD.TabIndex = 0;
            this._txtDBPWD.TabStop = false;
            // 
            // _lbDBPort
            // 
            this._lbDBPort.AutoSize = true;
            this._lbDBPort.Location = new System.Drawing.Point(136, 91);
            this._lbDBPort.Name = "_lbDBPort";
            this._lbDBPort.Size = new System.Drawing.Size(0, 12);
            this._lbDBPort.TabIndex = 22;
            // 
            // _lbDBID
            // 
            this._lbDBID.AutoSize = true;
            this._lbDBID.Location = new System.Drawing.Point(136, 42);
            this._lbDBID.Name = "_lbDBID";
            this._lbDBID.Size = new System.Drawing.Size(39, 12);
            this._lbDBID.TabIndex = 22;
            this._lbDBID.Text = "NEOE";
            // 
            // _lbDBServer
            // 
            this._lbDBServer.AutoSize = true;
            this._lbDBServer.Location = new System.Drawing.Point(136, 17);
            this._lbDBServer.Name = "_lbDBServer";
            this._lbDBServer.Size = new System.Drawing.Size(113, 12);
            this._lbDBServer.TabIndex = 22;
            this._lbDBServer.Text = "XXX.XXX.XXX.XXX";
            // 
            // _bnDBConTest
            // 
            this._bnDBConTest.Location = new System.Drawing.Point(336, 14);
            this._bnDBConTest.Name = "_bnDBConTest";
            this._bnDBConTest.Size = new System.Drawing.Size(124, 95);
            this._bnDBConTest.TabIndex = 1;
            this._bnDBConTest.Text = "DB 연결테스트";
            this._bnDBConTest.UseVisualStyleBackColor = true;
            this._bnDBConTest.Click += new System.EventHandler(this.OnDBConTestClick);
            // 
            // label17
            // 
            this.label17.AllowDrop = true;
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label17.Location = new System.Drawing.Point(5, 91);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(106, 12);
            this.label17.TabIndex = 21;
            this.label17.Text = "포트(MSSQL전용)";
            // 
            // label5
            // 
            this.label5.AllowDrop = true;
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label5.Location = new System.Drawing.Point(5, 67);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(101, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "로그인 패스워드 :";
            // 
            // label6
            // 
            this.label6.AllowDrop = true;
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label6.Location = new System.Drawing.Point(5, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 12);
            this.label6.TabIndex = 19;
            this.label6.Text = "로그인 ID :";
            // 
            // label7
            // 
            this.label7.AllowDrop = true;
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label7.Location = new System.Drawing.Point(5, 17);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(117, 12);
            this.label7.TabIndex = 17;
            this.label7.Text = "데이터베이스 서버  :";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(18, 330);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(0, 12);
            this.label16.TabIndex = 30;
            // 
            // _lbVersion
            // 
            this._lbVersion.AutoSize = true;
            this._lbVersion.Location = new System.Drawing.Point(423, 529);
            this._lbVersion.Name = "_lbVersion";
            this._lbVersion.Size = new System.Drawing.Size(77, 12);
            this._lbVersion.TabIndex = 5;
            this._lbVersion.Text = "VER.X.X.X.X";
            // 
            // _bnSave
            // 
            this._bnSave.Location = new System.Drawing.Point(4, 493);
            this._bnSave.Name = "_bnSave";
            this._bnSave.Size = new System.Drawing.Size(164, 29);
            this._bnSave.TabIndex = 2;
            this._bnSave.Text = "저장";
            this._bnSave.Click += new System.EventHandler(this.OnSaveClick);
            // 
            // _bnClose
            // 
            this._bnClose.Location = new System.Drawing.Point(413, 493);
            this._bnClose.Name = "_bnClose";
            this._bnClose.Size = new System.Drawing.Size(90, 29);
            this._bnClose.TabIndex = 4;
            this._bnClose.Text = "닫기";
            this._bnClose.Click += new System.EventHandler(this.OnCloseClick);
            // 
            // _bnConnectTest
            // 
            this._bnConnectTest.Location = new System.Drawing.Point(174, 493);
            this._bnConnectTest.Name = "_bnConnectTest";
            this._bnConnectTest.Size = new System.Drawing.Size(233, 29);
            this._bnConnectTest.TabIndex = 3;
            this._bnConnectTest.Text = "데이타베이스 연결테스트";
            this._bnConnectTest.UseVisualStyleBackColor = true;
            this._bnConnectTest.Click += new System.EventHandler(this.OnConnectTestClick);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(15, 206);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(225, 12);
            this.label14.TabIndex = 6;
            this.label14.Text = "위해 만들어졌으며 무단사용을 금합니다.";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 186);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(261, 12);
            this.label13.TabIndex = 5;
            this.label13.Text = "* 본 프로그램은 (주)Example Corp 웹 패키지 배포를";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 270);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(271, 12);
            this.label12.TabIndex = 4;
            this.label12.Text = "All Program content is property of Example Corp.";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(4, 251);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(175, 12);
            this.label9.TabIndex = 3;
            this.label9.Text = "Copyright(c) by Example Corp. ";
            // 
            // btn_Create
            // 
            this.btn_Create.Location = new System.Drawing.Point(5, 130);
            this.btn_Create.Name = "btn_Create";
            this.btn_Create.Size = new System.Drawing.Size(266, 42);
            this.btn_Create.TabIndex = 2;
            this.btn_Create.Text = "데이터베이스 생성";
            this.btn_Create.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.btn_Server_Test);
            this.groupBox9.Controls.Add(this.txt_Server_Password);
            this.groupBox9.Controls.Add(this.label10);
            this.groupBox9.Controls.Add(this.txt_Server_ID);
            this.groupBox9.Controls.Add(this.label11);
            this.groupBox9.Controls.Add(this.txt_Server_Address);
            this.groupBox9.Controls.Add(this.label15);
            this.groupBox9.Location = new System.Drawing.Point(6, 6);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(266, 114);
            this.groupBox9.TabIndex = 0;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Server Configuration";
            // 
            // btn_Server_Test
            // 
            this.btn_Server_Test.Location = new System.Drawing.Point(175, 50);
            this.btn_Server_Test.Name = "btn_Server_Test";
            this.btn_Server_Test.Size = new System.Drawing.Size(84, 51);
            this.btn_Server_Test.TabIndex = 6;
            this.btn_Server_Test.Text = "Connection Test";
            this.btn_Server_Test.UseVisualStyleBackColor = true;
            // 
            // txt_Server_Password
            // 
            this.txt_Server_Password.Location = new System.Drawing.Point(84, 78);
            this.txt_Server_Password.Name = "txt_Server_Password";
            this.txt_Server_Password.Size = new System.Drawing.Size(85, 21);
            this.txt_Server_Password.TabIndex = 5;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 83);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(70, 12);
            this.label10.TabIndex = 4;
            this.label10.Text = "Password :";
            // 
            // txt_Server_ID
            // 
            this.txt_Server_ID.Location = new System.Drawing.Point(84, 50);
            this.txt_Server_ID.Name = "txt_Server_ID";
            this.txt_Server_ID.Size = new System.Drawing.Size(85, 21);
            this.txt_Server_ID.TabIndex = 3;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(7, 55);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(28, 12);
            this.label11.TabIndex = 2;
            this.label11.Text = "ID : ";
            // 
            // txt_Server_Address
            // 
            this.txt_Server_Address.Location = new System.Drawing.Point(85, 21);
            this.txt_Server_Address.Name = "txt_Server_Address";
            this.txt_Server_Address.Size = new System.Drawing.Size(175, 21);
            this.txt_Server_Address.TabIndex = 1;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 26);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(64, 12);
            this.label15.TabIndex = 0;
            this.label15.Text = "Address : ";
            // 
            // _notifyIcon
            // 
            this._notifyIcon.ContextMenuStrip = this._contextMenuStrip;
            this._notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("_notifyIcon.Icon")));
            this._notifyIcon.Text = "ERPU_Upgrade";
            this._notifyIcon.Visible = true;
            this._notifyIcon.DoubleClick += new System.EventHandler(this.OnNotifyIconDoubleClick);
            // 
            // _contextMenuStrip
            // 
            this._contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsActivate,
            this.toolStripMenuItem1,
            this._tsExit});
            this._contextMenuStrip.Name = "_contextMenuStrip";
            this._contextMenuStrip.Size = new System.Drawing.Size(123, 54);
            // 
            // _tsActivate
            // 
            this._tsActivate.Name = "_tsActivate";
            this._tsActivate.Size = new System.Drawing.Size(122, 22);
            this._tsActivate.Text = "창 활성화";
            this._tsActivate.Click += new System.EventHandler(this.OnContextMenuClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(119, 6);
            // 
            // _tsExit
            // 
            this._tsExit.Name = "_tsExit";
            this._tsExit.Size = new System.Drawing.Size(122, 22);
            this._tsExit.Text = "종료";
            this._tsExit.Click += new System.EventHandler(this.OnContextMenuClick);
            // 
            // _mainTimer
            // 
            this._mainTimer.Interval = 1000;
            this._mainTimer.Tick += new System.EventHandler(this.OnMainTimerTick);
            // 
            // _statusStrip
            // 
            this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsMessage,
            this.toolStripStatusLabel2});
            this._statusStrip.Location = new System.Drawing.Point(0, 549);
            this._statusStrip.Name = "_statusStrip";
            this._statusStrip.Size = new System.Drawing.Size(509, 22);
            this._statusStrip.TabIndex = 6;
            this._statusStrip.Text = "statusStrip1";
            // 
            // _tsMessage
            // 
            this._tsMessage.Name = "_tsMessage";
            this._tsMessage.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(494, 17);
            this.toolStripStatusLabel2.Spring = true;
            // 
            // _menuStrip
            // 
            this._menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsFile,
            this.편집EToolStripMenuItem,
            this.보기VToolStripMenuItem,
            this.도움말HToolStripMenuItem});
            this._menuStrip.Location = new System.Drawing.Point(0, 0);
            this._menuStrip.Name = "_menuStrip";
            this._menuStrip.Size = new System.Drawing.Size(509, 24);
            this._menuStrip.TabIndex = 0;
            this._menuStrip.Text = "menuStrip1";
            // 
            // _tsFile
            // 
            this._tsFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsClose});
            this._tsFile.Name = "_tsFile";
            this._tsFile.Size = new System.Drawing.Size(58, 20);
            this._tsFile.Text = "파일(&F)";
            // 
            // _tsClose
            // 
            this._tsClose.Name = "_tsClose";
            this._tsClose.Size = new System.Drawing.Size(94, 22);
            this._tsClose.Text = "닫기";
            this._tsClose.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // 편집EToolStripMenuItem
            // 
            this.편집EToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsProxyConfig,
            this._tsEmergencyUpdate,
            this._tsApply,
            this.toolStripMenuItem2,
            this._tsCreateCloudInfo});
            this.편집EToolStripMenuItem.Name = "편집EToolStripMenuItem";
            this.편집EToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.편집EToolStripMenuItem.Text = "편집(&E)";
            // 
            // _tsProxyConfig
            // 
            this._tsProxyConfig.Name = "_tsProxyConfig";
            this._tsProxyConfig.Size = new System.Drawing.Size(170, 22);
            this._tsProxyConfig.Text = "Proxy설정...";
            this._tsProxyConfig.Click += new System.EventHandler(this.OnProxyConfigClick);
            // 
            // _tsEmergencyUpdate
            // 
            this._tsEmergencyUpdate.Name = "_tsEmergencyUpdate";
            this._tsEmergencyUpdate.Size = new System.Drawing.Size(170, 22);
            this._tsEmergencyUpdate.Text = "긴급업데이트 실행";
            this._tsEmergencyUpdate.Click += new System.EventHandler(this.OnEmergencyUpdateClick);
            // 
            // _tsApply
            // 
            this._tsApply.Name = "_tsApply";
            this._tsApply.Size = new System.Drawing.Size(170, 22);
            this._tsApply.Text = "선반영 실행";
            this._tsApply.Click += new System.EventHandler(this.OnApplyClick);
            // 
            // 보기VToolStripMenuItem
            // 
            this.보기VToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsTrace,
            this._tsUpdateLog});
            this.보기VToolStripMenuItem.Name = "보기VToolStripMenuItem";
            this.보기VToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.보기VToolStripMenuItem.Text = "보기(&V)";
            // 
            // _tsTrace
            // 
            this._tsTrace.Name = "_tsTrace";
            this._tsTrace.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this._tsTrace.Size = new System.Drawing.Size(171, 22);
            this._tsTrace.Text = "TraceWindow";
            this._tsTrace.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // _tsUpdateLog
            // 
            this._tsUpdateLog.Name = "_tsUpdateLog";
            this._tsUpdateLog.Size = new System.Drawing.Size(171, 22);
            this._tsUpdateLog.Text = "업데이트로그...";
            this._tsUpdateLog.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // 도움말HToolStripMenuItem
            // 
            this.도움말HToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuAbout});
            this.도움말HToolStripMenuItem.Name = "도움말HToolStripMenuItem";
            this.도움말HToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
            this.도움말HToolStripMenuItem.Text = "도움말(&H)";
            // 
            // _mnuAbout
            // 
            this._mnuAbout.Name = "_mnuAbout";
            this._mnuAbout.Size = new System.Drawing.Size(196, 22);
            this._mnuAbout.Text = "ERPiU Upgrade 정보...";
            this._mnuAbout.Click += new System.EventHandler(this.OnMenuAboutClick);
            // 
            // _servicetimer
            // 
            this._servicetimer.Interval = 10000;
            this._servicetimer.Tick += new System.EventHandler(this.OnServiceTimerTick);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(167, 6);
            // 
            // _tsCreateCloudInfo
            // 
            this._tsCreateCloudInfo.Name = "_tsCreateCloudInfo";
            this._tsCreateCloudInfo.Size = new System.Drawing.Size(170, 22);
            this._tsCreateCloudInfo.Text = "Cloud 정보생성";
            this._tsCreateCloudInfo.Click += new System.EventHandler(this.OnCreateCloudInfoClick);
            // 
            // ERPU_Upgrade
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(509, 571);
            this.Controls.Add(this._lbVersion);
            this.Controls.Add(this._tabControl);
            this.Controls.Add(this._bnClose);
            this.Controls.Add(this._bnConnectTest);
            this.Controls.Add(this._bnSave);
            this.Controls.Add(this._statusStrip);
            this.Controls.Add(this._menuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this._menuStrip;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ERPU_Upgrade";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ERPiU Upgrade";
            this._tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this._contextMenuStrip.ResumeLayout(false);
            this._statusStrip.ResumeLayout(false);
            this._statusStrip.PerformLayout();
            this._menuStrip.ResumeLayout(false);
            this._menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
   }
}
