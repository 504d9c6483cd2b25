namespace Garvavan.Evvero.EBConnect.WebReferences {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.BrowsableAttribute(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Web.Services.WebServiceBindingAttribute(Name="ebsrvSoapBinding", Namespace="http://localhost:7001/EBS2/ONLINE/ebsrv")]
    public class EbsrvService : Microsoft.Web.Services3.WebServicesClientProtocol {

        private System.Threading.SendOrPostCallback balanceOperationCompleted;
        private System.Threading.SendOrPostCallback detailsOperationCompleted;
        private System.Threading.SendOrPostCallback transferOperationCompleted;
        private System.Threading.SendOrPostCallback transferResultOperationCompleted;
        private System.Threading.SendOrPostCallback multiTransferOperationCompleted;
        private System.Threading.SendOrPostCallback multiTransferResultOperationCompleted;
        private System.Threading.SendOrPostCallback fileTransmitOperationCompleted;
        private System.Threading.SendOrPostCallback downloadOperationCompleted;
        private System.Threading.SendOrPostCallback cancelOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public EbsrvService() {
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
        
        public event balanceCompletedEventHandler balanceCompleted;
        
        public event detailsCompletedEventHandler detailsCompleted;
        
        public event transferCompletedEventHandler transferCompleted;
        
        public event transferResultCompletedEventHandler transferResultCompleted;
        
        public event multiTransferCompletedEventHandler multiTransferCompleted;
        
        public event multiTransferResultCompletedEventHandler multiTransferResultCompleted;
        
        public event fileTransmitCompletedEventHandler fileTransmitCompleted;
        
        public event downloadCompletedEventHandler downloadCompleted;
        
        public event cancelCompletedEventHandler cancelCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("balance", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("balanceResponse", Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
        public BalanceResponse balance([System.Xml.Serialization.XmlElementAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")] BalanceRequest balanceRequest) {
            object[] results = this.Invoke("balance", new object[] {
                        balanceRequest});
            return ((BalanceResponse)(results[0]));
        }
        
        public System.IAsyncResult Beginbalance(BalanceRequest balanceRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("balance", new object[] {
                        balanceRequest}, callback, asyncState);
        }
        
        public BalanceResponse Endbalance(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BalanceResponse)(results[0]));
        }
        
        public void balanceAsync(BalanceRequest balanceRequest) {
            this.balanceAsync(balanceRequest, null);
        }
        
        public void balanceAsync(BalanceRequest balanceRequest, object userState) {
            if ((this.balanceOperationCompleted == null)) {
                this.balanceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnbalanceOperationCompleted);
            }
            this.InvokeAsync("balance", new object[] {
                        balanceRequest}, this.balanceOperationCompleted, userState);
        }
        
        private void OnbalanceOperationCompleted(object arg) {
            if ((this.balanceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.balanceCompleted(this, new balanceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("details", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("detailsResponse", Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
        public DetailsResponse details([System.Xml.Serialization.XmlElementAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")] DetailsRequest detailsRequest) {
            object[] results = this.Invoke("details", new object[] {
                        detailsRequest});
            return ((DetailsResponse)(results[0]));
        }
        
        public System.IAsyncResult Begindetails(DetailsRequest detailsRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("details", new object[] {
                        detailsRequest}, callback, asyncState);
        }
        
        public DetailsResponse Enddetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DetailsResponse)(results[0]));
        }
        
        public void detailsAsync(DetailsRequest detailsRequest) {
            this.detailsAsync(detailsRequest, null);
        }
        
        public void detailsAsync(DetailsRequest detailsRequest, object userState) {
            if ((this.detailsOperationCompleted == null)) {
                this.detailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OndetailsOperationCompleted);
            }
            this.InvokeAsync("details", new object[] {
                        detailsRequest}, this.detailsOperationCompleted, userState);
        }
        
        private void OndetailsOperationCompleted(object arg) {
            if ((this.detailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.detailsCompleted(this, new detailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("transfer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("transferResponse", Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
        public TransferResponse transfer([System.Xml.Serialization.XmlElementAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")] TransferRequest transferRequest) {
            object[] results = this.Invoke("transfer", new object[] {
                        transferRequest});
            return ((TransferResponse)(results[0]));
        }
        
        public System.IAsyncResult Begintransfer(TransferRequest transferRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("transfer", new object[] {
                        transferRequest}, callback, asyncState);
        }
        
        public TransferResponse Endtransfer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferResponse)(results[0]));
        }
        
        public void transferAsync(TransferRequest transferRequest) {
            this.transferAsync(transferRequest, null);
        }
        
        public void transferAsync(TransferRequest transferRequest, object userState) {
            if ((this.transferOperationCompleted == null)) {
                this.transferOperationCompleted = new System.Threading.SendOrPostCallback(this.OntransferOperationCompleted);
            }
            this.InvokeAsync("transfer", new object[] {
                        transferRequest}, this.transferOperationCompleted, userState);
        }
        
        private void OntransferOperationCompleted(object arg) {
            if ((this.transferCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.transferCompleted(this, new transferCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("transferResult", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("transferResultResponse", Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
        public TransferResultResponse transferResult([System.Xml.Serialization.XmlElementAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")] TransferResultRequest transferResultRequest) {
            object[] results = this.Invoke("transferResult", new object[] {
                        transferResultRequest});
            return ((TransferResultResponse)(results[0]));
        }
        
        public System.IAsyncResult BegintransferResult(TransferResultRequest transferResultRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("transferResult", new object[] {
                        transferResultRequest}, callback, asyncState);
        }
        
        public TransferResultResponse EndtransferResult(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TransferResultResponse)(results[0]));
        }
        
        public void transferResultAsync(TransferResultRequest transferResultRequest) {
            this.transferResultAsync(transferResultRequest, null);
        }
        
        public void transferResultAsync(TransferResultRequest transferResultRequest, object userState) {
            if ((this.transferResultOperationCompleted == null)) {
                this.transferResultOperationCompleted = new System.Threading.SendOrPostCallback(this.OntransferResultOperationCompleted);
            }
            this.InvokeAsync("transferResult", new object[] {
                        transferResultRequest}, this.transferResultOperationCompleted, userState);
        }
        
        private void OntransferResultOperationCompleted(object arg) {
            if ((this.transferResultCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.transferResultCompleted(this, new transferResultCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("multiTransfer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("multiTransferResponse", Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
        public MultiTransferResponse multiTransfer([System.Xml.Serialization.XmlElementAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")] MultiTransferRequest multiTransferRequest) {
            object[] results = this.Invoke("multiTransfer", new object[] {
                        multiTransferRequest});
            return ((MultiTransferResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginmultiTransfer(MultiTransferRequest multiTransferRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("multiTransfer", new object[] {
                        multiTransferRequest}, callback, asyncState);
        }
        
        public MultiTransferResponse EndmultiTransfer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiTransferResponse)(results[0]));
        }
        
        public void multiTransferAsync(MultiTransferRequest multiTransferRequest) {
            this.multiTransferAsync(multiTransferRequest, null);
        }
        
        public void multiTransferAsync(MultiTransferRequest multiTransferRequest, object userState) {
            if ((this.multiTransferOperationCompleted == null)) {
                this.multiTransferOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmultiTransferOperationCompleted);
            }
            this.InvokeAsync("multiTransfer", new object[] {
                        multiTransferRequest}, this.multiTransferOperationCompleted, userState);
        }
        
        private void OnmultiTransferOperationCompleted(object arg) {
            if ((this.multiTransferCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.multiTransferCompleted(this, new multiTransferCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("multiTransferResult", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("multiTransferResultResponse", Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
        public MultiTransferResultResponse multiTransferResult([System.Xml.Serialization.XmlElementAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")] MultiTransferResultRequest multiTransferResultRequest) {
            object[] results = this.Invoke("multiTransferResult", new object[] {
                        multiTransferResultRequest});
            return ((MultiTransferResultResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginmultiTransferResult(MultiTransferResultRequest multiTransferResultRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("multiTransferResult", new object[] {
                        multiTransferResultRequest}, callback, asyncState);
        }
        
        public MultiTransferResultResponse EndmultiTransferResult(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MultiTransferResultResponse)(results[0]));
        }
        
        public void multiTransferResultAsync(MultiTransferResultRequest multiTransferResultRequest) {
            this.multiTransferResultAsync(multiTransferResultRequest, null);
        }
        
        public void multiTransferResultAsync(MultiTransferResultRequest multiTransferResultRequest, object userState) {
            if ((this.multiTransferResultOperationCompleted == null)) {
                this.multiTransferResultOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmultiTransferResultOperationCompleted);
            }
            this.InvokeAsync("multiTransferResult", new object[] {
                        multiTransferResultRequest}, this.multiTransferResultOperationCompleted, userState);
        }
        
        private void OnmultiTransferResultOperationCompleted(object arg) {
            if ((this.multiTransferResultCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.multiTransferResultCompleted(this, new multiTransferResultCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("fileTransmit", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("fileTransmitResponse", Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
        public FileTransmitResponse fileTransmit([System.Xml.Serialization.XmlElementAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")] FileTransmitRequest fileTransmitRequest) {
            object[] results = this.Invoke("fileTransmit", new object[] {
                        fileTransmitRequest});
            return ((FileTransmitResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginfileTransmit(FileTransmitRequest fileTransmitRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("fileTransmit", new object[] {
                        fileTransmitRequest}, callback, asyncState);
        }
        
        public FileTransmitResponse EndfileTransmit(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((FileTransmitResponse)(results[0]));
        }
        
        public void fileTransmitAsync(FileTransmitRequest fileTransmitRequest) {
            this.fileTransmitAsync(fileTransmitRequest, null);
        }
        
        public void fileTransmitAsync(FileTransmitRequest fileTransmitRequest, object userState) {
            if ((this.fileTransmitOperationCompleted == null)) {
                this.fileTransmitOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfileTransmitOperationCompleted);
            }
            this.InvokeAsync("fileTransmit", new object[] {
                        fileTransmitRequest}, this.fileTransmitOperationCompleted, userState);
        }
        
        private void OnfileTransmitOperationCompleted(object arg) {
            if ((this.fileTransmitCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.fileTransmitCompleted(this, new fileTransmitCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("download", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("downloadResponse", Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
        public DownloadResponse download([System.Xml.Serialization.XmlElementAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")] DownloadRequest downloadRequest) {
            object[] results = this.Invoke("download", new object[] {
                        downloadRequest});
            return ((DownloadResponse)(results[0]));
        }
        
        public System.IAsyncResult Begindownload(DownloadRequest downloadRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("download", new object[] {
                        downloadRequest}, callback, asyncState);
        }
        
        public DownloadResponse Enddownload(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DownloadResponse)(results[0]));
        }
        
        public void downloadAsync(DownloadRequest downloadRequest) {
            this.downloadAsync(downloadRequest, null);
        }
        
        public void downloadAsync(DownloadRequest downloadRequest, object userState) {
            if ((this.downloadOperationCompleted == null)) {
                this.downloadOperationCompleted = new System.Threading.SendOrPostCallback(this.OndownloadOperationCompleted);
            }
            this.InvokeAsync("download", new object[] {
                        downloadRequest}, this.downloadOperationCompleted, userState);
        }
        
        private void OndownloadOperationCompleted(object arg) {
            if ((this.downloadCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.downloadCompleted(this, new downloadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("cancel", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("cancelResponse", Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")]
        public CancelResponse cancel([System.Xml.Serialization.XmlElementAttribute(Namespace="http://version020.api.ebsrv.anser.nttdata.co.jp")] CancelRequest cancelRequest) {
            object[] results = this.Invoke("cancel", new object[] {
                        cancelRequest});
            return ((CancelResponse)(results[0]));
        }
        
        public System.IAsyncResult Begincancel(CancelRequest cancelRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("cancel", new object[] {
                        cancelRequest}, callback, asyncState);
        }
        
        public CancelResponse Endcancel(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CancelResponse)(results[0]));
        }
        
        public void cancelAsync(CancelRequest cancelRequest) {
            this.cancelAsync(cancelRequest, null);
        }
        
        public void cancelAsync(CancelRequest cancelRequest, object userState) {
            if ((this.cancelOperationCompleted == null)) {
                this.cancelOperationCompleted = new System.Threading.SendOrPostCallback(this.OncancelOperationCompleted);
            }
            this.InvokeAsync("cancel", new object[] {
                        cancelRequest}, this.cancelOperationCompleted, userState);
        }
        
        private void OncancelOperationCompleted(object arg) {
            if ((this.cancelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.cancelCompleted(this, new cancelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
}
