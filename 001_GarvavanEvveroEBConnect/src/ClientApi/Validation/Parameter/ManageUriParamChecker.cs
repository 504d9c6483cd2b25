/*
 * Validates ManageURI arguments by the division in parameters[0]. Division 0 requires the export
 * path in parameters[1] to make FileUtilities.ExistsFileAndDirectory return ParentDirectory.
 * Division 1 requires the overwrite flag in parameters[2] to be exactly "0" or "1". Any other
 * division fails on index 0 with code 14001001. Each branch checks a single parameter, so at most
 * one error is produced.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// ManageURI メソッドの各パラメータをチェックするコンポーネントです。
    /// </summary>
    internal class ManageUriParamChecker : BaseParamChecker
    {
        /// <summary>
        /// プロパティ情報をセットしてコンポーネントを初期化します。
        /// </summary>
        public ManageUriParamChecker(string[] paramNames)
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

                string exportFileRoute = (string)parameters[1];
                FileDirResult exportFileResult = FileUtilities.ExistsFileAndDirectory(exportFileRoute);
                // Any outcome other than ParentDirectory fails on index 1, which is code 14002001.
                if (exportFileResult != FileDirResult.ParentDirectory)
                {
                    result = false;
                    resultCd = GetResultCode(1);
                    resultMsg = GetResultMessage(ClientApiMethod.ManageURI, 1, paramNames[1]);
                }

                #endregion
            }
            else if ("1".Equals(methodDiv))
            {
                #region メソッド区分が”1（インポート）”の場合

                string urilistOverwriteFlg = (string)parameters[2];
                // A null flag fails here, because neither literal equals null. Values such as " 1"
                // or "01" fail as well.
                if (!"0".Equals(urilistOverwriteFlg) &&
                    !"1".Equals(urilistOverwriteFlg))
                {
                    result = false;
                    resultCd = GetResultCode(2);
                    resultMsg = GetResultMessage(ClientApiMethod.ManageURI, 2, paramNames[2]);
                }

                #endregion
            }
            else
            {
                result = false;
                resultCd = GetResultCode(0);
                resultMsg = GetResultMessage(ClientApiMethod.ManageURI, 0, paramNames[0]);
            }

            return result;
        }
    }
}
