using System;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Data;

namespace BLL.com.dalbero.wf {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AccreditInfoSoap", Namespace="http://tempuri.org/")]
    public class AccreditInfo : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getAccreditInfoOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        public AccreditInfo() {
            this.Url = System.Configuration.ConfigurationManager.AppSettings["BLL_com_dalbero_wf_AccreditInfo"] ?? "http://wf.corp.example/info/accreditinfo.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event getAccreditInfoCompletedEventHandler getAccreditInfoCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/getAccreditInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet getAccreditInfo(string userid, string pwd, string empno, string empname) {
            object[] results = this.Invoke("getAccreditInfo", new object[] {
                        userid,
                        pwd,
                        empno,
                        empname});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BegingetAccreditInfo(string userid, string pwd, string empno, string empname, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAccreditInfo", new object[] {
                        userid,
                        pwd,
                        empno,
                        empname}, callback, asyncState);
        }
        
        public System.Data.DataSet EndgetAccreditInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void getAccreditInfoAsync(string userid, string pwd, string empno, string empname) {
            this.getAccreditInfoAsync(userid, pwd, empno, empname, null);
        }
        
        public void getAccreditInfoAsync(string userid, string pwd, string empno, string empname, object userState) {
            if ((this.getAccreditInfoOperationCompleted == null)) {
                this.getAccreditInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAccreditInfoOperationCompleted);
            }
            this.InvokeAsync("getAccreditInfo", new object[] {
                        userid,
                        pwd,
                        empno,
                        empname}, this.getAccreditInfoOperationCompleted, userState);
        }
        
        private void OngetAccreditInfoOperationCompleted(object arg) {
            if ((this.getAccreditInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAccreditInfoCompleted(this, new getAccreditInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getAccreditInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal getAccreditInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Data.DataSet Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Data.DataSet)(this.results[0]));
            }
        }
    }
    
}
