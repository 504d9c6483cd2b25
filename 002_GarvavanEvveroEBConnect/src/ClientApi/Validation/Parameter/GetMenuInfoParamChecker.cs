/*
 * Checks the custom directory parameter of the menu info call. It must be non-null, and
 * FileUtilities.ExistsFileAndDirectory must report ParentDirectory for it. Either failure is
 * reported with the base class's result code and message for parameter index 0.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// GetMenuInfoの相関チェック
    /// </summary>
    /// <remarks>
    /// 単一項目チェックの処理は、{@link Garvavan.Evvero.EBConnect.ClientApi.ClientApi#GetMenuInfo GetMenuInfo}で実施。
    /// </remarks>
    /// <seealso cref="Garvavan.Evvero.EBConnect.ClientApi.ClientApi#GetMenuInfo">Garvavan.Evvero.EBConnect.ClientApi.ClientApi.GetMenuInfo</seealso>
    /// <version>5.0.0</version>
    internal class GetMenuInfoParamChecker : BaseParamChecker
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名のリスト</param>
        /// <version>1.0.0</version>
        public GetMenuInfoParamChecker(string[] paramNames) : base(paramNames)
        { }

        /// <summary>
        /// 相関項目をチェックする
        /// </summary>
        /// <remarks>メニュー情報取得に必要な引数の値の有無をチェックする。
        /// 起動オプションの値の有無をチェックする。</remarks>
        /// <param name="parameters">パラメータ</param>
        /// <param name="resultCd">チェック結果コード</param>
        /// <param name="resultMsg">エラーメッセージ</param>
        /// <returns>チェック結果（true:OK false:NG）</returns>
        public bool Check(Parameters parameters, out string resultCd, out string resultMsg)
        {
            bool result = true;
            resultCd = "00000000";
            resultMsg = null;

            // 起動オプションの値の有無をチェックする
            string customDirName = parameters[0];
            // A null value is rejected before the file system is consulted, so
            // ExistsFileAndDirectory never receives null here.
            if (customDirName == null)
            {
                result = false;
            }
            else
            {
                var res = FileUtilities.ExistsFileAndDirectory(customDirName);
                if (res != FileDirResult.ParentDirectory)
                {
                    result = false;
                }
            }
            // The null case and a non-ParentDirectory result share this single index-0 code and
            // message, so the caller cannot tell them apart from the result.
            if (!result)
            {
                resultCd = GetResultCode(0);
                resultMsg = GetResultMessage(ClientApiMethod.GetMenuInfo, 0, paramNames[0]);
            }

            return result;
        }
    }
}
