/*
 * Validates ManageClientCert arguments by the division in parameters[0]. Division 0 checks the
 * export path in parameters[1] and the backup path in parameters[2]. Division 1 is accepted with
 * no checks, and anything else fails on index 0. Each path must make
 * FileUtilities.ExistsFileAndDirectory return ParentDirectory, and the two paths must differ.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// ManageClientCert メソッドの各パラメータをチェックするコンポーネントです。
    /// </summary>
    internal class ManageClientCertParamChecker : BaseParamChecker
    {
        /// <summary>
        /// プロパティ情報をセットしてコンポーネントを初期化します。
        /// </summary>
        public ManageClientCertParamChecker(string[] paramNames)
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
            bool result = true;
            resultCd = "00000000";
            resultMsg = null;

            string methodDiv = (string)parameters[0];

            if ("0".Equals(methodDiv))
            {
                #region メソッド区分が”0（エクスポート）”の場合

                string exportFilePath = (string)parameters[1];
                string backupFilePath = (string)parameters[2];

                // The export path is tested first, so when both paths fail only index 1 (code
                // 14002001) is reported.
                FileDirResult exportFileResult = FileUtilities.ExistsFileAndDirectory(exportFilePath);
                if (exportFileResult != FileDirResult.ParentDirectory)
                {
                    result = false;
                    resultCd = GetResultCode(1);
                    resultMsg = GetResultMessage(ClientApiMethod.ManageClientCert, 1, paramNames[1]);
                }

                if (result)
                {
                    FileDirResult backupFileResult = FileUtilities.ExistsFileAndDirectory(backupFilePath);
                    if (backupFileResult != FileDirResult.ParentDirectory)
                    {
                        result = false;
                        resultCd = GetResultCode(2);
                        resultMsg = GetResultMessage(ClientApiMethod.ManageClientCert, 2, paramNames[2]);
                    }
                }

                if (result)
                {
                    // string.Equals compares ordinally and case-sensitively, so two paths that
                    // differ only in letter case count as different here.
                    if (string.Equals(exportFilePath, backupFilePath))
                    {
                        // Identical paths are reported against the backup parameter, index 2, with
                        // the same code 14003001 as a failed backup path check.
                        result = false;
                        resultCd = GetResultCode(2);
                        resultMsg = GetResultMessage(ClientApiMethod.ManageClientCert, 2, paramNames[2]);
                    }
                }
                #endregion
            }
            else if ("1".Equals(methodDiv))
            {
                #region メソッド区分が”1（インポート）”の場合

                // 1パラメータ目取得時に保存
                #endregion
            }
            else
            {
                result = false;
                resultCd = GetResultCode(0);
                resultMsg = GetResultMessage(ClientApiMethod.ManageClientCert, 0, paramNames[0]);
            }

            return result;
        }
    }
}
