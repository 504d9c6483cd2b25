/*
 * Holds the items of one request as string properties with no logic. Every getter and setter
 * carries a MessageAlias naming one item constant, marked Getter or Setter. It adds a
 * TR_TOKEN_SERIAL_NUMBER and a TR_AUTH_NUMBER to the four items every request class here carries.
 * TokenSharedStartRequest has the same items minus TR_AUTH_NUMBER.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    /// <summary>
    /// No constructor is declared, so all six fields stay null until their setters run.
    /// </summary>
    class TokenSharedCertRequest : ICARequest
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
        /// 振込元のトークンに登録された認証番号
        /// </summary>
        private const string ITEM_TR_AUTH_NUMBER = "TR_AUTH_NUMBER";

        private string contentsGroupCd;
        private string requestCd;
        private string mode;
        private string softID;
        /// <summary>
        /// trTokenSerialNumber maps to TR_TOKEN_SERIAL_NUMBER, a different item name from the
        /// TOKEN_SERIAL_NUMBER used by the activation certificate requests.
        /// </summary>
        private string trTokenSerialNumber;
        /// <summary>
        /// trAuthNumber maps to TR_AUTH_NUMBER, which is distinct from the AUTH_NUMBER item of
        /// Activation2CertRequest.
        /// </summary>
        private string trAuthNumber;

        /// <summary>
        /// コンテンツグループコード：爲鵜イ曳蚕司瑠巣赤窪
        /// </summary>
        public string ContentsGroupCd
        {
            // The first four properties use the same item strings as the other request classes
            // here.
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
        /// 振込元のトークンシリアル番号
        /// </summary>
        public string TrTokenSerialNumber
        {
            // Both accessors use ITEM_TR_TOKEN_SERIAL_NUMBER, so changing that constant renames
            // the item for reading and writing together.
            [MessageAlias(ITEM_TR_TOKEN_SERIAL_NUMBER, Common.AccessorType.Getter)]
            get { return trTokenSerialNumber; }
            [MessageAlias(ITEM_TR_TOKEN_SERIAL_NUMBER, Common.AccessorType.Setter)]
            set { trTokenSerialNumber = value; }
        }

        /// <summary>
        /// 振込元のトークンに登録された認証番号
        /// </summary>
        public string TrAuthNumber
        {
            // This property is the one item TokenSharedStartRequest lacks. The setter stores the
            // string unchecked, null included.
            [MessageAlias(ITEM_TR_AUTH_NUMBER, Common.AccessorType.Getter)]
            get { return trAuthNumber; }
            [MessageAlias(ITEM_TR_AUTH_NUMBER, Common.AccessorType.Setter)]
            set { trAuthNumber = value; }
        }
    }
}
