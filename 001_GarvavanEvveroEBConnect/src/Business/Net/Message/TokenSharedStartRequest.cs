/*
 * Holds the items of one request as string properties with no logic. Each getter and setter is
 * tagged with MessageAlias naming its item constant, Getter on get and Setter on set. It carries
 * the four items every request class here has, plus a TR_TOKEN_SERIAL_NUMBER. It matches
 * TokenSharedCertRequest except that it lacks TR_AUTH_NUMBER.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    /// <summary>
    /// Without a declared constructor, all five fields start as null.
    /// </summary>
    class TokenSharedStartRequest : ICARequest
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
        /// 振込元のトークンシリアル番号
        /// </summary>
        private const string ITEM_TR_TOKEN_SERIAL_NUMBER = "TR_TOKEN_SERIAL_NUMBER";

        /// <summary>
        /// Each field is read and written only through its own property, with no checks on null or
        /// empty values.
        /// </summary>
        private string contentsGroupCd;
        private string requestCd;
        private string mode;
        private string softID;
        private string trTokenSerialNumber;

        /// <summary>
        /// コンテンツグループコード：爲鵜イ曳蚕司瑠巣赤窪
        /// </summary>
        public string ContentsGroupCd
        {
            // Getter and setter share one constant; only the AccessorType argument separates their
            // tags.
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
            // SOFT_ID is spelled the same here as in each other request class.
            [MessageAlias(ITEM_SOFT_ID, Common.AccessorType.Getter)]
            get { return softID; }
            [MessageAlias(ITEM_SOFT_ID, Common.AccessorType.Setter)]
            set { softID = value; }
        }

        /// <summary>
        /// 振込元のトークンシリアル番号
        /// </summary>
        public string TrTokenSerialNumber
        {
            // TR_TOKEN_SERIAL_NUMBER is the same item string TokenSharedCertRequest uses, while
            // the activation certificate requests use TOKEN_SERIAL_NUMBER.
            [MessageAlias(ITEM_TR_TOKEN_SERIAL_NUMBER, Common.AccessorType.Getter)]
            get { return trTokenSerialNumber; }
            [MessageAlias(ITEM_TR_TOKEN_SERIAL_NUMBER, Common.AccessorType.Setter)]
            set { trTokenSerialNumber = value; }
        }
    }
}
