/*
 * Builds a fixed table from an error cause key to the eight-digit result code returned for it,
 * filled entirely in the constructor through Hashtable.Add. A key is a cause name, optionally
 * followed by an underscore and detail parts such as a web error name, a TLS or chain status name,
 * an HTTP status as text, a SOAP fault text, or a client API method name taken from
 * ClientApiMethod. Several causes have both suffixed entries and a bare entry of their own. Keys
 * must be unique, since Hashtable.Add throws on a repeated key, while codes may repeat.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Garvavan.Evvero.EBConnect.ClientApi;

namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
    /// <summary>
    /// 例外結果コードマッパークラス
    /// </summary>
    internal class ExResultCdMapper : Hashtable
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExResultCdMapper()
        {
            // キー：発生原因
            // 　①：任意の発生源名
            // 　②：「_(半角アンダースコア)」
            // 　③：詳細・原因情報(任意)

            // バリュー：返却のエラーコード

            // ////////////////////////////////////////////////////
            // クライアント証明書設定処理 (最初にキー定義)
            // ////////////////////////////////////////////////////
            Add( EC_CLIENT_CERT_SETTING, "14000003" );

            // ////////////////////////////////////////////////////
            // URI設定処理 (2番目にキー定義)
            // ////////////////////////////////////////////////////
            Add( EC_URI_SETTING, "14000004" );

            // ////////////////////////////////////////////////////
            // SOAP-XMLレスポンス異常
            // ////////////////////////////////////////////////////
            Add( EC_ILLEGAL_RESPONSE, "14000005" );

            // ////////////////////////////////////////////////////
            // クライアント証明書セットアップ
            // ////////////////////////////////////////////////////
            Add( EC_NO_SUCH_CLIENT_CERT, "14000006" );
            // Both certificate causes also appear below joined with GetClientCert, ActivateToken
            // and ShareToken, and those longer keys carry different codes, so these bare entries
            // match only a key with no suffix.
            Add( EC_CLIENT_CERT_EXPIRED, "14000007" );

            // ////////////////////////////////////////////////////
            // 致命的な内部エラー
            // ////////////////////////////////////////////////////
            Add( EC_FATAL_APPLICATION, "14000999" );

            // ////////////////////////////////////////////////////
            // WEB-例外
            // ////////////////////////////////////////////////////
            Add( EC_WEB_COMMON + "_" + WEB_ERR_TIMEOUT, "17000001" );
            // Example: EC_WEB_COMMON + "_" + WEB_ERR_NAME_RESOLUTION_FAILURE builds
            // "WebCommon_NameResolutionFailure", which maps to 17000002; matching is exact and
            // case-sensitive, because Hashtable compares string keys with String.Equals.
            Add( EC_WEB_COMMON + "_" + WEB_ERR_NAME_RESOLUTION_FAILURE, "17000002" );
            // The bare "WebCommon" key is distinct from the suffixed ones and gives 17009999 for a
            // key that is just the cause name; the same ...9999 ending closes the
            // server-authentication, HTTP and SOAP groups below.
            Add( EC_WEB_COMMON, "17009999" );

            // ////////////////////////////////////////////////////
            // サーバ認証
            // ////////////////////////////////////////////////////
            Add( EC_SERVER_AUTHENTICATION + "_" + SslPolicyErrors.RemoteCertificateNotAvailable.ToString(), "17010101" );
            // Enum ToString on a single defined value yields its member name, so this key is
            // "ServerAuthentication_RemoteCertificateNotAvailable"; the two SslPolicyErrors
            // entries take 17010101 and 17010201, and the chain status entries follow as 17010301
            // to 17010322.
            Add( EC_SERVER_AUTHENTICATION + "_" + SslPolicyErrors.RemoteCertificateNameMismatch.ToString(), "17010201" );
            // X509ChainStatusFlags is a flags enumeration: a value combining several flags formats
            // as comma-separated names such as "NotTimeValid, Revoked", which matches none of
            // these keys, so each key here stands for exactly one flag.
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.NotTimeValid.ToString(), "17010301" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.NotTimeNested.ToString(), "17010302" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.Revoked.ToString(), "17010303" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.NotSignatureValid.ToString(), "17010304" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.NotValidForUsage.ToString(), "17010305" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.UntrustedRoot.ToString(), "17010306" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.RevocationStatusUnknown.ToString(), "17010307" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.Cyclic.ToString(), "17010308" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.InvalidExtension.ToString(), "17010309" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.InvalidPolicyConstraints.ToString(), "17010310" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.InvalidBasicConstraints.ToString(), "17010311" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.InvalidNameConstraints.ToString(), "17010312" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.HasNotSupportedNameConstraint.ToString(), "17010313" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.HasNotDefinedNameConstraint.ToString(), "17010314" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.HasNotPermittedNameConstraint.ToString(), "17010315" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.HasExcludedNameConstraint.ToString(), "17010316" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.PartialChain.ToString(), "17010317" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.CtlNotTimeValid.ToString(), "17010318" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.CtlNotSignatureValid.ToString(), "17010319" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.CtlNotValidForUsage.ToString(), "17010320" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.OfflineRevocation.ToString(), "17010321" );
            Add( EC_SERVER_AUTHENTICATION + "_" + X509ChainStatusFlags.NoIssuanceChainPolicy.ToString(), "17010322" );
            // Bare server-authentication key with 17019999, kept apart from the suffixed keys
            // above.
            Add( EC_SERVER_AUTHENTICATION, "17019999" );

            // ////////////////////////////////////////////////////
            // HTTP-例外
            // ////////////////////////////////////////////////////
            Add( EC_HTTP_CONNECTION + "_" + HTE_BAD_REQUEST, "17020400" );
            // HTTP keys join the cause with the status as text, e.g. "HttpConnection_401", and the
            // last three digits of each result code repeat that status, so 401 gives 17020401 and
            // 510 gives 17020510.
            Add( EC_HTTP_CONNECTION + "_" + HTE_UNAUTHORIZED, "17020401" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_FORBIDDEN, "17020403" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_NOT_FOUND, "17020404" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_METHOD_NOT_ALLOWED, "17020405" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_NOT_ACCEPTABLE, "17020406" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_PROXY_AUTHENTICATION_REQUIRED, "17020407" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_REQUEST_TIMEOUT, "17020408" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_CONFLICT, "17020409" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_GONE, "17020410" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_LENGTH_REQUIRED, "17020411" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_PRECONDITION_FAILED, "17020412" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_REQUEST_ENTITY_TOO_LARGE, "17020413" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_REQUEST_URI_TOO_LONG, "17020414" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_UNSUPPORTED_MEDIA_TYPE, "17020415" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_REQUESTED_RANGE_NOT_SATISFIABL, "17020416" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_EXPECTATION_FAILED, "17020417" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_IM_A_TEAPOT, "17020418" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_UNPROCESSABLE_ENTITY, "17020422" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_LOCKED, "17020423" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_FAILED_DEPENDENCY, "17020424" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_UPGRADE_REQUIRED, "17020426" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_INTERNAL_SERVER_ERROR, "17020500" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_NOT_IMPLEMENTED, "17020501" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_BAD_GATEWAY, "17020502" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_SERVICE_UNAVAILABLE, "17020503" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_GATEWAY_TIMEOUT, "17020504" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_HTTP_VERSION_NOT_SUPPORTED, "17020505" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_VARIANT_ALSO_NEGOTIATES, "17020506" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_INSUFFICIENT_STORAGE, "17020507" );
            Add( EC_HTTP_CONNECTION + "_" + HTE_NOT_EXTENDED, "17020510" );
            // Bare HTTP cause key, 17029999; a status string not listed above, such as "599",
            // forms a key that has no entry here.
            Add( EC_HTTP_CONNECTION, "17029999" );

            // ////////////////////////////////////////////////////
            // SOAPエラー
            // ////////////////////////////////////////////////////
            Add( EC_SOAP_CONNECTION + "_" + SOAP_ERR_CLIENT_NOCERT, "17030002" );
            // SOAP detail strings contain a dot, giving keys such as
            // "SoapConnection_Client.CertExpires" for 17030003; the dot is part of the key text
            // and must match exactly.
            Add( EC_SOAP_CONNECTION + "_" + SOAP_ERR_CLIENT_CERTEXPIRES, "17030003" );
            Add( EC_SOAP_CONNECTION + "_" + SOAP_ERR_CLIENT_CERTCAERROR, "17030004" );
            Add( EC_SOAP_CONNECTION + "_" + SOAP_ERR_CLIENT_CERTERROR, "17030005" );
            Add( EC_SOAP_CONNECTION + "_" + SOAP_ERR_SERVER_NORESPONSE, "17030006" );
            // Bare SOAP cause key, 17039999.
            Add( EC_SOAP_CONNECTION, "17039999" );

            // ////////////////////////////////////////////////////
            // 内部ファイルアクセスエラー
            // ////////////////////////////////////////////////////
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_EXECUTE, "14300009" );
            // From here keys pair a cause with a ClientApiMethod name, so the same cause yields a
            // different code per API: "ExternalFileSave_Execute" is 14300003 while
            // "ExternalFileSave_Confirm" is 14500003. In this section the leading digits mostly
            // follow the API rather than the cause.
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_EXECUTE, "14300003" );
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_CONFIRM, "14500005" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_CONFIRM, "14500003" );
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_CLAIM, "14600004" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_CLAIM, "14600002" );
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_CHECK_POINT_CLEAR, "14700006" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_CHECK_POINT_CLEAR, "14700002" );
            // A three-part key: "FatalApplication_CheckPointClear_FileCrypt" maps to 14700005 and
            // is a different entry from the bare "FatalApplication" key, which maps to 14000999.
            Add( EC_FATAL_APPLICATION + "_" + API_CHECK_POINT_CLEAR + "_" + EC_FILE_CRYPT, "14700005" );
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_GET_SERVICE_LIST, "14800004" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_GET_SERVICE_LIST, "14800002" );
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_GET_INPUT_ITEM_LIST, "14900004" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_GET_INPUT_ITEM_LIST, "14900002" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_GET_ACCESS_POINT_INFO, "15100002" );
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_GET_MENU_INFO, "15200005" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_GET_MENU_INFO, "15200003" );
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_GET_CHECK_POINT_LIST, "15500004" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_GET_CHECK_POINT_LIST, "15500002" );
            Add( EC_FATAL_APPLICATION + "_" + API_GET_CHECK_POINT_LIST + "_" + EC_FILE_CRYPT, "15500006" );
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_EXECUTE_Z, "16000005" );
            Add( EC_EXTERNAL_FILE_LOAD + "_" + API_EXECUTE_Z, "16000002" );
            // Here the third part is a literal detail code, so the key reads
            // "ExternalFileSave_ExecuteZ_01030004"; this entry and the next share 16000009, which
            // Hashtable allows because only keys must be unique.
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_EXECUTE_Z + "_01030004", "16000009" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_EXECUTE_Z + "_01030007", "16000009" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_EXECUTE_Z + "_01030003", "16000010" );
            Add( EC_THREAD_NOT_ABORTED + "_" + API_EXECUTE_Z, "16000011" );
            // Same value as the "WebCommon_Timeout" entry, so the code 17000001 alone does not
            // tell which of the two keys produced it.
            Add( EC_THREAD_ABORTED + "_" + API_EXECUTE_Z, "17000001" );
            // InternalFileFormat appears only here, so "InternalFileFormat_ExecuteZ_02030002" is
            // the sole key for that cause.
            Add( EC_INTERNAL_FILE_FORMAT + "_" + API_EXECUTE_Z + "_02030002", "16000003" );
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_CHECK_POINT_Z, "16100002" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_CHECK_POINT_Z, "16100003" );
            Add( EC_FATAL_APPLICATION + "_" + API_CHECK_POINT_Z + "_" + EC_FILE_CRYPT, "16100005" );
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_GET_BANK_LIST, "16500002" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_GET_BANK_LIST, "16500003" );
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_GET_RESULT_Z, "16600002" );
            // GetResultZ splits ExternalFileSave by detail code: the 01030004 and 01030007
            // suffixes give 16600003, 01030003 gives 16600004 and 01030006 gives 16600005; there
            // is no plain "ExternalFileSave_GetResultZ" entry.
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_GET_RESULT_Z + "_01030004", "16600003" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_GET_RESULT_Z + "_01030007", "16600003" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_GET_RESULT_Z + "_01030003", "16600004" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_GET_RESULT_Z + "_01030006", "16600005" );
            // ExternalFileLoad for GetResultZ uses 16602001 and 16603001, outside the 16600xxx
            // codes of its neighbours.
            Add( EC_EXTERNAL_FILE_LOAD + "_" + API_GET_RESULT_Z + "_01030001", "16602001" );
            Add( EC_EXTERNAL_FILE_LOAD + "_" + API_GET_RESULT_Z + "_01030002", "16603001" );
            Add( EC_INTERNAL_FILE_ACCESS + "_" + API_CONFIRM_Z, "16700005" );
            // For ConfirmZ only the 01030007 and 01030003 suffixes of ExternalFileSave have
            // entries.
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_CONFIRM_Z + "_01030007", "16700009" );
            Add( EC_THREAD_NOT_ABORTED + "_" + API_CONFIRM_Z, "16700011" );
            Add( EC_EXTERNAL_FILE_SAVE + "_" + API_CONFIRM_Z + "_01030003", "16700010" );
            // DELIMITER holds the same underscore as the literal used above, so these keys have
            // the same shape, e.g. "InternalFileAccess_ManageURI" for 16200001.
            Add(EC_INTERNAL_FILE_ACCESS + DELIMITER + API_MANAGE_URI, "16200001");
            Add(EC_EXTERNAL_FILE_SAVE + DELIMITER + API_MANAGE_URI, "16200002");
            Add(EC_INTERNAL_FILE_ACCESS + DELIMITER + API_MANAGE_CLIENT_CERT, "16300001");
            Add(EC_EXTERNAL_FILE_SAVE + DELIMITER + API_MANAGE_CLIENT_CERT, "16300002");
            // GetClientCert has the widest set of causes; its codes are 164xxxxx except the
            // config-update and delete entries, which use 10000009 and 10000010.
            Add(EC_CERT_KEY_GENERATE + DELIMITER + API_GET_CLIENT_CERT, "16400002");  // ClientCertGetService専用
            Add(EC_NO_SUCH_CLIENT_CERT + DELIMITER + API_GET_CLIENT_CERT, "16400003");  // ClientCertGetService専用
            Add(EC_CLIENT_CERT_IMPORT + DELIMITER + API_GET_CLIENT_CERT, "16400004");  // ClientCertGetService専用
            Add(EC_INTERNAL_FILE_ACCESS + DELIMITER + API_GET_CLIENT_CERT, "16400005");  // ClientCertGetService専用
            Add(EC_EXTERNAL_FILE_SAVE + DELIMITER + API_GET_CLIENT_CERT, "16400006");  // ClientCertGetService専用
            Add(EC_CLIENT_CERT_EXPIRED + DELIMITER + API_GET_CLIENT_CERT, "16400009");  // ClientCertGetService専用
            Add(EC_CLIENT_CERT_CONFIG_UPDATE + DELIMITER + API_GET_CLIENT_CERT, "10000009");  // ClientCertGetService専用
            Add(EC_CLIENT_CERT_DELETE + DELIMITER + API_GET_CLIENT_CERT, "10000010");  // ClientCertGetService専用
            // Shares 16400004 with the ClientCertImport entry above, under a different key.
            Add(EC_UPDATED_CERT_NOT_EXIST + DELIMITER + API_GET_CLIENT_CERT, "16400004");  // ClientCertGetService専用
            Add(EC_AFTER_OBTAINING_CERT + DELIMITER + API_GET_CLIENT_CERT, "16400999");  // ClientCertGetService専用
            // ActivateToken and ShareToken use the same three causes with parallel codes under the
            // 168 and 169 prefixes: no such certificate ends in 2, internal file access in 3,
            // expired certificate in 4.
            Add(EC_NO_SUCH_CLIENT_CERT + DELIMITER + API_ACTIVATE_TOKEN, "16800002");
            Add(EC_INTERNAL_FILE_ACCESS + DELIMITER + API_ACTIVATE_TOKEN, "16800003");
            Add(EC_CLIENT_CERT_EXPIRED + DELIMITER + API_ACTIVATE_TOKEN, "16800004");
            Add(EC_NO_SUCH_CLIENT_CERT + DELIMITER + API_SHARE_TOKEN, "16900002");
            Add(EC_INTERNAL_FILE_ACCESS + DELIMITER + API_SHARE_TOKEN, "16900003");
            Add(EC_CLIENT_CERT_EXPIRED + DELIMITER + API_SHARE_TOKEN, "16900004");
        }

        /// <summary>
        /// Each API_* string is the member name from Enum.GetName, e.g. "Execute", so renaming a
        /// ClientApiMethod member changes every key built from it. These fields are static readonly
        /// and are set during type initialization, which completes before the constructor first
        /// reads them.
        /// </summary>
        private static readonly string API_EXECUTE
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.Execute );
        private static readonly string API_CONFIRM
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.Confirm );
        private static readonly string API_CLAIM
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.Claim );
        private static readonly string API_CHECK_POINT_CLEAR
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.CheckPointClear );
        private static readonly string API_GET_SERVICE_LIST
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.GetServiceList );
        private static readonly string API_GET_INPUT_ITEM_LIST
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.GetInputItemList );
        private static readonly string API_GET_ACCESS_POINT_INFO
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.GetAccessPointInfo );
        private static readonly string API_GET_MENU_INFO
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.GetMenuInfo );
        private static readonly string API_GET_CHECK_POINT_LIST
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.GetCheckPointList );
        /// <summary>
        /// ExecuteZ is a separate name from Execute, so "InternalFileAccess_ExecuteZ" (16000005)
        /// and "InternalFileAccess_Execute" (14300009) are distinct entries.
        /// </summary>
        private static readonly string API_EXECUTE_Z
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.ExecuteZ );
        private static readonly string API_CONFIRM_Z
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.ConfirmZ );
        private static readonly string API_CHECK_POINT_Z
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.CheckPointZ );
        private static readonly string API_MANAGE_URI
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.ManageURI );
        private static readonly string API_MANAGE_CLIENT_CERT
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.ManageClientCert );
        private static readonly string API_GET_CLIENT_CERT
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.GetClientCert );
        private static readonly string API_GET_BANK_LIST
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.GetBankList );
        private static readonly string API_GET_RESULT_Z
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.GetResultZ );
        private static readonly string API_ACTIVATE_TOKEN
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.ActivateToken );
        private static readonly string API_SHARE_TOKEN
            = Enum.GetName( typeof( ClientApiMethod ),
                            ClientApiMethod.ShareToken );

        /// <summary>
        /// Separator between key parts; it equals the "_" literal used in most Add calls, so
        /// changing it alone would make the DELIMITER-built keys differ in shape from the rest.
        /// </summary>
        private const string DELIMITER = "_";

        // 主要定数文字列定義
        // 発生原因
        private const string EC_CLIENT_CERT_SETTING = "ClientCertSetting";
        /// <summary>
        /// First key part for each cause. The strings are compared exactly, so spelling and case
        /// must match whatever builds the lookup key.
        /// </summary>
        private const string EC_URI_SETTING = "UriSetting";
        private const string EC_ILLEGAL_RESPONSE = "IllegalResponse";
        private const string EC_WEB_COMMON = "WebCommon";
        private const string EC_SERVER_AUTHENTICATION = "ServerAuthentication";
        private const string EC_HTTP_CONNECTION = "HttpConnection";
        private const string EC_SOAP_CONNECTION = "SoapConnection";
        private const string EC_FATAL_APPLICATION = "FatalApplication";
        private const string EC_INTERNAL_FILE_ACCESS = "InternalFileAccess";
        private const string EC_INTERNAL_FILE_FORMAT = "InternalFileFormat";
        private const string EC_EXTERNAL_FILE_SAVE = "ExternalFileSave";
        private const string EC_EXTERNAL_FILE_LOAD = "ExternalFileLoad";
        /// <summary>
        /// FileCrypt appears only as the third key part after an API name, never as a leading
        /// cause.
        /// </summary>
        private const string EC_FILE_CRYPT = "FileCrypt";
        private const string EC_NO_SUCH_CLIENT_CERT = "NoSuchClientCert";
        private const string EC_CLIENT_CERT_EXPIRED = "ClientCertExpired";
        private const string EC_CERT_KEY_GENERATE = "CertKeyGenerate";
        private const string EC_AFTER_OBTAINING_CERT = "AfterObtainingCert";
        private const string EC_CLIENT_CERT_IMPORT = "ClientCertImport";
        private const string EC_CLIENT_CERT_CONFIG_UPDATE = "ClientCertConfigUpdate";
        private const string EC_CLIENT_CERT_DELETE = "ClientCertDelete";
        private const string EC_UPDATED_CERT_NOT_EXIST = "UpdatedCertNotExist";
        /// <summary>
        /// Both thread causes are joined only with ExecuteZ or ConfirmZ in the table above.
        /// </summary>
        private const string EC_THREAD_NOT_ABORTED = "ThreadNotAborted";
        private const string EC_THREAD_ABORTED = "ThreadAborted";
        private const string EC_EXTERNAL_FILE_FORMAT = "ExternalFileFormat";
        //----------------------------------------------------
        // WEB-例外
        //----------------------------------------------------
        private const string WEB_ERR_TIMEOUT
            = "Timeout";
        /// <summary>
        /// Web detail parts follow "WebCommon_"; WEB_ERR_TIMEOUT, for instance, forms
        /// "WebCommon_Timeout" for 17000001.
        /// </summary>
        private const string WEB_ERR_NAME_RESOLUTION_FAILURE
            = "NameResolutionFailure";

        //----------------------------------------------------
        // HTTP-例外
        //----------------------------------------------------
        private const string HTE_BAD_REQUEST
        = "400";
        /// <summary>
        /// HTTP statuses are held as decimal text, so a matching key needs the status written as
        /// plain digits such as "401"; padding or other formatting would not match.
        /// </summary>
        private const string HTE_UNAUTHORIZED
        = "401";
        private const string HTE_FORBIDDEN
        = "403";
        private const string HTE_NOT_FOUND
        = "404";
        private const string HTE_METHOD_NOT_ALLOWED
        = "405";
        private const string HTE_NOT_ACCEPTABLE
        = "406";
        private const string HTE_PROXY_AUTHENTICATION_REQUIRED
        = "407";
        private const string HTE_REQUEST_TIMEOUT
        = "408";
        private const string HTE_CONFLICT
        = "409";
        private const string HTE_GONE
        = "410";
        private const string HTE_LENGTH_REQUIRED
        = "411";
        private const string HTE_PRECONDITION_FAILED
        = "412";
        private const string HTE_REQUEST_ENTITY_TOO_LARGE
        = "413";
        private const string HTE_REQUEST_URI_TOO_LONG
        = "414";
        private const string HTE_UNSUPPORTED_MEDIA_TYPE
        = "415";
        private const string HTE_REQUESTED_RANGE_NOT_SATISFIABL
        = "416";
        private const string HTE_EXPECTATION_FAILED
        = "417";
        private const string HTE_IM_A_TEAPOT
        = "418";
        private const string HTE_UNPROCESSABLE_ENTITY
        = "422";
        private const string HTE_LOCKED
        = "423";
        private const string HTE_FAILED_DEPENDENCY
        = "424";
        private const string HTE_UPGRADE_REQUIRED
        = "426";
        private const string HTE_INTERNAL_SERVER_ERROR
        = "500";
        private const string HTE_NOT_IMPLEMENTED
        = "501";
        private const string HTE_BAD_GATEWAY
        = "502";
        private const string HTE_SERVICE_UNAVAILABLE
        = "503";
        private const string HTE_GATEWAY_TIMEOUT
        = "504";
        private const string HTE_HTTP_VERSION_NOT_SUPPORTED
        = "505";
        private const string HTE_VARIANT_ALSO_NEGOTIATES
        = "506";
        private const string HTE_INSUFFICIENT_STORAGE
        = "507";
        private const string HTE_NOT_EXTENDED
        = "510";

        //----------------------------------------------------
        // SOAPエラー
        //----------------------------------------------------

        private const string SOAP_ERR_CLIENT_NOCERT
            = "Client.NoCert";

        /// <summary>
        /// SOAP detail strings keep the dotted form with a Client or Server prefix, and each forms
        /// its key after "SoapConnection_".
        /// </summary>
        private const string SOAP_ERR_CLIENT_CERTEXPIRES
            = "Client.CertExpires";

        private const string SOAP_ERR_CLIENT_CERTCAERROR
            = "Client.CertCaError";

        private const string SOAP_ERR_CLIENT_CERTERROR
            = "Client.CertError";

        private const string SOAP_ERR_SERVER_NORESPONSE
            = "Server.NoResponse";
    }
}
