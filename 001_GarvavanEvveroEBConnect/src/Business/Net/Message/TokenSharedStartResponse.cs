/*
 * Holds the items of one response message as string properties. The three identifying items
 * (contents group code, request code, mode) and the three outcome items (return code, detail code,
 * error message) come first, followed by a two-dimensional code under TR_AUTH_2D_CODE. Its items
 * are the same as TokenSharedCertResponse's. Each accessor has a MessageAlias attribute pairing it
 * with its item name and marking it as getter or setter. The accessors do nothing beyond reading
 * and writing a private field, so whatever was last assigned, null included, is what a get
 * returns.
 */
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.Common;
using System.Security.Cryptography.X509Certificates;

namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    /*************************************************************************/
    /// <summary>
    /// TokenSharedStartResponseクラス
    /// 電子証明書共有往信（認証局左側）よりのリクエスト
    /// </summary>
    /*************************************************************************/
    internal class TokenSharedStartResponse : ICAResponse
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

        // 戻り値コード
        private const string ITEM_RETURN_CODE = "RETURN_CODE";

        // 詳細コード
        private const string ITEM_DETAIL_CODE = "DETAIL_CODE";

        // エラーメッセージ
        private const string ITEM_ERROR_MESSAGE = "ERROR_MESSAGE";

        // 取引認証２次元コード
        private const string ITEM_TR_AUTH_2D_CODE = "TR_AUTH_2D_CODE";



        //--------------------------------------
        // プロパティ
        //--------------------------------------

        // コンテンツ群コード
        private string contentsGroupCd;

        // リクエストコード
        private string requestCd;

        // モード
        private string mode;

        // 戻り値コード
        private string returnCd;

        // 詳細コード
        private string detailCd;

        // エラーメッセージ
        private string errorMessage;

        // 取引認証２次元コード
        private string trAuthTwodCd;


        /*********************************************************************/
        /// <summary>
        /// コンテンツ群コードのgetter/setter
        /// </summary>
        /// <value>コンテンツ群コード</value>
        /*********************************************************************/
        public string ContentsGroupCd
        {
            // One constant supplies the item name for both accessors, so they cannot drift apart
            // unless one of them is given a different constant.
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
            // The request code is never checked against an expected value by this class.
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
            // MODE passes through unchanged in both directions.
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
        /// 戻り値コードのgetter/setter
        /// </summary>
        /// <value>戻り値コード</value>
        /*********************************************************************/
        public string ReturnCd
        {
            // RETURN_CODE carries the outcome as text, and this class draws no conclusion from it.
            [MessageAlias(ITEM_RETURN_CODE, AccessorType.Getter)]
            get
            {
                return this.returnCd;
            }
            [MessageAlias(ITEM_RETURN_CODE, AccessorType.Setter)]
            set
            {
                this.returnCd = value;
            }
        }

        /*********************************************************************/
        /// <summary>
        /// 詳細コードのgetter/setter
        /// </summary>
        /// <value>詳細コード</value>
        /*********************************************************************/
        public string DetailCd
        {
            // The detail code is kept as given, null included, so a caller must handle its
            // absence.
            [MessageAlias(ITEM_DETAIL_CODE, AccessorType.Getter)]
            get
            {
                return this.detailCd;
            }
            [MessageAlias(ITEM_DETAIL_CODE, AccessorType.Setter)]
            set
            {
                this.detailCd = value;
            }
        }

        /*********************************************************************/
        /// <summary>
        /// エラーメッセージのgetter/setter
        /// </summary>
        /// <value>エラーメッセージ</value>
        /*********************************************************************/
        public string ErrorMessage
        {
            // ERROR_MESSAGE is stored verbatim, and setting it again replaces the earlier text
            // rather than adding to it.
            [MessageAlias(ITEM_ERROR_MESSAGE, AccessorType.Getter)]
            get
            {
                return this.errorMessage;
            }
            [MessageAlias(ITEM_ERROR_MESSAGE, AccessorType.Setter)]
            set
            {
                this.errorMessage = value;
            }
        }


        /*********************************************************************/
        /// <summary>
        /// 取引認証２次元コードのgetter/setter
        /// </summary>
        /// <value>取引認証２次元コード</value>
        /*********************************************************************/
        public string TrAuthTwodCd
        {
            // This is the same item name, TR_AUTH_2D_CODE, that TokenSharedCertResponse uses, so
            // the two classes carry this value under one name. Activation2CertResponse uses a
            // different one.
            [MessageAlias(ITEM_TR_AUTH_2D_CODE, AccessorType.Getter)]
            get
            {
                return this.trAuthTwodCd;
            }
            // The setter stores whatever string it receives, without trimming or checking its
            // length.
            [MessageAlias(ITEM_TR_AUTH_2D_CODE, AccessorType.Setter)]
            set
            {
                this.trAuthTwodCd = value;
            }
        }
    }
}
