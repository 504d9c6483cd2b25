/*
 * Validates the CheckPointClear client API call. Its one checked parameter, parameters[0], is a
 * path that FileUtilities.ExistsFileAndDirectory must report as FileDirResult.ParentDirectory. Any
 * other result fills the result code and message for position 0 through the base class helpers.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// The names array needs at least one entry, because the failure branch reads paramNames[0].
    /// </summary>
    internal class CheckPointClearParamChecker : BaseParamChecker
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名</param>
        public CheckPointClearParamChecker(string[] paramNames) : base(paramNames)
        {
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// クライアント API パラメータチェック（ CheckPointClear ）
        /// </summary>
        /// <param name="parameters">パラメータ（クライアント API より引数）</param>
        /// <param name="resultCd">処理結果コード格納用</param>
        /// <param name="resultMsg">処理結果メッセージ格納用</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        public bool Check(Parameters parameters, out string resultCd, out string resultMsg)
        {
            // 初期化
            bool isNormal = false;

            // パラメータを格納
            string outputBasePath = parameters[0];

            // 指定ディレクトリの存在チェック
            FileDirResult fileDirResult = FileUtilities.ExistsFileAndDirectory(outputBasePath);

            // 指定ディレクトリ・ファイルの存在チェックで結果が「親ディレクトリは存在する場合」の場合
            if (FileDirResult.ParentDirectory == fileDirResult)
            {
                // 正常
                isNormal = true;
                // Eight zeros is the success code that every checker in these files returns.
                resultCd = "00000000";
                resultMsg = null;
            }
            // 結果が上記以外の場合
            else
            {
                // 異常
                resultCd = this.GetResultCode(0);
                // Index 0 yields code 14001001 and a message naming the first parameter.
                resultMsg = this.GetResultMessage(ClientApiMethod.CheckPointClear, 0, paramNames[0]);
            }

            // 処理結果を返します。
            return isNormal;
        }
        #endregion
    }
}
