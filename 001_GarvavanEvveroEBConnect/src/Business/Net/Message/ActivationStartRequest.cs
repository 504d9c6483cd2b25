/*
 * Holds the four items found in every request class here as string properties with no logic:
 * contents group code, request code, mode and soft ID. Each accessor is tagged with MessageAlias
 * naming its item constant, Getter on get and Setter on set.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    /// <summary>
    /// Of the request classes here, this one has the fewest items; each of the others adds items on
    /// top of these four.
    /// </summary>
    class ActivationStartRequest : ICARequest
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
        /// Fields start null, and setters accept any string, including null or empty, without
        /// checks.
        /// </summary>
        private string contentsGroupCd;
        private string requestCd;
        private string mode;
        private string softID;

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
        /// ソフトID：哀亜鶯曳栄蕭瑠巣赤窪
        /// </summary>
        public string SoftID
        {
            // The SOFT_ID string here matches the one in the other request classes, so the alias
            // is identical across them.
            [MessageAlias(ITEM_SOFT_ID, Common.AccessorType.Getter)]
            get { return softID; }
            [MessageAlias(ITEM_SOFT_ID, Common.AccessorType.Setter)]
            set { softID = value; }
        }
    }
}
