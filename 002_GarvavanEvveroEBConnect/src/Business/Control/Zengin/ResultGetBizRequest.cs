/*
 * Carries the inputs of one result-get run: the base class takes properties, config and order, and
 * this class adds the accept ID, command, GRB data, record length and session ID, set once in the
 * constructor and only read afterwards through getters that ResultGetBizCtrler uses.
 */
using Garvavan.Evvero.EBConnect.Common;
using Ebi = Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;

namespace Garvavan.Evvero.EBConnect.Business.Control.Zengin
{
    /**
     * 全銀ファイル転送結果ビジネス要求クラス
     * 
     * 作成日: 2010/08/10
     * 
     * 更新履歴：
     * 対応バージョン 日付        変更内容
     *  3.7.2.0     2010/08/10  新規作成
     *  3.8.3.0     2010/12/16  仕掛かり中をマージ
     *
     */
    class ResultGetBizRequest : ZenginBizRequest
    {
        #region BizRequest メンバ

        /**
         * コンストラクタ
         * 
         * 更新履歴：
         * 対応バージョン 日付        変更内容
         *  3.7.2.0     2010/08/10  新規作成
         */
        public ResultGetBizRequest(Ebi.Properties properties, 
                                   ZenginConfigFileData config,
                                   ZenginOrderFileData order,
                                   string acceptId,
                                   BizRequestCommand requestCommand,
                                   GrbData grbData,
                                   string recLength,
                                   string sessionId)
            : base(properties, config, order)
        {
            // Values are stored as given, with no checks.
            this.acceptId = acceptId;
            this.requestCommand = requestCommand;
            this.grbData = grbData;
            this.recLength = recLength;
            this.sessionId = sessionId;
        }

        #region Custom Members

        /// <summary>
        /// Sent as acceptID in the controller's result start request.
        /// </summary>
        private string acceptId;
        /// <summary>
        /// Chooses between stopping, resuming and saving in the controller's round trip 2 case.
        /// </summary>
        private BizRequestCommand requestCommand;
        /// <summary>
        /// May be null; the controller then skips every GRB update and uses its default start
        /// timeout.
        /// </summary>
        private GrbData grbData;
        /// <summary>
        /// Passed on as RecordCount when a received file is saved.
        /// </summary>
        private string recLength;
        /// <summary>
        /// The controller looks up a stored context under this ID, and names a new context with it
        /// when none is found.
        /// </summary>
        private string sessionId;


        #endregion
        #endregion

        #region プロパティ
        /// <summary>
        /// 受付IDを取得する
        /// </summary>
        public string AcceptId
        {
            get { return acceptId; }
        }
        /// <summary>
        /// リクエスト指示を取得する
        /// </summary>
        public BizRequestCommand RequestCommand
        {
            get { return requestCommand; }
        }
        /// <summary>
        /// groupデータを取得する
        /// </summary>
        public GrbData GrbData
        {
            get { return grbData; }
        }
        /// <summary>
        /// レングスを取得する
        /// </summary>
        public string RecLength
        {
            get { return recLength; }
        }
        /// <summary>
        /// セッションIDを取得する
        /// </summary>
        public string SessionId
        {
            get { return sessionId; }
        }

        #endregion
    }
}
