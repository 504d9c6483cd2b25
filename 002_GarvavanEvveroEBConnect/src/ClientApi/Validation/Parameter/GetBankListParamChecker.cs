/*
 * Checks the output file path of the bank list call: FileUtilities.ExistsFileAndDirectory must
 * report ParentDirectory for parameters[0]. Otherwise the base class helpers build the result code
 * and message for parameter index 0. On success, the code is "00000000" and the message is null.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// GetBankListの相関チェック
    /// </summary>
    /// <remarks>
    /// 単一項目チェックの処理は、{@link Garvavan.Evvero.EBConnect.ClientApi.ClientApi#GetBankList GetBankList}で実施。
    /// </remarks>
    /// <seealso cref="Garvavan.Evvero.EBConnect.ClientApi.ClientApi#GetBankList">Garvavan.Evvero.EBConnect.ClientApi.ClientApi.GetBankList</seealso>
    /// <version>1.0.0</version>
    internal class GetBankListParamChecker : BaseParamChecker
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名のリスト</param>
        public GetBankListParamChecker(string[] paramNames) : base(paramNames)
        { }

        /// <summary>
        /// 相関項目のチェック
        /// </summary>
        /// <remarks>出力先ファイルパスのディレクトリ存在チェック。</remarks>
        /// <param name="parameters">パラメータ</param>
        /// <param name="resultCd">結果コード</param>
        /// <param name="resultMsg">エラーメッセージ</param>
        /// <returns>相関チェック結果（true:OK false:NG）</returns>
        public bool Check(Parameters parameters, out string resultCd, out string resultMsg)
        {
            bool result = true;
            resultCd = "00000000";
            resultMsg = null;

            // 出力先ファイルパスのディレクトリ存在チェック
            string outputFileName = parameters[0];
            FileDirResult res = FileUtilities.ExistsFileAndDirectory(outputFileName);
            // Any result other than ParentDirectory fails, including File. The same FileDirResult
            // value is treated as success for Request data in the execute-call checks.
            if (res != FileDirResult.ParentDirectory)
            {
                resultCd = GetResultCode(0);
                resultMsg = GetResultMessage(ClientApiMethod.GetBankList, 0, paramNames[0]);
                result = false;
            }

            return result;
        }
    }
}
