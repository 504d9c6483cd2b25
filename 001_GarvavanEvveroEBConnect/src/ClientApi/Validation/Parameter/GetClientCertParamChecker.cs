/*
 * Validates GetClientCert arguments, choosing the checks from the method division in
 * parameters[0]. Division 1000 checks parameters 1 to 5 in order, including a rule that the pass
 * phrase must not be all zeros or all nines. Division 2000 only requires parameters[6] to be
 * non-null. Any other value fails on index 0. When the division's own checks pass, the path in
 * parameters[7] is tested with FileUtilities.ExistsFileAndDirectory, for both divisions. The first
 * failure sets the result code and the message from its index.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;
using System;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// GetClientCert メソッドの各パラメータをチェックするコンポーネントです。
    /// </summary>
    internal class GetClientCertParamChecker : BaseParamChecker
    {
        #region 定数の定義

        /// <summary>
        /// ニックネームの長さ（最小）
        /// </summary>
        private const int NICKNAME_MIN_LENGTH = 6;

        /// <summary>
        /// ニックネームの長さ（最大）
        /// </summary>
        private const int NICKNAME_MAX_LENGTH = 20;

        /// <summary>
        /// 企業ID＋利用者IDの長さ
        /// </summary>
        private const int COMPANY_ID_LENGTH = 12;

        /// <summary>
        /// 証明書ＩＤの長さ
        /// </summary>
        private const int CERT_ID_LENGTH = 8;

        /// <summary>
        /// 証明書パスワードの長さ
        /// </summary>
        private const int CERT_PASS_LENGTH = 12;

        /// <summary>
        /// パスフレーズの長さ（最小）
        /// </summary>
        private const int PASS_PHRASE_MIN_LENGTH = 6;

        /// <summary>
        /// パスフレーズの長さ（最大）
        /// </summary>
        private const int PASS_PHRASE_MAX_LENGTH = 20;

        /// <summary>
        /// 0固定文字
        /// </summary>
        private const char ALL0_CHAR = '0';

        /// <summary>
        /// 9固定文字
        /// </summary>
        private const char ALL9_CHAR = '9';

        #endregion

        /// <summary>
        /// プロパティ情報をセットしてコンポーネントを初期化します。
        /// </summary>
        public GetClientCertParamChecker(string[] paramNames)
            : base(paramNames)
        {
            // 基本クラスの処理
        }

        /// <summary>
        /// パラメータのチェックを行います。
        /// </summary>
        /// <param name="parameters">[I ]ユーザ定義のパラメータリスト</param>
        /// <param name="resultCd">[ O]結果コード文字列</param>
        /// <param name="resultMsg">[ O]結果メッセージ文字列</param>
        /// <returns>エラーの場合はfalseを、正常終了の場合はtrueを返します。</returns>
        public bool Check(Parameters parameters, out string resultCd, out string resultMsg)
        {
            // result carries the outcome through every stage. Once it is false, no later check
            // runs, and the outputs stay as the failing stage set them.
            bool result = true;
            resultCd = "00000000";
            resultMsg = null;

            string methodDiv = (string)parameters[0];

            if ("1000".Equals(methodDiv))
            {
                #region メソッド区分が”1000（新規）”の場合

                string nickName = (string)parameters[1];
                // The nickname is checked against the 6 to 20 bounds with the AlphabetOrNumber
                // attribute.
                result = DataUtilities.IsValidDataLengthAndAttr(nickName, NICKNAME_MIN_LENGTH, NICKNAME_MAX_LENGTH,
                    DataAttributeTypes.AlphabetOrNumber);
                if (!result)
                {
                    resultCd = GetResultCode(1);
                    resultMsg = GetResultMessage(ClientApiMethod.GetClientCert, 1, paramNames[1]);
                }

                if (result)
                {
                    string companyId = (string)parameters[2];
                    // COMPANY_ID_LENGTH is passed as both bounds. The certificate ID (8) and the
                    // certificate password (12) use the same fixed-length pattern.
                    result = DataUtilities.IsValidDataLengthAndAttr(companyId, COMPANY_ID_LENGTH, COMPANY_ID_LENGTH,
                        DataAttributeTypes.AlphabetOrNumber);
                    if (!result)
                    {
                        resultCd = GetResultCode(2);
                        resultMsg = GetResultMessage(ClientApiMethod.GetClientCert, 2, paramNames[2]);
                    }
                }

                if (result)
                {
                    string certId = (string)parameters[3];
                    result = DataUtilities.IsValidDataLengthAndAttr(certId, CERT_ID_LENGTH, CERT_ID_LENGTH,
                        DataAttributeTypes.AlphabetOrNumber);
                    if (!result)
                    {
                        resultCd = GetResultCode(3);
                        resultMsg = GetResultMessage(ClientApiMethod.GetClientCert, 3, paramNames[3]);
                    }
                }

                if (result)
                {
                    string certPass = (string)parameters[4];
                    result = DataUtilities.IsValidDataLengthAndAttr(certPass, CERT_PASS_LENGTH, CERT_PASS_LENGTH,
                        DataAttributeTypes.AlphabetOrNumber);
                    if (!result)
                    {
                        resultCd = GetResultCode(4);
                        resultMsg = GetResultMessage(ClientApiMethod.GetClientCert, 4, paramNames[4]);
                    }
                }

                if (result)
                {
                    string passPhrase = (string)parameters[5];
                    result = DataUtilities.IsValidDataLengthAndAttr(passPhrase, PASS_PHRASE_MIN_LENGTH,
                        PASS_PHRASE_MAX_LENGTH, DataAttributeTypes.AlphabetOrNumber);

                    // The digit rules run only after the length and attribute check has passed.
                    if (result)
                    {
                        // ０単体のみの入力は不可
                        string tempPassPhrase;
                        // TrimStart removes every leading '0', so an empty remainder means the
                        // phrase was all zeros. For example, "000000" becomes "" and fails, while
                        // "000001" leaves "1" and passes.
                        tempPassPhrase = passPhrase.TrimStart(ALL0_CHAR);
                        if (string.Empty.Equals(tempPassPhrase))
                        {
                            result = false;
                        }

                        // ９単体のみの入力は不可
                        tempPassPhrase = passPhrase.TrimStart(ALL9_CHAR);
                        // The nines test trims the original passPhrase, not the zero-trimmed
                        // value, so each rule sees the whole phrase: "999999" fails here, while
                        // "990000" passes both rules.
                        if (string.Empty.Equals(tempPassPhrase))
                            result = false;
                    }

                    // Length, attribute and digit failures all report index 5, which is code
                    // 14006001.
                    if (!result)
                    {
                        resultCd = GetResultCode(5);
                        resultMsg = GetResultMessage(ClientApiMethod.GetClientCert, 5, paramNames[5]);
                    }
                }

                #endregion
            }
            else if ("2000".Equals(methodDiv))
            {
                #region メソッド区分が”2000（更新）”の場合

                string oldPassPhrase = (string)parameters[6];
                // For division 2000 only the presence of the old pass phrase is checked; its
                // length and content are not.
                if (oldPassPhrase == null)
                {
                    result = false;
                    // Index 6 gives code 14007001.
                    resultCd = GetResultCode(6);
                    resultMsg = GetResultMessage(ClientApiMethod.GetClientCert, 6, paramNames[6]);
                }

                #endregion
            }
            else
            {
                // An unrecognised or null division fails on index 0, and the file check below is
                // then skipped.
                result = false;
                resultCd = GetResultCode(0);
                resultMsg = GetResultMessage(ClientApiMethod.GetClientCert, 0, paramNames[0]);
            }

            if (result)
            {
                #region 証明書発行要求ファイルのチェック
                
                // Runs for both 1000 and 2000, once their own checks have passed.
                string csrFile = (string)parameters[7];
                FileDirResult csrFileResult = FileUtilities.ExistsFileAndDirectory(csrFile);
                // Only the ParentDirectory outcome is accepted. Every other FileDirResult fails on
                // index 7, which is code 14008001.
                if (csrFileResult != FileDirResult.ParentDirectory)
                {
                    result = false;
                    resultCd = GetResultCode(7);
                    resultMsg = GetResultMessage(ClientApiMethod.GetClientCert, 7, paramNames[7]);
                }
            
                #endregion
            }

            return result;
        }
    }
}
