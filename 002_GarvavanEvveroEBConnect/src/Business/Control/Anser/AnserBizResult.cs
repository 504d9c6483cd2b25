/*
 * Holds the outcome of one ANSER business operation as seven values set once in the constructor
 * and exposed through read-only properties, with no validation. BalanceBizCtrler builds it with a
 * status code of NormalEnd, UserCancel, ErrorContinuable or ErrorUncontinuable. Alongside the
 * status it records the server's result code and message, the last telegram code and the
 * temporary-save flag.
 */
namespace Garvavan.Evvero.EBConnect.Business.Control.Anser
{

    /// <summary>
    /// 機能：　ANSER用の業務ロジック出力変換クラス。
    /// </summary>
    internal class AnserBizResult : IBizResult
    {
        /// <summary>
        /// Either the server's result code or a code fixed by the caller. For example,
        /// BalanceBizCtrler uses 00000000 for an ignored exception or for an abnormal end that
        /// arrives after the final request.
        /// </summary>
        private string resultCd;

        private string resultMsg;

        /// <summary>
        /// Business information that BalanceBizCtrler takes from the last-data response, or from an
        /// abnormal-end response that came before the final request.
        /// </summary>
        private string endingMessage;

        /// <summary>
        /// Stays at the caller's blank default unless an abnormal-end response supplies a reason
        /// code.
        /// </summary>
        private string endingReasonCode;

        /// <summary>
        /// Telegram code of the last response received, or the context's stored code when an
        /// ignorable exception ends the exchange.
        /// </summary>
        private string lastResTeleCode;

        /// <summary>
        /// True once any response in the exchange has been written to the temporary file.
        /// </summary>
        private bool isTemporarySaved;

        /// <summary>
        /// Status name chosen by the caller; nothing here restricts the value.
        /// </summary>
        private string statusCd;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="resultCd">処理結果コード</param>
        /// <param name="resultMsg">処理結果メッセージ</param>
        /// <param name="endingMessage">終了メッセージ</param>
        /// <param name="endingReasonCode">終了理由コード</param>
        /// <param name="lastResTeleCode">最後に受け取った電文のコード</param>
        /// <param name="isTemporarySaved">一時保存が行われたかのフラグ</param>
        /// <param name="statusCd">ステータスコード</param>
        public AnserBizResult(string resultCd, string resultMsg,
            string endingMessage, string endingReasonCode,
           string lastResTeleCode, bool isTemporarySaved, string statusCd)
        {
            this.resultCd = resultCd;
            this.resultMsg = resultMsg;
            this.endingMessage = endingMessage;
            this.endingReasonCode = endingReasonCode;
            this.lastResTeleCode = lastResTeleCode;
            this.isTemporarySaved = isTemporarySaved;
            this.statusCd = statusCd;
        }

        /// <summary>
        /// 処理結果コード
        /// </summary>
        public string ResultCd
        {
            get
            {
                return this.resultCd;
            }

        }

        /// <summary>
        /// 処理結果メッセージ
        /// </summary>
        public string ResultMsg
        {
            get
            {
                return this.resultMsg;
            }
        }

        /// <summary>
        /// 電文の最終コード
        /// </summary>
        public string LastResTeleCode
        {
            get
            {
                return this.lastResTeleCode;
            }
        }

        /// <summary>
        /// 終了メッセージ
        /// </summary>
        public string EndingMessage
        {
            get
            {
                return this.endingMessage;
            }
        }

        /// <summary>
        /// 終了理由コード
        /// </summary>
        public string EndingReasonCode
        {
            get
            {
                return this.endingReasonCode;
            }
        }

        /// <summary>
        /// 一時保存が行われたかのフラグ
        /// </summary>
        public bool IsTemporarySaved
        {
            get
            {
                return this.isTemporarySaved;
            }
        }

        /// <summary>
        /// ステータスコード
        /// </summary>
        public string StatusCd
        {
            get
            {
                return this.statusCd;
            }
        }
    }
}
