/*
 * Holds one request's fields as string properties whose getters and setters carry MessageAlias
 * tags naming the same item constant. It matches Activation1CertRequest item for item, except that
 * an AUTH_NUMBER item stands where that class has TOKEN_AUTH_CODE. The class does no validation or
 * conversion; each value is stored and returned as given.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    /// <summary>
    /// With no declared constructor, a new instance has all seven fields null.
    /// </summary>
    class Activation2CertRequest : ICARequest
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
        /// ソフトID：哀亜鶯曳栄蕭瑠巣赤窪
        /// </summary>
        private const string ITEM_SOFT_ID = "SOFT_ID";
        /// <summary>
        /// トークンシリアル番号：國旭会裏匯腎Column18
        /// </summary>
        private const string ITEM_TOKEN_SERIAL_NUMBER = "TOKEN_SERIAL_NUMBER";
        /// <summary>
        /// 事前準備ID：恩佐定析 ID：ACTV_ID
        /// </summary>
        private const string ITEM_ACTV_ID = "ACTV_ID";
        /// <summary>
        /// 認証番号：案等隔硲
        /// </summary>
        private const string ITEM_AUTH_NUMBER = "AUTH_NUMBER";

        /// <summary>
        /// Each field backs exactly one property and is written only by that property's setter.
        /// </summary>
        private string contentsGroupCd;
        private string requestCd;
        private string mode;
        private string softID;
        private string tokenSerialNumber;
        private string actvID;
        private string authNumber;

        /// <summary>
        /// コンテンツグループコード：爲鵜イ曳蚕司瑠巣赤窪
        /// </summary>
        public string ContentsGroupCd
        {
            // Both accessors of each property name the same item; only the AccessorType argument
            // tells the getter's tag from the setter's.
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
        /// ソフトID：哀亜鶯曳栄蕭瑠巣赤窪
        /// </summary>
        public string SoftID
        {
            // SoftID, like ContentsGroupCd, RequestCd and Mode, also appears in each of the other
            // request classes here under the same item name.
            [MessageAlias(ITEM_SOFT_ID, Common.AccessorType.Getter)]
            get { return softID; }
            [MessageAlias(ITEM_SOFT_ID, Common.AccessorType.Setter)]
            set { softID = value; }
        }

        /// <summary>
        /// トークンシリアル番号：國旭会裏匯腎Column18
        /// </summary>
        public string TokenSerialNumber
        {
            // TOKEN_SERIAL_NUMBER is the same item name Activation1CertRequest uses, while the
            // token-shared requests use TR_TOKEN_SERIAL_NUMBER instead.
            [MessageAlias(ITEM_TOKEN_SERIAL_NUMBER, Common.AccessorType.Getter)]
            get { return tokenSerialNumber; }
            [MessageAlias(ITEM_TOKEN_SERIAL_NUMBER, Common.AccessorType.Setter)]
            set { tokenSerialNumber = value; }
        }

        /// <summary>
        /// 事前準備ID：恩佐定析 ID：ACTV_ID
        /// </summary>
        public string ActvID
        {
            // ActvID carries the same ACTV_ID item name here as in Activation1CertRequest and
            // ActivationStartResponse.
            [MessageAlias(ITEM_ACTV_ID, Common.AccessorType.Getter)]
            get { return actvID; }
            [MessageAlias(ITEM_ACTV_ID, Common.AccessorType.Setter)]
            set { actvID = value; }
        }

        /// <summary>
        /// 認証番号：案等隔硲
        /// </summary>
        public string AuthNumber
        {
            // AuthNumber is the item that sets this class apart from Activation1CertRequest. Its
            // getter and setter both use ITEM_AUTH_NUMBER and differ only in AccessorType.
            [MessageAlias(ITEM_AUTH_NUMBER, Common.AccessorType.Getter)]
            get { return authNumber; }
            [MessageAlias(ITEM_AUTH_NUMBER, Common.AccessorType.Setter)]
            set { authNumber = value; }
        }
    }
}
