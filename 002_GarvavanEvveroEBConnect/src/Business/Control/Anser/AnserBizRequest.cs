/*
 * Carries the properties, parameters and optional command of one ANSER business request, all fixed
 * at construction and exposed read-only. BalanceBizCtrler.Exec casts its IBizRequest to this type
 * and reads Properties and Parameters from it.
 */
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.Business.Control.Anser
{

    /// <summary>
    /// 機能：　ANSER用の業務ロジック入力変換クラス。
    /// </summary>
    internal class AnserBizRequest : IBizRequest
    {
        /// <summary>
        /// Holds the Properties instance passed in. BalanceBizCtrler reads it and writes SessionId
        /// and ReceivedRecord through it during an exchange.
        /// </summary>
        private Garvavan.Evvero.EBConnect.Common.Properties properties;

        private Parameters parameters;

        /// <summary>
        /// Remains null when the two-argument constructor is used; nothing in this class supplies a
        /// default.
        /// </summary>
        private BizRequestCommand requestCommand;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="properties">取引業務プロパティ</param>
        /// <param name="parameters">業務パラメータ</param>
        public AnserBizRequest(Garvavan.Evvero.EBConnect.Common.Properties properties, Parameters parameters)
        {
            this.properties = properties;
            this.parameters = parameters;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="properties">取引業務プロパティ</param>
        /// <param name="parameters">業務パラメータ</param>
        /// <param name="requestCommand">業務コマンド</param>
        public AnserBizRequest(Garvavan.Evvero.EBConnect.Common.Properties properties,
            Parameters parameters,
            BizRequestCommand requestCommand)
        {
            this.properties = properties;
            this.parameters = parameters;
            this.requestCommand = requestCommand;
        }

        /// <summary>
        /// 取引業務プロパティ
        /// </summary>
        public Garvavan.Evvero.EBConnect.Common.Properties Properties
        {
            get
            {
                return this.properties;
            }
        }

        /// <summary>
        /// 業務パラメータ
        /// </summary>
        public Parameters Parameters
        {
            get
            {
                return this.parameters;
            }
        }

        /// <summary>
        /// 業務コマンド
        /// </summary>
        public BizRequestCommand RequestCommand
        {
            get
            {
                return this.requestCommand;
            }

        }

    }
}
