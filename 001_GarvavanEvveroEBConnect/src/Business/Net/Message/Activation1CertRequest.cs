/*
 * Holds the fields of one request as plain string properties, with no logic beyond storing and
 * returning values. Each property's getter and setter are tagged with MessageAlias using the same
 * item-name constant, one marked Getter and one Setter. The name attached to an accessor therefore
 * comes from the constant, not from the property name. The class implements ICARequest. To the
 * four items every request class here carries, it adds a token serial number, an ACTV_ID value and
 * a token auth code.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    /// <summary>
    /// No constructor is declared, so the compiler-supplied parameterless one leaves every field
    /// null until a setter runs.
    /// </summary>
    class Activation1CertRequest : ICARequest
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
        /// トークン認証コード：國旭会剃真囲坿ｭ
        /// </summary>
        private const string ITEM_TOKEN_AUTH_CODE = "TOKEN_AUTH_CODE";

        /// <summary>
        /// Backing fields start as null, and setters store whatever they are given, including null
        /// or empty strings, with no checks.
        /// </summary>
        private string contentsGroupCd;
        private string requestCd;
        private string mode;
        private string softID;
        private string tokenSerialNumber;
        private string actvID;
        private string tokenAuthCd;

        /// <summary>
        /// コンテンツグループコード：爲鵜イ曳蚕司瑠巣赤窪
        /// </summary>
        public string ContentsGroupCd
        {
            // AttributeUsage on MessageAliasAttribute limits it to methods, which is why it sits
            // on the get and set accessors and not on the property itself.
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
            // Each accessor pair repeats the same pattern. A new item needs a constant, a field
            // and both accessors tagged, or the untagged accessor carries no alias.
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
            [MessageAlias(ITEM_ACTV_ID, Common.AccessorType.Getter)]
            get { return actvID; }
            [MessageAlias(ITEM_ACTV_ID, Common.AccessorType.Setter)]
            set { actvID = value; }
        }

        /// <summary>
        /// トークン認証コード：國旭会剃真囲坿ｭ
        /// </summary>
        public string TokenAuthCd
        {
            // Changing the ITEM_TOKEN_AUTH_CODE string changes the name on both accessors at once,
            // since both read the same constant.
            [MessageAlias(ITEM_TOKEN_AUTH_CODE, Common.AccessorType.Getter)]
            get { return tokenAuthCd; }
            [MessageAlias(ITEM_TOKEN_AUTH_CODE, Common.AccessorType.Setter)]
            set { tokenAuthCd = value; }
        }
    }
}
