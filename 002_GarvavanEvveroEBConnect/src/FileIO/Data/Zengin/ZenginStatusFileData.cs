/*
 * Holds the values of a status record: a fixed file ID of F4, a fixed all-space reserve area, and
 * eight strings supplied once through the constructor and exposed read-only. Nothing here is
 * parsed, padded or trimmed, so whatever widths the caller passes are what the properties return.
 * Reserve is the only value whose width this class sets. FileId and Reserve come from constants
 * rather than from fields, so every instance reports the same values for them.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Zengin
{
    /// <summary>
    /// 全銀形式状態情報ファイルデータ
    /// </summary>
    internal class ZenginStatusFileData : IFileData
    {
        #region "定数"
        /// <summary>
        /// ファイルID
        /// </summary>
        private const string FILE_ID = "F4";
        /// <summary>
        /// 予約長さ
        /// </summary>
        private const int RESERVE_LENGTH = 104;
        #endregion

        #region "フィールド"
        /// <summary>
        /// 上位通知要求リトライ
        /// </summary>
        private string statusAction;

        /// <summary>
        /// 状態通知
        /// </summary>
        private string statusCondition;

        /// <summary>
        /// 状態エラー
        /// </summary>
        private string statusError;

        /// <summary>
        /// レコード検証単位件数
        /// </summary>
        private string recordNum;

        /// <summary>
        /// テキスト検証単位件数
        /// </summary>
        private string textNum;

        /// <summary>
        /// 伝送処理強制終了
        /// </summary>
        private string exceptionResultCd;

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
        /// <param name="statusAction">上位通知要求リトライ</param>
        /// <param name="statusCondition">状態通知</param>
        /// <param name="statusError">状態エラー</param>
        /// <param name="recordNum">レコード検証単位件数</param>
        /// <param name="textNum">テキスト検証単位件数</param>
        /// <param name="exceptionResultCd">伝送処理強制終了</param>
        /// <param name="resultCd">結果コード</param>
        /// <param name="resultMessage">結果メッセージ</param>
        public ZenginStatusFileData(
            string statusAction,
            string statusCondition,
            string statusError,
            string recordNum,
            string textNum,
            string exceptionResultCd,
            string resultCd,
            string resultMessage
        )
        {
            // All eight values are stored exactly as given, with no length or null checks. Every
            // argument is a string, so swapping two arguments at a call site compiles without
            // complaint and silently exchanges their meanings.
            this.statusAction = statusAction;
            this.statusCondition = statusCondition;
            this.statusError = statusError;
            this.recordNum = recordNum;
            this.textNum = textNum;
            this.exceptionResultCd = exceptionResultCd;
            this.resultCd = resultCd;
            this.resultMessage = resultMessage;
        }
        #endregion

        #region "プロパティ"
        /// <summary>
        /// ファイルID
        /// </summary>
        public string FileId
        {
            get
            {
                // Comes from the constant rather than from a constructor argument, so every
                // instance reports F4 however it was built.
                return ZenginStatusFileData.FILE_ID;
            }
        }
        /// <summary>
        /// 上位通知要求リトライ
        /// </summary>
        public string StatusAction
        {
            get
            {
                return statusAction;
            }
        }
        /// <summary>
        /// 状態通知
        /// </summary>
        public string StatusCondition
        {
            get
            {
                return statusCondition;
            }
        }
        /// <summary>
        /// 状態エラー
        /// </summary>
        public string StatusError
        {
            get
            {
                return statusError;
            }
        }
        /// <summary>
        /// レコード検証単位件数
        /// </summary>
        public string RecordNum
        {
            get
            {
                // The verification count is returned exactly as it was passed, not as a number.
                // Any formatting, such as leading zeros or a fixed width, has to be supplied by
                // whoever builds the instance.
                return recordNum;
            }
        }
        /// <summary>
        /// テキスト検証単位件数
        /// </summary>
        public string TextNum
        {
            get
            {
                return textNum;
            }
        }
        /// <summary>
        /// 伝送処理強制終了
        /// </summary>
        public string ExceptionResultCd
        {
            get
            {
                return exceptionResultCd;
            }
        }
        /// <summary>
        /// 予約
        /// </summary>
        public string Reserve
        {
            get
            {
                // Builds the value on each call by left-padding an empty string with spaces to
                // RESERVE_LENGTH. The result is always 104 spaces and a new string on every read,
                // and changing RESERVE_LENGTH changes this width directly.
                string ret = string.Empty.PadLeft(ZenginStatusFileData.RESERVE_LENGTH, ' ');
                return ret;
            }
        }
        /// <summary>
        /// 結果コード
        /// </summary>
        public string ResultCd
        {
            get
            {
                return resultCd;
            }
        }
        /// <summary>
        /// 結果メッセージ
        /// </summary>
        public string ResultMessage
        {
            get
            {
                return resultMessage;
            }
        }
        #endregion
    }
}
