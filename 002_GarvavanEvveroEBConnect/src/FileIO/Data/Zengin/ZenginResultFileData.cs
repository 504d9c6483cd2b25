/*
 * Carries a result code and a result message as a pair that is set once through the constructor
 * and read back unchanged. Nothing is validated or parsed, and the class implements IFileData, so
 * it can be passed wherever an IFileData is expected.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Zengin
{
    /// <summary>
    /// 全銀形式結果情報ファイルデータ
    /// </summary>
    internal class ZenginResultFileData : IFileData
    {
        #region "フィールド"
        /// <summary>
        /// 結果コード
        /// </summary>
        private string resultCd;

        /// <summary>
        /// 結果メッセージ
        /// </summary>
        private string resultMessage;
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="resultCd">結果コード</param>
        /// <param name="resultMessage">結果メッセージ</param>
        public ZenginResultFileData(string resultCd, string resultMessage)
        {
            // Both values are stored exactly as given; a null or empty argument is returned as-is
            // by its property.
            this.resultCd = resultCd;
            this.resultMessage = resultMessage;
        }
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 結果コード
        /// </summary>
        public string ResultCd
        {
            get
            {
                return this.resultCd;
            }
        }
        /// <summary>
        /// 結果メッセージ
        /// </summary>
        public string ResultMessage
        {
            get
            {
                return this.resultMessage;
            }
        }
        #endregion
    }
}
