/*
 * Abstract base for the per-call property checkers. It holds four result codes: the constructor
 * sets common defaults, and subclass constructors overwrite onlineErrCd (and in one case
 * online9ErrCd), so the shared checks report call-specific codes. It offers a check that the
 * client version is present, a check of the current access flag, a test of whether the session's
 * last response was telegram 100291, and a decision on whether the session can be reused. That
 * decision compares the session's last request with the current properties and the client
 * certificate.
 */
using System;
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Net.Message;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.WebReferences;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// プロパティチェッククラス
    /// </summary>
    internal abstract class BasePropChecker
    {
        // 共通
        /// <summary>取引電文項目名の定義 金融機関コード</summary>
        private const string TGM_FIELD_BIZCOM1_BANK_CD = "bizCom1.bankCd";
        /// <summary>取引電文項目名の定義 端末種別</summary>
        private const string TGM_FIELD_BIZCOM1_TERM_TYPE = "bizCom1.termType";
        /// <summary>取引電文項目名の定義 アクセスポイント識別番号</summary>
        private const string TGM_FIELD_BIZCOM1_AREA_NO = "bizCom1.areaNo";

        /// <summary>呼出成功コード</summary>
        protected string successCd;
        /// <summary>クライアントバージョン未設定エラー</summary>
        protected string clientVerErrCd;
        /// <summary>メソッドを呼び出すことができない状態エラー(共通)</summary>
        protected string onlineErrCd;
        /// <summary>メソッドを呼び出すことができない状態エラー(0)</summary>
        protected string online9ErrCd;

        /// <summary>
        /// 初期化します。
        /// </summary>
        protected BasePropChecker()
        {
            // A subclass constructor body runs after this one, so its assignments replace these
            // defaults.
            this.successCd = "00000000";
            this.clientVerErrCd = "14000001";
            this.onlineErrCd = "14000999";
            this.online9ErrCd = "14000000";
        }

        /// <summary>
        /// クライアントシステムのバージョン情報の存在確認を行います。
        /// </summary>
        /// <param name="clientVersion">クライアントバージョン</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: プロパティ存在<br></br>
        /// false: プロパティ不存在
        /// </returns>
        public bool IsClientVersionNotNull(string clientVersion, out string resultCd)
        {
            bool retBool = false;

            if (clientVersion != null)
            {
                // バージョン値あり
                retBool = true;
                // Only a null version fails; an empty string counts as present.
                resultCd = this.successCd;
            }
            else
            {
                // バージョン値なし
                resultCd = this.clientVerErrCd;
            }

            return retBool;
        }

        /// <summary>
        /// 現在アクセスフラグの値が有効であるか確認します。
        /// </summary>
        /// <param name="current">現在のアクセスフラグ</param>
        /// <param name="onlineFlag">受け入れ可能なアクセスフラグの列挙型</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: アクセスフラグ正常値<br></br>
        /// false: アクセスフラグ異常値
        /// </returns>
        public bool IsValidOnline(short current, OnlineFlags onlineFlag, out string resultCd)
        {
            bool retBool = false;

            // 引数のオンラインフラグに一致する
            if (PropertyUtilities.IsValidOnline(current, onlineFlag))
            {
                // 現在アクセスチェック：合致
                retBool = true;
                resultCd = this.successCd;
            }
            // オンライン9状態
            else if (PropertyUtilities.IsValidOnline(current, OnlineFlags.Online9))
            {
                // 現在アクセスチェック：不一致(0状態)
                resultCd = this.online9ErrCd;
            }
            else
            {
                // 現在アクセスチェック：不一致
                resultCd = this.onlineErrCd;
            }

            return retBool;
        }

        /// <summary>
        /// セッション内の情報から、正常終了時の電文が「口座振替結果」（100291）であるかを検証します。
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        /// <returns>
        /// true: 口座振替結果（100291）送受信成功時<br></br>
        /// false: 口座振替結果（100291）送受信成功時以外
        /// </returns>
        public bool IsValidLastReqTeleCd(Properties properties)
        {
            bool retBool = false;

            // The context is looked up by the session ID; with no context the result is false.
            BusinessContext context = properties.Internal.CenterBusinessContext[properties.Internal.SessionId];
            if (context != null)
            {
                // 口座振替結果（100291）であるかを検証
                EBTelegramWrapper result = context.GetLastResponseWrapper();
                // The result is true only when the last response exists and its telegram code is
                // exactly "100291".
                if (result != null && "100291".Equals(result.Com.telegramCd))
                {
                    retBool = true;
                }
            }

            return retBool;
        }

        /// <summary>
        /// セッションを変更する必要があるか判別します。
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        /// <param name="certData">証明書情報</param>
        /// <returns>
        /// true: セッション情報再利用不可<br></br>
        /// false: セッション情報再利用可能
        /// </returns>
        public bool MustChangeSession(Properties properties, BindClientCertData certData)
        {
            // 戻り値の初期化
            bool retBool = true;

            // Every exception raised below, including MappingServiceException and failures from
            // the lookup or the field casts, is rethrown as FatalApplicationException.
            try
            {
                // サービスコード電文種別をマッピング情報から取得する。
                string bizId = MappingService.GetProperty(MappingCategory.BizId, properties.External.ServiceCd);

                // セッション状態の取得
                BusinessContext context = properties.Internal.CenterBusinessContext[properties.Internal.SessionId];
                // With no context or no last request, retBool stays true, meaning the session must
                // change.
                if (context != null)
                {
                    // セッションが有効であるか検証
                    EBTelegramWrapper reqTgm = context.GetLastRequestWrapper();
                    if (reqTgm != null)
                    {
                        Com reqCom = reqTgm.Com;
                        // 電文フィールドから値取得
                        string bankCd = (string)reqTgm.GetFiledValue(TGM_FIELD_BIZCOM1_BANK_CD);
                        string termType = (string)reqTgm.GetFiledValue(TGM_FIELD_BIZCOM1_TERM_TYPE);
                        string areaNo = (string)reqTgm.GetFiledValue(TGM_FIELD_BIZCOM1_AREA_NO);

                        // 各値の検証
                        if ((certData != null && Object.Equals(context.LastClientCertSerialNo, certData.SerialNo))
                            && (String.Equals(bizId, reqCom.bizID))
                            && (String.Equals(properties.External.Mode, reqCom.mode))
                            && (String.Equals(properties.External.ContentCd, reqCom.contentCd))
                            && (String.Equals(properties.External.BankCd, bankCd))
                            && (String.Equals(properties.External.TermType, termType))
                            && (String.Equals(properties.Internal.AccessPointNo, areaNo)))
                        {
                            // Reuse is allowed only when all seven values match: a non-null
                            // certificate with the same serial number, bizID, mode, contentCd,
                            // bank code, terminal type, and the area number against AccessPointNo.
                            // Static String.Equals treats two nulls as equal.
                            retBool = false;
                        }
                    }
                }
            }
            catch (MappingServiceException mse)
            {
                throw new FatalApplicationException(mse);
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }

            return retBool;
        }
    }
}
