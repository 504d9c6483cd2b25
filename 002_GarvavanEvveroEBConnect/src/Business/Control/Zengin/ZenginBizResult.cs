/*
 * Holds the outcome of one Zengin business step: a result code, a message, a session id, a status
 * code and a temporary-save flag. All values are set once in a constructor and afterwards can only
 * be read through the properties, so an instance does not change after it is built.
 */
namespace Garvavan.Evvero.EBConnect.Business.Control.Zengin
{
    internal class ZenginBizResult : IBizResult
    {
        private string resultCd;
        private string resultMsg;
        private string sessionId;
        private string statusCd;
        private bool isTemporarySaved;

        public ZenginBizResult(string resultCd, string resultMsg, string sessionId, string statusCd, bool isTemporarySaved)
        {
            this.resultCd = resultCd;
            this.resultMsg = resultMsg;
            this.sessionId = sessionId;
            this.statusCd = statusCd;
            this.isTemporarySaved = isTemporarySaved;
        }

        /// <summary>
        /// Callers with no temporary-save state use this overload, which leaves IsTemporarySaved
        /// false; otherwise it matches the five-argument constructor.
        /// </summary>
        public ZenginBizResult(string resultCd, string resultMsg, string sessionId, string statusCd)
        {
            this.resultCd = resultCd;
            this.resultMsg = resultMsg;
            this.sessionId = sessionId;
            this.statusCd = statusCd;
            this.isTemporarySaved = false;
        }

        public string ResultCd
        {
            get { return resultCd; }
        }

        public string ResultMsg
        {
            get { return resultMsg; }
        }

        public string SessionId
        {
            get { return sessionId; }
        }

        public string StatusCd
        {
            get { return statusCd; }
        }

        public bool IsTemporarySaved
        {
            get { return isTemporarySaved; }
        }

    }
}
