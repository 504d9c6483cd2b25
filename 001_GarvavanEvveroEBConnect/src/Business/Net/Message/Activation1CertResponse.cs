/*
 * Carries the fields of one response as string properties that only store and return values. As in
 * the request classes, each getter and setter is tagged with MessageAlias naming the same item
 * constant, marked Getter or Setter respectively. Besides the echoed contents group code, request
 * code and mode, it holds a return code, a detail code and an error message. It also holds two
 * 2D-code strings, one under TR_ACTIVATION2_2D_CODE and one under TR_ACTIVATION1_2D_CODE.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    /// <summary>
    /// Unlike ActivationStartResponse, this class has no ActvID property but carries both 2D-code
    /// items.
    /// </summary>
    class Activation1CertResponse : ICAResponse
    {
        /// <summary>
        /// コンテンツグループコード：爲鵜イ曳蚕司瑠巣赤窪
        /// </summary>
        private const string ITEM_CONTENTS_GROUP_CODE = "CONTENTS_GROUP_CODE";
        /// <summary>
        /// リクエストコード(機能コード)：威蚕丞蚕爲鞍稼い
        /// </summary>
        private const string ITEM_REQUEST_CODE = "REQUEST_CODE";
        /// <summary>
        /// モード：威巣夷
        /// </summary>
        private const string ITEM_MODE = "MODE";
        /// <summary>
        /// リターンコード：硲什瑠巣赤窪
        /// </summary>
        private const string ITEM_RETURN_CODE = "RETURN_CODE";
        /// <summary>
        /// 詳細コード：燕瑳佐瑠巣赤窪
        /// </summary>
        private const string ITEM_DETAIL_CODE = "DETAIL_CODE";
        /// <summary>
        /// エラーメッセージ：紺誓般圭瑠巣赤窪
        /// </summary>
        private const string ITEM_ERROR_MESSAGE = "ERROR_MESSAGE";
        /// <summary>
        /// 事前準備ID発行用の２次元コード
        /// Columnは事前準備ID発行用の２次元コードを受信する
        /// </summary>
        private const string ITEM_TR_ACTIVATION2_2D_CODE = "TR_ACTIVATION2_2D_CODE";
        /// <summary>
        /// 認証コード発行用の２次元コード
        /// Columnは認証コード発行用の２次元コードを受信する
        /// </summary>
        private const string ITEM_TR_ACTIVATION1_2D_CODE = "TR_ACTIVATION1_2D_CODE";

        /// <summary>
        /// All eight fields default to null, so an item that was never assigned reads back as null,
        /// not as an empty string.
        /// </summary>
        private string contentsGroupCd;
        private string requestCd;
        private string mode;
        private string returnCd;
        private string detailCd;
        private string errorMessage;
        /// <summary>
        /// Field and property names use Twod where the item names use 2D; only the constant value
        /// reaches the attribute.
        /// </summary>
        private string trActivation2TwodCd;
        private string trActivation1TwodCd;

        /// <summary>
        /// コンテンツグループコード：爲鵜イ曳蚕司瑠巣赤窪
        /// </summary>
        public string ContentsGroupCd
        {
            [MessageAlias(ITEM_CONTENTS_GROUP_CODE, Common.AccessorType.Getter)]
            get { return contentsGroupCd; }
            [MessageAlias(ITEM_CONTENTS_GROUP_CODE, Common.AccessorType.Setter)]
            set { contentsGroupCd = value; }
        }

        /// <summary>
        /// リクエストコード(機能コード)：威蚕丞蚕爲鞍稼い
        /// </summary>
        public string RequestCd
        {
            [MessageAlias(ITEM_REQUEST_CODE, Common.AccessorType.Getter)]
            get { return requestCd; }
            [MessageAlias(ITEM_REQUEST_CODE, Common.AccessorType.Setter)]
            set { requestCd = value; }
        }

        /// <summary>
        /// モード：威巣夷
        /// </summary>
        public string Mode
        {
            [MessageAlias(ITEM_MODE, Common.AccessorType.Getter)]
            get { return mode; }
            [MessageAlias(ITEM_MODE, Common.AccessorType.Setter)]
            set { mode = value; }
        }

        /// <summary>
        /// リターンコード：硲什瑠巣赤窪
        /// </summary>
        public string ReturnCd
        {
            // ReturnCd, DetailCd and ErrorMessage are plain strings, and nothing in this class
            // interprets them or checks that they agree.
            [MessageAlias(ITEM_RETURN_CODE, Common.AccessorType.Getter)]
            get { return returnCd; }
            [MessageAlias(ITEM_RETURN_CODE, Common.AccessorType.Setter)]
            set { returnCd = value; }
        }

        /// <summary>
        /// 詳細コード：燕瑳佐瑠巣赤窪
        /// </summary>
        public string DetailCd
        {
            [MessageAlias(ITEM_DETAIL_CODE, Common.AccessorType.Getter)]
            get { return detailCd; }
            [MessageAlias(ITEM_DETAIL_CODE, Common.AccessorType.Setter)]
            set { detailCd = value; }
        }

        /// <summary>
        /// エラーメッセージ：紺誓般圭瑠巣赤窪
        /// </summary>
        public string ErrorMessage
        {
            [MessageAlias(ITEM_ERROR_MESSAGE, Common.AccessorType.Getter)]
            get { return errorMessage; }
            [MessageAlias(ITEM_ERROR_MESSAGE, Common.AccessorType.Setter)]
            set { errorMessage = value; }
        }

        /// <summary>
        /// 事前準備ID発行用の２次元コード
        /// Columnは事前準備ID発行用の２次元コードを受信する
        /// </summary>
        public string TrActivation2TwodCd
        {
            // The property number and the item number match: TrActivation2TwodCd uses
            // TR_ACTIVATION2_2D_CODE and TrActivation1TwodCd uses TR_ACTIVATION1_2D_CODE, so
            // swapping one constant would cross the two values.
            [MessageAlias(ITEM_TR_ACTIVATION2_2D_CODE, Common.AccessorType.Getter)]
            get { return trActivation2TwodCd; }
            [MessageAlias(ITEM_TR_ACTIVATION2_2D_CODE, Common.AccessorType.Setter)]
            set { trActivation2TwodCd = value; }
        }

        /// <summary>
        /// 認証コード発行用の２次元コード
        /// Columnは認証コード発行用の２次元コードを受信する
        /// </summary>
        public string TrActivation1TwodCd
        {
            // Getter and setter share one constant. If they named different items, a value written
            // under one name would be read under the other.
            [MessageAlias(ITEM_TR_ACTIVATION1_2D_CODE, Common.AccessorType.Getter)]
            get { return trActivation1TwodCd; }
            [MessageAlias(ITEM_TR_ACTIVATION1_2D_CODE, Common.AccessorType.Setter)]
            set { trActivation1TwodCd = value; }
        }

    }
}
