using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// Checker for Claim. The only rule is that the parent directory of the path in argument 0
    /// exists.
    /// </summary>
    internal class ClaimParamChecker : BaseParamChecker
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名</param>
        public ClaimParamChecker(string[] paramNames) : base(paramNames)
        {
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// クライアント API パラメータチェック（ Claim ）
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
            bool isNormal = true;
            // Defaults to success; overwritten only on failure.
            resultCd = "00000000";
            resultMsg = null;

            // パラメータを格納
            string filePath = parameters[0];

            // 指定ディレクトリの存在チェック
            FileDirResult result = FileUtilities.ExistsFileAndDirectory(filePath);

            // 指定ディレクトリの存在が確認できなかった場合
            if (FileDirResult.ParentDirectory != result)
            {
                // 引数エラーコード・メッセージを作成
                resultCd = this.GetResultCode(0);
                // The message names parameter 0, the only one checked here.
                resultMsg = this.GetResultMessage(ClientApiMethod.Claim, 0, paramNames[0]);

                // The code and message are already set, so the caller reads them only when this
                // returns false.
                isNormal = false;
            }

            // 処理結果を返します。
            return isNormal;
        }
        #endregion
    }
}
