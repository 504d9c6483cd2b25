/*
 * Validates the service-list (Z) call with one check: the first parameter, a storage path, is
 * passed to FileUtilities.ExistsFileAndDirectory and must come back as
 * FileDirResult.ParentDirectory. On failure, the result code and message come from the base
 * checker's helpers, keyed by parameter index 0 and the first parameter name.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// サービス一覧取得（Z）呼出 パラメータチェッククラス
    /// </summary>
    internal class GetServiceListParamChecker : BaseParamChecker
    {
        /// <summary>
        /// 引数を指定して初期化します。
        /// </summary>
        /// <param name="paramNames">パラメータ名の配列</param>
        public GetServiceListParamChecker(string[] paramNames) : base(paramNames)
        {
        }

        /// <summary>
        /// メソッド引数のObject配列を検証します。
        /// <br></br>
        /// 交換媒体格納パスが存在するかを検証します。
        /// </summary>
        /// <param name="parameters">パラメータ情報</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <param name="resultMsg">結果メッセージの格納先</param>
        /// <returns></returns>
        public bool Check(Parameters parameters, out string resultCd, out string resultMsg)
        {
            bool retBool = true;
            resultCd = "00000000";
            resultMsg = null;

            // 交換媒体格納パス
            string formatData = parameters[0];
            // Parameters is indexed directly at 0, so the path must be its first entry.
            FileDirResult dirvVal = FileUtilities.ExistsFileAndDirectory(formatData);
            if (FileDirResult.ParentDirectory != dirvVal)
            {
                retBool = false;
                // Index 0 ties the code and message to parameters[0] and paramNames[0]; the
                // message also names the GetServiceList method.
                resultCd = GetResultCode(0);
                resultMsg = GetResultMessage(ClientApiMethod.GetServiceList, 0, paramNames[0]);
            }

            return retBool;
        }
    }
}
