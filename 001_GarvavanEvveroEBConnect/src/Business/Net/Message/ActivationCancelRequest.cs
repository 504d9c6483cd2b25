/*
 * Holds the items of one outgoing request as string properties. Contents group code, request code
 * and mode are shared with the other message classes here, and SOFT_ID and ACTV_ID are added. It
 * implements ICARequest rather than ICAResponse and has no return code, detail code or error
 * message. Each accessor has a MessageAlias attribute giving its item name and whether it is the
 * getter or the setter. The bodies only store and return private fields, so whatever the caller
 * assigns, null included, is exactly what the accessors return.
 */
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.Common;
using System.Security.Cryptography.X509Certificates;

namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    /*************************************************************************/
    /// <summary>
    /// ActivationCancelRequestクラス
    /// 電子証明書失効/往信（EB利用局左側）サービスのリクエスト
    /// </summary>
    /*************************************************************************/
    internal class ActivationCancelRequest : ICARequest
    {
        //--------------------------------------
        // プロパティ要素名の定数定義
        //--------------------------------------

        // コンテンツ群コード
        private const string ITEM_CONTENTS_GROUP_CODE = "CONTENTS_GROUP_CODE";

        // リクエストコード
        private const string ITEM_REQUEST_CODE = "REQUEST_CODE";

        // モード
        private const string ITEM_MODE = "MODE";

        // ソフトID
        private const string ITEM_SOFT_ID = "SOFT_ID";

        // 復号用パスワード
        private const string ITEM_ACTV_ID = "ACTV_ID";

        //--------------------------------------
        // プロパティ
        //--------------------------------------

        // コンテンツ群コード
        private string contentsGroupCd;

        // リクエストコード
        private string requestCd;

        // モード
        private string mode;

        // ソフトID
        private string softID;

        // 復号用パスワード
        private string actvID;

        /*********************************************************************/
        /// <summary>
        /// コンテンツ群コードのgetter/setter
        /// </summary>
        /// <value>コンテンツ群コード</value>
        /*********************************************************************/
        public string ContentsGroupCd
        {
            // One constant names the item for both accessors. Renaming the property does not
            // change the name the attribute carries.
            [MessageAlias(ITEM_CONTENTS_GROUP_CODE, AccessorType.Getter)]
            get
            {
                return this.contentsGroupCd;
            }
            [MessageAlias(ITEM_CONTENTS_GROUP_CODE, AccessorType.Setter)]
            set
            {
                this.contentsGroupCd = value;
            }
        }


        /*********************************************************************/
        /// <summary>
        /// リクエストコードのgetter/setter
        /// </summary>
        /// <value>リクエストコード</value>
        /*********************************************************************/
        public string RequestCd
        {
            // The request code is stored exactly as assigned. Nothing here checks that it matches
            // this request type.
            [MessageAlias(ITEM_REQUEST_CODE, AccessorType.Getter)]
            get
            {
                return this.requestCd;
            }
            [MessageAlias(ITEM_REQUEST_CODE, AccessorType.Setter)]
            set
            {
                this.requestCd = value;
            }
        }

        /*********************************************************************/
        /// <summary>
        /// モードのgetter/setter
        /// </summary>
        /// <value>モード</value>
        /*********************************************************************/
        public string Mode
        {
            // MODE is not interpreted by this class; any string, or null, is accepted.
            [MessageAlias(ITEM_MODE, AccessorType.Getter)]
            get
            {
                return this.mode;
            }
            [MessageAlias(ITEM_MODE, AccessorType.Setter)]
            set
            {
                this.mode = value;
            }
        }

        /*********************************************************************/
        /// <summary>
        /// ソフトIDのgetter/setter
        /// </summary>
        /// <value>ソフトID</value>
        /*********************************************************************/
        public string SoftID
        {
            // SOFT_ID is one of the two items this request has that no other class shown here has.
            // It is held as a plain string with no length or format check.
            [MessageAlias(ITEM_SOFT_ID, AccessorType.Getter)]
            get
            {
                return this.softID;
            }
            // Assigning again replaces the earlier value; the setter keeps no history.
            [MessageAlias(ITEM_SOFT_ID, AccessorType.Setter)]
            set
            {
                this.softID = value;
            }
        }

        /*********************************************************************/
        /// <summary>
        /// 復号用パスワードのgetter/setter
        /// </summary>
        /// <value>復号用パスワード</value>
        /*********************************************************************/
        public string ActvID
        {
            // ACTV_ID is held in an ordinary string field and returned as is. The item name
            // differs from the property name only in case and separator.
            [MessageAlias(ITEM_ACTV_ID, AccessorType.Getter)]
            get
            {
                return this.actvID;
            }
            // The setter accepts null, and a later get then returns null.
            [MessageAlias(ITEM_ACTV_ID, AccessorType.Setter)]
            set
            {
                this.actvID = value;
            }
        }
    }
}
