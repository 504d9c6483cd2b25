/*
 * Checks the eight directory-name parameters of the access point info call together. At least one
 * must be set, and each set one must resolve to ParentDirectory through
 * FileUtilities.ExistsFileAndDirectory. On failure, the result code and message come from the base
 * class helpers GetResultCode and GetResultMessage, keyed by the failing parameter's index and its
 * name in paramNames.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// GetAccessPointInfoの相関チェック
    /// </summary>
    /// <remarks>
    /// 単一項目チェックの処理は、{@link Garvavan.Evvero.EBConnect.ClientApi.ClientApi#GetAccessPointInfo GetAccessPointInfo}で実施。
    /// </remarks>
    /// <seealso cref="Garvavan.Evvero.EBConnect.ClientApi.ClientApi#GetAccessPointInfo">Garvavan.Evvero.EBConnect.ClientApi.ClientApi.GetAccessPointInfo</seealso>
    /// <version>1.0.0</version>
    internal class GetAccessPointInfoParamChecker : BaseParamChecker
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名のリスト</param>
        public GetAccessPointInfoParamChecker(string[] paramNames) : base(paramNames)
        { }

        /// <summary>
        /// 相関項目のチェック
        /// </summary>
        /// <remarks>8個のディレクトリ名のいずれかに値が設定され、
        /// 値が設定されたディレクトリ名の親ディレクトリが存在していることを確認。</remarks>
        /// <param name="parameters">パラメータ</param>
        /// <param name="resultCd">結果コード</param>
        /// <param name="resultMsg">エラーメッセージ</param>
        /// <returns>相関チェック結果（true:OK false:NG）</returns>
        public bool Check(Parameters parameters, out string resultCd, out string resultMsg)
        {
            bool result = true;
            resultCd = "00000000";
            resultMsg = null;

            // null 入力チェック
            // ディレクトリ有無チェック
            int count = 0;
            // Null entries are counted and skipped. The first non-null entry that does not report
            // ParentDirectory stops the loop and reports its own index i, so later entries are not
            // examined.
            for (int i = 0; i < 8; i++)
            {
                if (parameters[i] == null)
                {
                    count++;
                    continue;
                }
                FileDirResult res = FileUtilities.ExistsFileAndDirectory(parameters[i]);

                if (res != FileDirResult.ParentDirectory)
                {
                    resultCd = GetResultCode(i);
                    resultMsg = GetResultMessage(ClientApiMethod.GetAccessPointInfo, i, paramNames[i]);
                    result = false;
                    break;
                }
            }

            // 8個ともnull入力チェック
            if (count == 8)
            {
                // Reached only when all eight entries are null, which a break rules out. The error
                // is then reported against the first parameter, index 0.
                resultCd = GetResultCode(0);
                resultMsg = GetResultMessage(ClientApiMethod.GetAccessPointInfo, 0, paramNames[0]);
                result = false;
                return result;
            }

            return result;
        }
    }
}
