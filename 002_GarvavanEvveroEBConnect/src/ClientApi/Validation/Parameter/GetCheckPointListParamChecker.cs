/*
 * Checks that the output file path of the checkpoint list call resolves to ParentDirectory through
 * FileUtilities.ExistsFileAndDirectory. When it does not, the base class's code and message for
 * parameter index 0 are reported.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// GetCheckPointListの相関チェック
    /// </summary>
    /// <remarks>
    /// 単一項目チェックの処理は、{@link Garvavan.Evvero.EBConnect.ClientApi.ClientApi#GetCheckPointList GetCheckPointList}で実施。
    /// </remarks>
    /// <seealso cref="Garvavan.Evvero.EBConnect.ClientApi.ClientApi#GetCheckPointList">Garvavan.Evvero.EBConnect.ClientApi.ClientApi.GetCheckPointList</seealso>
    /// <version>1.0.0</version>
    internal class GetCheckPointListParamChecker : BaseParamChecker
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名のリスト</param>
        public GetCheckPointListParamChecker(string[] paramNames) : base(paramNames)
        { }

        /// <summary>
        /// 相関項目のチェック
        /// </summary>
        /// <remarks>出力先ファイルパスのディレクトリ存在チェック。</remarks>
        /// <param name="parameters">パラメータ</param>
        /// <param name="resultCd">返却コード</param>
        /// <param name="resultMsg">エラーメッセージ</param>
        /// <returns>相関チェック結果（true:OK false:NG）</returns>
        public bool Check(Parameters parameters, out string resultCd, out string resultMsg)
        {
            // Starts false and becomes true only in the success branch. Both branches assign the
            // two out parameters, which C# requires before returning.
            bool checkResult = false;

            // 出力先ファイルパスのディレクトリ存在チェック
            var outputFileName = parameters[0];
            var ret = FileUtilities.ExistsFileAndDirectory(outputFileName);
            if (ret == FileDirResult.ParentDirectory)
            {
                checkResult = true;
                resultCd = "00000000";
                resultMsg = null;
            }
            else
            {
                // The failure code and message are keyed by index 0, with the parameter name taken
                // from paramNames[0].
                resultCd = GetResultCode(0);
                resultMsg = GetResultMessage(ClientApiMethod.GetCheckPointList, 0, paramNames[0]);
            }

            return checkResult;
        }
    }
}
