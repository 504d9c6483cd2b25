/*
 * Builds a string-keyed Hashtable that turns a description of where and why an exception arose
 * into an eight-digit result code string. Each key is either a bare category name or that name
 * joined by an underscore to a detail. The detail is a web error name, an SSL policy or X.509
 * chain status enum name, an HTTP status code, a SOAP fault code, or a ClientApiMethod name. The
 * WebCommon, ServerAuthentication, HttpConnection and SoapConnection categories also have a bare
 * key holding a catch-all code ending in 9999. All entries are added in the constructor, and
 * Hashtable.Add throws ArgumentException on a repeated key, so a duplicated key makes construction
 * fail.
 */
using Garvavan.Evvero.EBConnect.ClientApi;
using System;
using System.Collections;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
    /// <summary>
    /// Exception発生位置と結果コードのマッピングクラス
    /// </summary>
    /// <remarks>
    /// <para>Exception発生位置と結果コードのマッピング情報を記載クラスです。</para>
    /// </remarks>
    internal class ExResultCdMapper : Hashtable
    {
        // 区切り文字
        private const string DELIMITER = "_";

        // 結果コード: クライアント証明書設定エラー [14000003]
        private const string EC_CLIENT_CERT_SETTING = "ClientCertSetting";
        // 結果コード: クライアント接続先URI設定エラー [14000004]
        private const string EC_URI_SETTING = "UriSetting";
        // 結果コード: クライアント受信データ解析エラー [14000005]
        private const string EC_ILLEGAL_RESPONSE = "IllegalResponse";
        // 結果コード: システム内部エラー [14000999]
        private const string EC_FATAL_APPLICATION = "FatalApplication";
        // 結果コード: Web通信内部エラー [17009999]
        private const string EC_WEB_COMMON = "WebCommon";
        // 結果コード: サーバ認証エラー [17019999]
        private const string EC_SERVER_AUTHENTICATION = "ServerAuthentication";
        // 結果コード: HTTP通信エラー (サーバプログラムエラー、クライアント要求エラー) [17029999]
        private const string EC_HTTP_CONNECTION = "HttpConnection";
        // 結果コード: SOAP通信エラー (サーバプログラムエラー、クライアント要求エラー) [17039999]
        private const string EC_SOAP_CONNECTION = "SoapConnection";
        // 結果コード: 証明書利用画面ファイル(内部ファイル)読込アクセスエラー [16200001]
        // 結果コード: クライアント証明書管理ファイル(内部ファイル)読込アクセスエラー [16300001]
        // 結果コード: uri保存ファイル(内部ファイル)アクセスエラー [16400005]
        // 結果コード: トークン活性状態取得（対応付け許可サーバ側 api/activate_token）ファイルアクセスエラー [16800003]
        // 結果コード: トークン共有（対応付け拒否サーバ側 api/share_token）ファイルアクセスエラー [16900003]
        private const string EC_INTERNAL_FILE_ACCESS = "InternalFileAccess";
        private const string EC_INTERNAL_FILE_FORMAT = "InternalFileFormat";
        // 結果コード: 証明書利用画面ファイル(外部ファイル)書き込みアクセスエラー [16200002]
        private const string EC_EXTERNAL_FILE_SAVE = "ExternalFileSave";
        private const string EC_EXTERNAL_FILE_LOAD = "ExternalFileLoad";
        private const string EC_FILE_CRYPT = "FileCrypt";
        private const string EC_EXTERNAL_FILE_FORMAT = "ExternalFileFormat";
        // 結果コード: 指定証明書なし(API実行#6:クライアント証明書情報取得) [16400003]
        // 結果コード: 指定証明書なし(API実行#8:活性トークン獲得) [16800002]
        // 結果コード: 指定証明書なし(API実行#9:シリアルナンバー提供) [16900002]
        private const string EC_NO_SUCH_CLIENT_CERT = "NoSuchClientCert";
        // 結果コード: クライアント証明書の有効期限オーバーエラー (API実行#6:クライアント証明書情報取得) [16400009]
        // 結果コード: クライアント証明書の有効期限オーバーエラー (API実行#8:活性トークン獲得) [結果コード: 16800004]
        // 結果コード: クライアント証明書の有効期限オーバーエラー (API実行#9:シリアルナンバー提供) [結果コード: 16900004]
        private const string EC_CLIENT_CERT_EXPIRED = "ClientCertExpired";
        // 結果コード: クライアント証明書公開鍵作成エラー(API実行#7:クライアント証明書公開鍵取得) [16400002]
        private const string EC_CERT_KEY_GENERATE = "CertKeyGenerate";
        // 結果コード: 入手後の失敗(API実行#7:クライアント証明書公開鍵取得) [結果コード: 16400999]
        private const string EC_AFTER_OBTAINING_CERT = "AfterObtainingCert";
        // 結果コード: 入手クライアント証明書インポートエラー(API実行#7:クライアント証明書公開鍵取得) [結果コード: 16400004]
        private const string EC_CLIENT_CERT_IMPORT = "ClientCertImport";
        // 結果コード: クライアント証明書設定更新エラー(API実行#7:クライアント証明書公開鍵取得) [結果コード: 10000009]
        private const string EC_CLIENT_CERT_CONFIG_UPDATE = "ClientCertConfigUpdate";
        // 結果コード: 取得したクライアント証明書削除エラー(API実行#7:クライアント証明書公開鍵取得) [結果コード: 10000010]
        private const string EC_CLIENT_CERT_DELETE = "ClientCertDelete";
        // 結果コード: 更新したクライアント証明書が存在しないエラー(API実行#7:クライアント証明書公開鍵取得) [結果コード: 16400004]
        private const string EC_UPDATED_CERT_NOT_EXIST = "UpdatedCertNotExist";
        private const string EC_THREAD_NOT_ABORTED = "ThreadNotAborted";
        private const string EC_THREAD_ABORTED = "ThreadAborted";

        // Web通信処理エラー(タイムアウト)
        private const string WEB_ERR_TIMEOUT = "Timeout";
        // Web通信レスポンスメッセージ(名前解決失敗)
        private const string WEB_ERR_NAME_RESOLUTION_FAILURE = "NameResolutionFailure";

        // HTTP処理 ステータスコード一覧
        private const string HTE_BAD_REQUEST = "400";
        /// <summary>
        /// Status codes are kept as decimal text because they are appended to the key as strings.
        /// In the constructor each becomes "HttpConnection_" plus the code, and its result code is
        /// "1702" followed by the same three digits, so 404 gives key "HttpConnection_404" and
        /// value "17020404". A status not among these constants has no specific key in the table.
        /// </summary>
        private const string HTE_UNAUTHORIZED = "401";
        private const string HTE_FORBIDDEN = "403";
        private const string HTE_NOT_FOUND = "404";
        private const string HTE_METHOD_NOT_ALLOWED = "405";
        private const string HTE_NOT_ACCEPTABLE = "406";
        private const string HTE_PROXY_AUTHENTICATION_REQUIRED = "407";
        private const string HTE_REQUEST_TIMEOUT = "408";
        private const string HTE_CONFLICT = "409";
        private const string HTE_GONE = "410";
        private const string HTE_LENGTH_REQUIRED = "411";
        private const string HTE_PRECONDITION_FAILED = "412";
        private const string HTE_REQUEST_ENTITY_TOO_LARGE = "413";
        private const string HTE_REQUEST_URI_TOO_LONG = "414";
        private const string HTE_UNSUPPORTED_MEDIA_TYPE = "415";
        private const string HTE_REQUESTED_RANGE_NOT_SATISFIABL = "416";
        private const string HTE_EXPECTATION_FAILED = "417";
        private const string HTE_IM_A_TEAPOT = "418";
        private const string HTE_UNPROCESSABLE_ENTITY = "422";
        private const string HTE_LOCKED = "423";
        private const string HTE_FAILED_DEPENDENCY = "424";
        private const string HTE_UPGRADE_REQUIRED = "426";
        private const string HTE_INTERNAL_SERVER_ERROR = "500";
        private const string HTE_NOT_IMPLEMENTED = "501";
        private const string HTE_BAD_GATEWAY = "502";
        private const string HTE_SERVICE_UNAVAILABLE = "503";
        private const string HTE_GATEWAY_TIMEOUT = "504";
        private const string HTE_HTTP_VERSION_NOT_SUPPORTED = "505";
        private const string HTE_VARIANT_ALSO_NEGOTIATES = "506";
        private const string HTE_INSUFFICIENT_STORAGE = "507";
        private const string HTE_NOT_EXTENDED = "510";

        // SOAPの拡張フォールトコード一覧
        private const string SOAP_ERR_CLIENT_NOCERT = "Client.NoCert";
        /// <summary>
        /// Fault codes keep their dotted form inside the key, so Client.CertExpires becomes
        /// "SoapConnection_Client.CertExpires", which the constructor maps to "17030003".
        /// </summary>
        private const string SOAP_ERR_CLIENT_CERTEXPIRES = "Client.CertExpires";
        private const string SOAP_ERR_CLIENT_CERTCAERROR = "Client.CertCaError";
        private const string SOAP_ERR_CLIENT_CERTERROR = "Client.CertError";
        private const string SOAP_ERR_SERVER_NORESPONSE = "Server.NoResponse";

        // *******************************************************
        // ClientApiMethodクラスのメソッドを文字列で保持しておく
        // *******************************************************
        // 共通開始処理（共通系#1:共通開始）
        private static readonly string API_EXECUTE = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.Execute);
        // 共通終了処理（共通系#2:共通終了）
        private static readonly string API_CONFIRM = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.Confirm);
        // 共通開始再試行処理（共通系#3:共通開始再試行）
        private static readonly string API_CLAIM = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.Claim);
        // 共通開始再試行終了処理（共通系#4:共通開始再試行終了）
        private static readonly string API_CHECK_POINT_CLEAR = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.CheckPointClear);
        // サービス一覧取得処理（共通系#6:サービス一覧取得）
        private static readonly string API_GET_SERVICE_LIST = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.GetServiceList);
        // 入力項目一覧取得処理（共通系#7:入力項目一覧取得）
        private static readonly string API_GET_INPUT_ITEM_LIST = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.GetInputItemList);

        // アクセスポイント情報取得処理（共通系#8:アクセスポイント情報取得）
        private static readonly string API_GET_ACCESS_POINT_INFO = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.GetAccessPointInfo);
        // メニュー情報取得処理（共通系#9:メニュー情報取得）
        private static readonly string API_GET_MENU_INFO = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.GetMenuInfo);
        // 再開始データ一覧取得処理（共通系#10:再開始データ一覧取得）
        private static readonly string API_GET_CHECK_POINT_LIST = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.GetCheckPointList);

        // その他開始処理（その他系#2:その他開始）
        private static readonly string API_EXECUTE_Z = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.ExecuteZ);
        // その他再開始データ指定処理（その他系#4:その他再開始データ指定）
        private static readonly string API_CHECK_POINT_Z = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.CheckPointZ);

        // URI取扱い変更(共通系#11:URI取扱い変更)
        private static readonly string API_MANAGE_URI = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.ManageURI);
        // クライアント証明書管理(その他系#11:クライアント証明書管理)
        private static readonly string API_MANAGE_CLIENT_CERT = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.ManageClientCert);
        // クライアント証明書情報取得(その他系#6:クライアント証明書情報取得)
        private static readonly string API_GET_CLIENT_CERT = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.GetClientCert);
        // 銀行情報取得(その他系#7:金融機関情報取得
        private static readonly string API_GET_BANK_LIST = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.GetBankList);
        // その他取得データ取得処理（その他系#5:その他取得データ取得）
        private static readonly string API_GET_RESULT_Z = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.GetResultZ);
        // その他終了処理（その他系#3:その他終了）
        private static readonly string API_CONFIRM_Z = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.ConfirmZ);
        // トークン活性状態取得(対応付け許可サーバ側 api/activate_token)
        private static readonly string API_ACTIVATE_TOKEN = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.ActivateToken);
        // トークン共有(対応付け拒否サーバ側 api/share_token)
        private static readonly string API_SHARE_TOKEN = Enum.GetName(typeof(ClientApiMethod), ClientApiMethod.ShareToken);
           
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExResultCdMapper()
        {
            // Exception発生位置と結果コードとのマッピング情報を設定
            Add(EC_CLIENT_CERT_SETTING, "14000003");
            // Entries come in three shapes: bare category keys like this one, category plus detail
            // keys for network failures, and category plus ClientApiMethod name keys for the file
            // and certificate failures further down.
            Add(EC_URI_SETTING, "14000004");
            Add(EC_ILLEGAL_RESPONSE, "14000005");
            // The bare NoSuchClientCert and ClientCertExpired keys hold 1400xxxx codes. The same
            // categories suffixed with GetClientCert, ActivateToken or ShareToken below hold
            // per-API codes instead, so the code found depends on whether the key carries an API
            // name.
            Add(EC_NO_SUCH_CLIENT_CERT, "14000006");
            Add(EC_CLIENT_CERT_EXPIRED, "14000007");
            Add(EC_FATAL_APPLICATION, "14000999");
            // Web errors are narrowed by an error name: "WebCommon_Timeout" gives "17000001" and
            // "WebCommon_NameResolutionFailure" gives "17000002", while plain "WebCommon" two
            // lines down holds the general "17009999".
            Add(EC_WEB_COMMON + DELIMITER + WEB_ERR_TIMEOUT, "17000001");
            Add(EC_WEB_COMMON + DELIMITER + WEB_ERR_NAME_RESOLUTION_FAILURE, "17000002");
            Add(EC_WEB_COMMON, "17009999");
            // Concatenating a string with an enum value calls the enum's ToString, which yields
            // the member name, so this key is
            // "ServerAuthentication_RemoteCertificateNotAvailable". SslPolicyErrors and
            // X509ChainStatusFlags are flags enums, and a value holding several flags prints as a
            // comma-separated list of names, which matches none of these single-flag keys.
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + SslPolicyErrors.RemoteCertificateNotAvailable, "17010101");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + SslPolicyErrors.RemoteCertificateNameMismatch, "17010201");
            // Chain status codes run from 17010301 to 17010322 in the order of this list, not by
            // the numeric flag values, so each entry's number comes from its place here and cannot
            // be worked out from the flag itself.
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.NotTimeValid, "17010301");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.NotTimeNested, "17010302");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.Revoked, "17010303");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.NotSignatureValid, "17010304");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.NotValidForUsage, "17010305");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.UntrustedRoot, "17010306");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.RevocationStatusUnknown, "17010307");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.Cyclic, "17010308");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.InvalidExtension, "17010309");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.InvalidPolicyConstraints, "17010310");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.InvalidBasicConstraints, "17010311");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.InvalidNameConstraints, "17010312");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.HasNotSupportedNameConstraint, "17010313");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.HasNotDefinedNameConstraint, "17010314");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.HasNotPermittedNameConstraint, "17010315");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.HasExcludedNameConstraint, "17010316");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.PartialChain, "17010317");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.CtlNotTimeValid, "17010318");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.CtlNotSignatureValid, "17010319");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.CtlNotValidForUsage, "17010320");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.OfflineRevocation, "17010321");
            Add(EC_SERVER_AUTHENTICATION + DELIMITER + X509ChainStatusFlags.NoIssuanceChainPolicy, "17010322");
            // The bare ServerAuthentication key holds 17019999, the code for a server
            // authentication failure with no policy or chain detail.
            Add(EC_SERVER_AUTHENTICATION, "17019999");
            // The 31 HTTP entries from here through the 510 line each pair one status constant
            // with its code; the bare HttpConnection key follows them.
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_BAD_REQUEST, "17020400");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_UNAUTHORIZED, "17020401");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_FORBIDDEN, "17020403");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_NOT_FOUND, "17020404");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_METHOD_NOT_ALLOWED, "17020405");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_NOT_ACCEPTABLE, "17020406");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_PROXY_AUTHENTICATION_REQUIRED, "17020407");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_REQUEST_TIMEOUT, "17020408");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_CONFLICT, "17020409");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_GONE, "17020410");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_LENGTH_REQUIRED, "17020411");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_PRECONDITION_FAILED, "17020412");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_REQUEST_ENTITY_TOO_LARGE, "17020413");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_REQUEST_URI_TOO_LONG, "17020414");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_UNSUPPORTED_MEDIA_TYPE, "17020415");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_REQUESTED_RANGE_NOT_SATISFIABL, "17020416");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_EXPECTATION_FAILED, "17020417");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_IM_A_TEAPOT, "17020418");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_UNPROCESSABLE_ENTITY, "17020422");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_LOCKED, "17020423");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_FAILED_DEPENDENCY, "17020424");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_UPGRADE_REQUIRED, "17020426");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_INTERNAL_SERVER_ERROR, "17020500");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_NOT_IMPLEMENTED, "17020501");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_BAD_GATEWAY, "17020502");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_SERVICE_UNAVAILABLE, "17020503");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_GATEWAY_TIMEOUT, "17020504");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_HTTP_VERSION_NOT_SUPPORTED, "17020505");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_VARIANT_ALSO_NEGOTIATES, "17020506");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_INSUFFICIENT_STORAGE, "17020507");
            Add(EC_HTTP_CONNECTION + DELIMITER + HTE_NOT_EXTENDED, "17020510");
            // The bare key gives 17029999. A key such as "HttpConnection_402" has no entry, so the
            // Hashtable indexer returns null for it.
            Add(EC_HTTP_CONNECTION, "17029999");
            // SOAP fault entries use codes 17030002 to 17030006, one per fault constant, and the
            // bare SoapConnection key holds 17039999.
            Add(EC_SOAP_CONNECTION + DELIMITER + SOAP_ERR_CLIENT_NOCERT, "17030002");
            Add(EC_SOAP_CONNECTION + DELIMITER + SOAP_ERR_CLIENT_CERTEXPIRES, "17030003");
            Add(EC_SOAP_CONNECTION + DELIMITER + SOAP_ERR_CLIENT_CERTCAERROR, "17030004");
            Add(EC_SOAP_CONNECTION + DELIMITER + SOAP_ERR_CLIENT_CERTERROR, "17030005");
            Add(EC_SOAP_CONNECTION + DELIMITER + SOAP_ERR_SERVER_NORESPONSE, "17030006");
            Add(EC_SOAP_CONNECTION, "17039999");
            // From here on the detail is a ClientApiMethod name taken through Enum.GetName, so
            // "InternalFileAccess_ManageURI" maps to "16200001". The leading digits follow the
            // API: 162 for ManageURI, 163 for ManageClientCert, 164 for GetClientCert, 168 for
            // ActivateToken and 169 for ShareToken. The same category therefore gives a different
            // code under each API.
            Add(EC_INTERNAL_FILE_ACCESS + DELIMITER + API_MANAGE_URI, "16200001");
            Add(EC_EXTERNAL_FILE_SAVE + DELIMITER + API_MANAGE_URI, "16200002");
            // ManageClientCert mirrors ManageURI with the same two categories, swapping the 162
            // prefix for 163.
            Add(EC_INTERNAL_FILE_ACCESS + DELIMITER + API_MANAGE_CLIENT_CERT, "16300001");
            Add(EC_EXTERNAL_FILE_SAVE + DELIMITER + API_MANAGE_CLIENT_CERT, "16300002");
            // GetClientCert has more categories than any other API in this table. Most of its
            // codes stay in the 164 range, but the ClientCertConfigUpdate and ClientCertDelete
            // keys map to 10000009 and 10000010.
            Add(EC_CERT_KEY_GENERATE + DELIMITER + API_GET_CLIENT_CERT, "16400002");  // ClientCertGetService専用
            Add(EC_NO_SUCH_CLIENT_CERT + DELIMITER + API_GET_CLIENT_CERT, "16400003");  // ClientCertGetService専用
            Add(EC_CLIENT_CERT_IMPORT + DELIMITER + API_GET_CLIENT_CERT, "16400004");  // ClientCertGetService専用
            // InternalFileAccess and ExternalFileSave appear under ManageURI, ManageClientCert and
            // GetClientCert, each time with a code in that API's own range.
            Add(EC_INTERNAL_FILE_ACCESS + DELIMITER + API_GET_CLIENT_CERT, "16400005");  // ClientCertGetService専用
            Add(EC_EXTERNAL_FILE_SAVE + DELIMITER + API_GET_CLIENT_CERT, "16400006");  // ClientCertGetService専用
            // ClientCertExpired with GetClientCert gives 16400009, whereas the bare
            // ClientCertExpired key gives 14000007.
            Add(EC_CLIENT_CERT_EXPIRED + DELIMITER + API_GET_CLIENT_CERT, "16400009");  // ClientCertGetService専用
            Add(EC_CLIENT_CERT_CONFIG_UPDATE + DELIMITER + API_GET_CLIENT_CERT, "10000009");  // ClientCertGetService専用
            Add(EC_CLIENT_CERT_DELETE + DELIMITER + API_GET_CLIENT_CERT, "10000010");  // ClientCertGetService専用
            // This value repeats the one for ClientCertImport six lines up. Hashtable allows
            // repeated values and only requires unique keys, so the code alone cannot tell these
            // two failures apart.
            Add(EC_UPDATED_CERT_NOT_EXIST + DELIMITER + API_GET_CLIENT_CERT, "16400004");  // ClientCertGetService専用
            Add(EC_AFTER_OBTAINING_CERT + DELIMITER + API_GET_CLIENT_CERT, "16400999");  // ClientCertGetService専用
            // ActivateToken and ShareToken follow one pattern: NoSuchClientCert,
            // InternalFileAccess and ClientCertExpired map to the API prefix followed by 0002,
            // 0003 and 0004. That gives 16800002 to 16800004 here and 16900002 to 16900004 below.
            Add(EC_NO_SUCH_CLIENT_CERT + DELIMITER + API_ACTIVATE_TOKEN, "16800002");
            Add(EC_INTERNAL_FILE_ACCESS + DELIMITER + API_ACTIVATE_TOKEN, "16800003");
            Add(EC_CLIENT_CERT_EXPIRED + DELIMITER + API_ACTIVATE_TOKEN, "16800004");
            Add(EC_NO_SUCH_CLIENT_CERT + DELIMITER + API_SHARE_TOKEN, "16900002");
            Add(EC_INTERNAL_FILE_ACCESS + DELIMITER + API_SHARE_TOKEN, "16900003");
            Add(EC_CLIENT_CERT_EXPIRED + DELIMITER + API_SHARE_TOKEN, "16900004");
        }
    }
}
