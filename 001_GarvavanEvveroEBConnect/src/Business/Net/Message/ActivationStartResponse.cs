/*
 * Carries one response's fields as string properties that store and return values with no logic.
 * Every getter and setter bears a MessageAlias naming its item constant, Getter on get and Setter
 * on set. It shares the echoed contents group code, request code and mode, plus the return code,
 * detail code and error message, with Activation1CertResponse. On top of these it holds an ACTV_ID
 * value and a string under TR_ACTIVATION1_2D_CODE.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    /// <summary>
    /// Compared with Activation1CertResponse, this class has an ActvID property and lacks the
    /// TR_ACTIVATION2_2D_CODE item.
    /// </summary>
    class ActivationStartResponse : ICAResponse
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
        /// 事前準備ID：恩佐定析 ID：ACTV_ID
        /// </summary>
        private const string ITEM_ACTV_ID = "ACTV_ID";
        /// <summary>
        /// 認証コード発行用の２次元コードを受信する
        /// </summary>
        private const string ITEM_TR_ACTIVATION1_2D_CODE = "TR_ACTIVATION1_2D_CODE";

        /// <summary>
        /// All eight fields are null on a new instance, so a property that is never set reads back
        /// as null.
        /// </summary>
        private string contentsGroupCd;
        private string requestCd;
        private string mode;
        private string returnCd;
        private string detailCd;
        private string errorMessage;
        private string actvID;
        private string trActivation1TwodCd;

        /// <summary>
        /// コンテンツグループコード：爲鵜イ曳蚕司瑠巣赤窪
        /// </summary>
        public string ContentsGroupCd
        {
            // Each property's two accessors name the same constant, so the alias strings can only
            // change together through that constant.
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
            // Mode, like ContentsGroupCd and RequestCd, is also present in each request class
            // here, under the same item name.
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
            // The return code, detail code and error message are kept as separate raw strings;
            // this class never parses or checks them.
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
        /// 事前準備ID：恩佐定析 ID：ACTV_ID
        /// </summary>
        public string ActvID
        {
            // ActvID uses the ACTV_ID item name, the same one Activation1CertRequest and
            // Activation2CertRequest use for their ActvID property.
            [MessageAlias(ITEM_ACTV_ID, Common.AccessorType.Getter)]
            get { return actvID; }
            [MessageAlias(ITEM_ACTV_ID, Common.AccessorType.Setter)]
            set { actvID = value; }
        }

        /// <summary>
        /// 認証コード発行用の２次元コードを受信する
        /// </summary>
        public string TrActivation1TwodCd
        {
            // TrActivation1TwodCd uses TR_ACTIVATION1_2D_CODE, the same item name as the matching
            // property in Activation1CertResponse.
            [MessageAlias(ITEM_TR_ACTIVATION1_2D_CODE, Common.AccessorType.Getter)]
            get { return trActivation1TwodCd; }
            [MessageAlias(ITEM_TR_ACTIVATION1_2D_CODE, Common.AccessorType.Setter)]
            set { trActivation1TwodCd = value; }
        }
        
    }
}
