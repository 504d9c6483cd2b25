/*
 * Checks that the output directory of the input item list call resolves to ParentDirectory through
 * FileUtilities.ExistsFileAndDirectory. If it does not, the base class builds the result code and
 * message for parameter index 0; otherwise the method returns "00000000" and a null message.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// GetInputItemListの相関チェック
    /// </summary>
    /// <remarks>
    /// 単一項目チェックの処理は、{@link Garvavan.Evvero.EBConnect.ClientApi.ClientApi#GetInputItemList GetInputItemList}で実施。
    /// </remarks>
    /// <seealso cref="Garvavan.Evvero.EBConnect.ClientApi.ClientApi#GetInputItemList">Garvavan.Evvero.EBConnect.ClientApi.ClientApi.GetInputItemList</seealso>
    /// <version>1.0.0</version>
    internal class GetInputItemListParamChecker : BaseParamChecker
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名のリスト</param>
        public GetInputItemListParamChecker(string[] paramNames) : base(paramNames)
        { }

        /// <summary>
        /// 相関項目のチェック
        /// </summary>
        /// <remarks>出力先ディレクトリのディレクトリ存在チェック。</remarks>
        /// <param name="parameters">パラメータ</param>
        /// <param name="resultCd">結果コード</param>
        /// <param name="resultMsg">エラーメッセージ</param>
        /// <returns>相関チェック結果（true:OK false:NG）</returns>
        public bool Check(Parameters parameters, out string resultCd, out string resultMsg)
        {
            bool result = true;
            resultCd = "00000000";
            resultMsg = null;

            // 出力先ディレクトリのディレクトリ存在チェック
            string outputDirName = parameters[0];
            // The value is a directory name, but the check still requires ParentDirectory, the
            // same result the file-path checkers require.
            FileDirResult res = FileUtilities.ExistsFileAndDirectory(outputDirName);
            if (res != FileDirResult.ParentDirectory)
            {
                resultCd = GetResultCode(0);
                resultMsg = GetResultMessage(ClientApiMethod.GetInputItemList, 0, paramNames[0]);
                result = false;
            }

            return result;
        }
    }
}
