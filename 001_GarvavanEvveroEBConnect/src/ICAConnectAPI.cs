namespace Garvavan.Evvero.EBConnect {
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ICAConnectAPI
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ICAConnectAPI
    {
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
        /// Mode
        /// </summary>
        string Mode { get; }
        /// <summary>
        /// TrAuth2dCode
        /// </summary>
        byte[] TrAuth2dCode { get; }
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
        /// ActivateToken
        /// </summary>
        void ActivateToken([Optional] object requestCd, [Optional] object tokenSerialNumber, [Optional] object tokenAuthCd, [Optional] object authNumber);
        /// <summary>
        /// ShareToken
        /// </summary>
        void ShareToken([Optional] object requestCd, [Optional] object tokenSerialNumber, [Optional] object authNumber);
        /// <summary>
        /// Close
        /// </summary>
        bool Close();
    }
}
