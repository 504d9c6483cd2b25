namespace Garvavan.Evvero.EBConnect {
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// IEBConnectAPI
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IEBConnectAPI
    {
        /// <summary>
        /// Created
        /// </summary>
        string Created { get; }
        /// <summary>
        /// Online
        /// </summary>
        short Online { get; }
        /// <summary>
        /// ResultCode
        /// </summary>
        string ResultCode { get; }
        /// <summary>
        /// ResultMessage
        /// </summary>
        string ResultMessage { get; }
        /// <summary>
        /// ReceivedRecord
        /// </summary>
        short ReceivedRecord { get; }
        /// <summary>
        /// ServerVersion
        /// </summary>
        string ServerVersion { get; }
        /// <summary>
        /// ItemDelimitter
        /// </summary>
        short ItemDelimitter { get; set; }
        /// <summary>
        /// DoubleQuotation
        /// </summary>
        short DoubleQuotation { get; set; }
        /// <summary>
        /// ItemTitle
        /// </summary>
        short ItemTitle { get; set; }
        /// <summary>
        /// ItemAttribute
        /// </summary>
        short ItemAttribute { get; set; }
        /// <summary>
        /// ItemLength
        /// </summary>
        short ItemLength { get; set; }
        /// <summary>
        /// ClientVersion
        /// </summary>
        string ClientVersion { get; set; }
        /// <summary>
        /// TermType
        /// </summary>
        string TermType { get; set; }
        /// <summary>
        /// Mode
        /// </summary>
        string Mode { get; }
        /// <summary>
        /// BankCode
        /// </summary>
        string BankCode { get; set; }
        /// <summary>
        /// BranchCode
        /// </summary>
        string BranchCode { get; set; }
        /// <summary>
        /// AccountNo
        /// </summary>
        string AccountNo { get; set; }
        /// <summary>
        /// CustomerNo
        /// </summary>
        string CustomerNo { get; set; }
        /// <summary>
        /// Password
        /// </summary>
        string Password { set; }
        /// <summary>
        /// ServiceCode
        /// </summary>
        string ServiceCode { get; set; }
        /// <summary>
        /// BankName
        /// </summary>
        string BankName { get; }
        /// <summary>
        /// BankServiceName
        /// </summary>
        string BankServiceName { get; }
        /// <summary>
        /// NoType
        /// </summary>
        short NoType { get; }
        /// <summary>
        /// EndingMessage
        /// </summary>
        string EndingMessage { get; }
        /// <summary>
        /// EndingReasonCode
        /// </summary>
        string EndingReasonCode { get; }
        /// <summary>
        /// FileDLStatus
        /// </summary>
        short FileDLStatus { get; }
        /// <summary>
        /// TransactionDate
        /// </summary>
        string TransactionDate { get; }
        /// <summary>
        /// ContentCode
        /// </summary>
        string ContentCode { get; set; }
        /// <summary>
        /// MultiTransferNoType
        /// </summary>
        short MultiTransferNoType { get; }
        /// <summary>
        /// ConsignorNo
        /// </summary>
        string ConsignorNo { get; set; }
        /// <summary>
        /// TransferClientCode
        /// </summary>
        string TransferClientCode { get; set; }
        /// <summary>
        /// Guidance1
        /// </summary>
        string Guidance1 { get; }
        /// <summary>
        /// Guidance2
        /// </summary>
        string Guidance2 { get; }
        /// <summary>
        /// AccountChange
        /// </summary>
        string AccountChange { get; }
        /// <summary>
        /// ToAccountChange
        /// </summary>
        string ToAccountChange { get; }
        /// <summary>
        /// AccessPointNo
        /// </summary>
        string AccessPointNo { get; set; }
        /// <summary>
        /// PRMessage
        /// </summary>
        string PRMessage { get; }
        /// <summary>
        /// AnserTransactionStatus
        /// </summary>
        short AnserTransactionStatus { get; set; }
        /// <summary>
        /// TrAuth2dCode
        /// </summary>
        byte[] TrAuth2dCode { get; }
        /// <summary>
        /// Execute
        /// </summary>
        void Execute([Optional] object filePath, [Optional] object param01, [Optional] object param02, [Optional] object param03, [Optional] object param04, [Optional] object param05, [Optional] object param06, [Optional] object param07, [Optional] object param08, [Optional] object param09, [Optional] object param10, [Optional] object param11, [Optional] object param12, [Optional] object param13, [Optional] object param14, [Optional] object param15, [Optional] object param16, [Optional] object param17, [Optional] object param18, [Optional] object param19, [Optional] object param20, [Optional] object param21, [Optional] object param22, [Optional] object param23, [Optional] object param24, [Optional] object param25, [Optional] object param26, [Optional] object param27, [Optional] object param28, [Optional] object param29, [Optional] object param30, [Optional] object param31, [Optional] object param32, [Optional] object param33, [Optional] object param34, [Optional] object param35, [Optional] object param36, [Optional] object param37, [Optional] object param38, [Optional] object param39, [Optional] object param40, [Optional] object param41, [Optional] object param42, [Optional] object param43, [Optional] object param44, [Optional] object param45, [Optional] object param46, [Optional] object param47, [Optional] object param48, [Optional] object param49, [Optional] object param50, [Optional] object param51, [Optional] object param52, [Optional] object param53, [Optional] object param54, [Optional] object param55, [Optional] object param56, [Optional] object param57, [Optional] object param58, [Optional] object param59, [Optional] object param60, [Optional] object param61, [Optional] object param62, [Optional] object param63, [Optional] object param64, [Optional] object param65, [Optional] object param66, [Optional] object param67, [Optional] object param68, [Optional] object param69, [Optional] object param70, [Optional] object param71, [Optional] object param72, [Optional] object param73, [Optional] object param74, [Optional] object param75, [Optional] object param76, [Optional] object param77, [Optional] object param78, [Optional] object param79, [Optional] object param80, [Optional] object param81, [Optional] object param82, [Optional] object param83, [Optional] object param84, [Optional] object param85, [Optional] object param86, [Optional] object param87, [Optional] object param88, [Optional] object param89, [Optional] object param90, [Optional] object param91, [Optional] object param92, [Optional] object param93, [Optional] object param94, [Optional] object param95, [Optional] object param96, [Optional] object param97, [Optional] object param98, [Optional] object param99);
        /// <summary>
        /// Cancel
        /// </summary>
        void Cancel();
        /// <summary>
        /// Confirm
        /// </summary>
        void Confirm([Optional] object filePath, [Optional] object choicesNo, [Optional] object inputData1, [Optional] object inputData2, [Optional] object inputData3);
        /// <summary>
        /// Claim
        /// </summary>
        void Claim([Optional] object filePath);
        /// <summary>
        /// CheckPointClear
        /// </summary>
        void CheckPointClear([Optional] object filePath);
        /// <summary>
        /// GetServiceList
        /// </summary>
        void GetServiceList([Optional] object filePath);
        /// <summary>
        /// GetInputItemList
        /// </summary>
        void GetInputItemList([Optional] object filePath);
        /// <summary>
        /// GetAccessPointInfo
        /// </summary>
        void GetAccessPointInfo([Optional] object filePath1, [Optional] object filePath2, [Optional] object filePath3, [Optional] object filePath4, [Optional] object filePath5, [Optional] object filePath6, [Optional] object filePath7, [Optional] object filePath8);
        /// <summary>
        /// GetMenuInfo
        /// </summary>
        void GetMenuInfo([Optional] object filePath);
        /// <summary>
        /// GetCheckPointList
        /// </summary>
        void GetCheckPointList([Optional] object filePath);
        /// <summary>
        /// ExecuteZ
        /// </summary>
        int ExecuteZ(ref byte[] tcb);
        /// <summary>
        /// CheckPointZ
        /// </summary>
        void CheckPointZ([Optional] object control, [Optional] object centerCd, [Optional] object filePath);
        /// <summary>
        /// ManageURI
        /// </summary>
        void ManageURI([Optional] object control, [Optional] object filePath, [Optional] object accessMethod);
        /// <summary>
        /// ManageClientCert
        /// </summary>
        void ManageClientCert([Optional] object control, [Optional] object filePath1, [Optional] object filePath2, [Optional] object certSerialNo1, [Optional] object certSerialNo2, [Optional] object certSerialNo3);
        /// <summary>
        /// GetClientCert
        /// </summary>
        void GetClientCert([Optional] object requestCd, [Optional] object nickname, [Optional] object companyId, [Optional] object certId, [Optional] object certPass, [Optional] object passPhrase, [Optional] object certSerialNo, [Optional] object filePath);
        /// <summary>
        /// GetBankList
        /// </summary>
        void GetBankList([Optional] object filePath);
        /// <summary>
        /// GetResultZ
        /// </summary>
        int GetResultZ(ref byte[] grb);
        /// <summary>
        /// Close
        /// </summary>
        bool Close();
        /// <summary>
        /// ConfirmZ
        /// </summary>
        int ConfirmZ(ref byte[] tcb, [Optional] object choicesNo, [Optional] object trAuthNumber);
        /// <summary>
        /// ActivateToken
        /// </summary>
        void ActivateToken([Optional] object requestCd, [Optional] object tokenSerialNumber, [Optional] object tokenAuthCd, [Optional] object authNumber);
        /// <summary>
        /// ShareToken
        /// </summary>
        void ShareToken([Optional] object requestCd, [Optional] object tokenSerialNumber, [Optional] object authNumber);
    }
}
