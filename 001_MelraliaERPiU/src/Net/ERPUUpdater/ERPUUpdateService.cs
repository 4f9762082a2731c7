/*
 * Acts as a SOAP client for the update web service. Each public method wraps one named operation:
 * it packs its arguments, in parameter order, into an object array for Invoke and casts element 0
 * of the reply to its return type. Calls are synchronous and block until the server answers or the
 * protocol throws. The exception is SetUpdaterLog, which also has an event-based asynchronous
 * form. That form lazily creates a completion callback, passes it to InvokeAsync, and wraps the
 * raw results in SetUpdaterLogCompletedEventArgs for the SetUpdaterLogCompleted event.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Melralia.ERPiU.Net.ERPUUpdater
{
    /// <summary>
    /// 업데이트 웹 서비스(ERPUUpdateService.asmx) 클라이언트 - 웹 참조 형식의 SOAP 1.1 프록시.
    /// 주소(Url)는 호출하는 쪽에서 지정한다.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "ERPUUpdateServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class ERPUUpdateService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Every SoapDocumentMethod attribute uses this value twice. The SOAPAction is this
        /// namespace followed by the operation name, and the request and response elements use the
        /// same namespace, so it must match the server's service namespace exactly.
        /// </summary>
        private const string NAMESPACE = "http://tempuri.org/";
        /// <summary>
        /// Stays null until the first SetUpdaterLogAsync call; that call creates it, and it is
        /// reused for every later async call.
        /// </summary>
        private SendOrPostCallback SetUpdaterLogOperationCompleted;

        public ERPUUpdateService()
        {
        }

        /// <summary>
        /// Raised when an async SetUpdaterLog finishes, through the synchronization context
        /// captured by InvokeAsync. A WinForms caller is therefore notified on its UI thread.
        /// </summary>
        public event SetUpdaterLogCompletedEventHandler SetUpdaterLogCompleted;

        [SoapDocumentMethod(NAMESPACE + "UseUpdateScheduleAndGetModuleInfo", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string UseUpdateScheduleAndGetModuleInfo(string certificate, bool useSchedule)
        {
            // The operation name passed to Invoke must equal the C# method name. The reply's first
            // element is cast to string, so a nil reply comes back as null.
            return (string)Invoke("UseUpdateScheduleAndGetModuleInfo", new object[] { certificate, useSchedule })[0];
        }

        [SoapDocumentMethod(NAMESPACE + "GetBiznoToSerial", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetBiznoToSerial(string biznoEnc)
        {
            // The argument is sent unchanged; any encoding of biznoEnc is the caller's
            // responsibility.
            return (string)Invoke("GetBiznoToSerial", new object[] { biznoEnc })[0];
        }

        [SoapDocumentMethod(NAMESPACE + "GetFileList", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetFileList(string module)
        {
            return (string)Invoke("GetFileList", new object[] { module })[0];
        }

        [SoapDocumentMethod(NAMESPACE + "UpdateServerInfo", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void UpdateServerInfo(string certificate, string memorySize, string osLang, bool is64Bit, string version, string csdVersion, string caption)
        {
            // Void operations ignore the reply. A SOAP fault from the server still surfaces as a
            // SoapException thrown by Invoke.
            Invoke("UpdateServerInfo", new object[] { certificate, memorySize, osLang, is64Bit, version, csdVersion, caption });
        }

        [SoapDocumentMethod(NAMESPACE + "InsertNewUpdateLog", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void InsertNewUpdateLog(string certificate, int updateType, string clientName, int updateCount, string version, string updateTime, string temp1, string temp2, string temp3)
        {
            // updateType and updateTime go over the wire as a plain int and a preformatted string,
            // so the server receives no enum or DateTime.
            Invoke("InsertNewUpdateLog", new object[] { certificate, updateType, clientName, updateCount, version, updateTime, temp1, temp2, temp3 });
        }

        [SoapDocumentMethod(NAMESPACE + "InsertReadyLog", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void InsertReadyLog(string certificate, int eventType, string clientName, string temp1, string temp2, string temp3)
        {
            Invoke("InsertReadyLog", new object[] { certificate, eventType, clientName, temp1, temp2, temp3 });
        }

        [SoapDocumentMethod(NAMESPACE + "InsertUpdateError", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void InsertUpdateError(string certificate, string error, string clientName, string temp1, string temp2, string temp3)
        {
            Invoke("InsertUpdateError", new object[] { certificate, error, clientName, temp1, temp2, temp3 });
        }

        [SoapDocumentMethod(NAMESPACE + "InsertServerKey", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void InsertServerKey(string certificate, string serverKey, string clientName, string temp1, string temp2, string temp3)
        {
            Invoke("InsertServerKey", new object[] { certificate, serverKey, clientName, temp1, temp2, temp3 });
        }

        [SoapDocumentMethod(NAMESPACE + "InsertDBInfo", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void InsertDBInfo(string certificate, string clientName, string dbInfo, int dbType)
        {
            // dbType is sent as an int, so its meaning depends on the int the caller passes.
            Invoke("InsertDBInfo", new object[] { certificate, clientName, dbInfo, dbType });
        }

        [SoapDocumentMethod(NAMESPACE + "GetCustomFileExceptMyCompany", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string[] GetCustomFileExceptMyCompany(string certificate)
        {
            // The reply is cast straight to string[], with no copying or filtering here.
            return (string[])Invoke("GetCustomFileExceptMyCompany", new object[] { certificate })[0];
        }

        [SoapDocumentMethod(NAMESPACE + "GetMyFirstApply", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string[] GetMyFirstApply(string certificate)
        {
            return (string[])Invoke("GetMyFirstApply", new object[] { certificate })[0];
        }

        [SoapDocumentMethod(NAMESPACE + "BringClientInfomation", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void BringClientInfomation(string certificate, string information)
        {
            Invoke("BringClientInfomation", new object[] { certificate, information });
        }

        [SoapDocumentMethod(NAMESPACE + "ReportCustomerImage", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void ReportCustomerImage(string certificate)
        {
            Invoke("ReportCustomerImage", new object[] { certificate });
        }

        [SoapDocumentMethod(NAMESPACE + "CanMenuInsert", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool CanMenuInsert(string certificate)
        {
            // Unboxes the server's boolean answer from element 0 of the reply.
            return (bool)Invoke("CanMenuInsert", new object[] { certificate })[0];
        }

        [SoapDocumentMethod(NAMESPACE + "InsertMenu", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void InsertMenu(string certificate, string menuXml)
        {
            Invoke("InsertMenu", new object[] { certificate, menuXml });
        }

        [SoapDocumentMethod(NAMESPACE + "SetUpdaterLog", RequestNamespace = NAMESPACE, ResponseNamespace = NAMESPACE, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool SetUpdaterLog(string certificate, bool isAuto, string clientName, int updateCount, string version, string temp1, string temp2, string temp3)
        {
            // This synchronous form blocks the calling thread until the boolean answer arrives.
            return (bool)Invoke("SetUpdaterLog", new object[] { certificate, isAuto, clientName, updateCount, version, temp1, temp2, temp3 })[0];
        }

        public void SetUpdaterLogAsync(string certificate, bool isAuto, string clientName, int updateCount, string version, string temp1, string temp2, string temp3)
        {
            // Convenience overload that sends a null userState.
            SetUpdaterLogAsync(certificate, isAuto, clientName, updateCount, version, temp1, temp2, temp3, null);
        }

        public void SetUpdaterLogAsync(string certificate, bool isAuto, string clientName, int updateCount, string version, string temp1, string temp2, string temp3, object userState)
        {
            // Created once on first use, so every later async call reuses the same delegate.
            if (SetUpdaterLogOperationCompleted == null)
                SetUpdaterLogOperationCompleted = new SendOrPostCallback(OnSetUpdaterLogOperationCompleted);
            InvokeAsync("SetUpdaterLog", new object[] { certificate, isAuto, clientName, updateCount, version, temp1, temp2, temp3 },
                        SetUpdaterLogOperationCompleted, userState);
        }

        /// <summary>
        /// arg is the InvokeCompletedEventArgs built by the protocol. When no handler is attached,
        /// the result and any error are not observed.
        /// </summary>
        private void OnSetUpdaterLogOperationCompleted(object arg)
        {
            if (SetUpdaterLogCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                // Forwards results, error, cancel flag and userState unchanged; reading Result
                // performs the conversion.
                SetUpdaterLogCompleted(this, new SetUpdaterLogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    public delegate void SetUpdaterLogCompletedEventHandler(object sender, SetUpdaterLogCompletedEventArgs e);

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class SetUpdaterLogCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Raw reply values from Invoke; element 0 holds the boolean answer.
        /// </summary>
        private readonly object[] results;

        internal SetUpdaterLogCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            get
            {
                // Throws before results is touched. If the call failed, the stored error is thrown
                // wrapped in TargetInvocationException; if it was cancelled,
                // InvalidOperationException is thrown.
                RaiseExceptionIfNecessary();
                return (bool)results[0];
            }
        }
    }
}
