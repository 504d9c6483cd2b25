/*
 * Base for the per-method parameter checkers: it keeps the display names of a method's parameters
 * and turns a failing zero-based index into an eight-digit result code and a message naming the
 * method and the parameter. A static table maps each ClientApiMethod value to its method name. The
 * static constructor creates that table empty, and the first instance constructor fills it with 20
 * entries. Derived Check methods pass the same index to GetResultCode and GetResultMessage, so the
 * code and the message always agree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// 各パラメータチェッククラスの基底クラスです。
    /// </summary>
    internal abstract class BaseParamChecker
    {
        #region enum型に対する静的プロパティ用の定数定義
        /// <summary>
        /// Executeメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_EXECUTE = "Execute";

        /// <summary>
        /// Cancelメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_CANCEL = "Cancel";

        /// <summary>
        /// Confirmメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_CONFIRM = "Confirm";

        /// <summary>
        /// Claimメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_CLAIM = "Claim";

        /// <summary>
        /// CheckPointClearメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_CHECK_POINT_CLEAR = "CheckPointClear";

        /// <summary>
        /// GetServiceListメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_GET_SERVICE_LIST = "GetServiceList";

        /// <summary>
        /// GetInputItemListメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_GET_INPUT_ITEM_LIST = "GetInputItemList";

        /// <summary>
        /// GetAccessPointInfoメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_GET_ACCESS_POINT_INFO = "GetAccessPointInfo";

        /// <summary>
        /// GetMenuInfoメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_GET_MENU_INFO = "GetMenuInfo";

        /// <summary>
        /// GetCheckPointListメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_GET_CHECK_POINT_LIST = "GetCheckPointList";

        /// <summary>
        /// ExecuteZメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_EXECUTE_Z = "ExecuteZ";

        /// <summary>
        /// CheckPointZメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_CHECK_POINT_Z = "CheckPointZ";

        /// <summary>
        /// ManageURIメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_MANAGE_URI = "ManageURI";

        /// <summary>
        /// ManageClientCertメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_MANAGE_CLIENT_CERT = "ManageClientCert";

        /// <summary>
        /// GetClientCertメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_GET_CLIENT_CERT = "GetClientCert";

        /// <summary>
        /// GetBankListメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_GET_BANK_LIST = "GetBankList";

        /// <summary>
        /// GetResultZメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_GET_RESULT_Z = "GetResultZ";

        /// <summary>
        /// ConfirmZメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_CONFIRM_Z = "ConfirmZ";

        /// <summary>
        /// ActivateTokenメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_ACTIVATE_TOKEN = "ActivateToken";
        /// <summary>
        /// ShareTokenメソッドを示す文字列の定数
        /// </summary>
        private const string CLAPI_SHARE_TOKEN = "ShareToken";
        #endregion

        #region チェック結果メッセージ用の定数定義

        /// <summary>
        /// 不要パラメータの表示名
        /// </summary>
        protected const string RM_PARAM_NAME_EXCESS_PARAM = "不要パラメータ";

        #endregion

        #region プロパティの定義

        /// <summary>
        /// パラメータ表示名の取得・設定
        /// </summary>
        protected ReadOnlyCollection<string> paramNames;

        #endregion

        #region メンバ変数の定義

        /// <summary>
        /// ClientApiMethodから文字列型に変換するための、辞書型のメンバ変数です。
        /// </summary>
        private static readonly Dictionary<ClientApiMethod, string> METHOD_NAME_LIST;

        #endregion

        /// <summary>
        /// 静的コンストラクタです。
        /// </summary>
        static BaseParamChecker()
        {
            // Created empty here and filled by the instance constructor, so GetResultMessage works
            // only after at least one checker has been constructed.
            METHOD_NAME_LIST = new Dictionary<ClientApiMethod, string>();
        }

        /// <summary>
        /// パラメータ表示名
        /// 外部クラスによるメンバの初期化を防止する
        /// </summary>
        /// <param name="paramNames"></param>
        public BaseParamChecker(string[] paramNames)
        {
            // A null array leaves paramNames null. Derived checkers index paramNames only when
            // they report an error, so the array must hold a name for every index a checker can
            // report, which is 0 to 7 for GetClientCert.
            if (paramNames != null)
            {
                // Array.AsReadOnly wraps the caller's array without copying it, so later changes
                // to that array show through paramNames.
                this.paramNames = Array.AsReadOnly(paramNames);
            }

            #region メソッド名のリスト

            // The table is filled only while it is empty, so later checkers do not call Add again.
            // A repeated Add would throw ArgumentException on the duplicate key.
            if (METHOD_NAME_LIST.Count == 0)
            {
                // Only the ClientApiMethod values listed here can be passed to GetResultMessage; a
                // value missing from this table makes its lookup throw KeyNotFoundException.
                METHOD_NAME_LIST.Add(ClientApiMethod.Execute, CLAPI_EXECUTE);
                METHOD_NAME_LIST.Add(ClientApiMethod.Cancel, CLAPI_CANCEL);
                METHOD_NAME_LIST.Add(ClientApiMethod.Confirm, CLAPI_CONFIRM);
                METHOD_NAME_LIST.Add(ClientApiMethod.Claim, CLAPI_CLAIM);
                METHOD_NAME_LIST.Add(ClientApiMethod.CheckPointClear, CLAPI_CHECK_POINT_CLEAR);
                METHOD_NAME_LIST.Add(ClientApiMethod.GetServiceList, CLAPI_GET_SERVICE_LIST);
                METHOD_NAME_LIST.Add(ClientApiMethod.GetInputItemList, CLAPI_GET_INPUT_ITEM_LIST);
                METHOD_NAME_LIST.Add(ClientApiMethod.GetAccessPointInfo, CLAPI_GET_ACCESS_POINT_INFO);
                METHOD_NAME_LIST.Add(ClientApiMethod.GetMenuInfo, CLAPI_GET_MENU_INFO);
                METHOD_NAME_LIST.Add(ClientApiMethod.GetCheckPointList, CLAPI_GET_CHECK_POINT_LIST);
                METHOD_NAME_LIST.Add(ClientApiMethod.ExecuteZ, CLAPI_EXECUTE_Z);
                METHOD_NAME_LIST.Add(ClientApiMethod.CheckPointZ, CLAPI_CHECK_POINT_Z);
                METHOD_NAME_LIST.Add(ClientApiMethod.ManageURI, CLAPI_MANAGE_URI);
                METHOD_NAME_LIST.Add(ClientApiMethod.ManageClientCert, CLAPI_MANAGE_CLIENT_CERT);
                METHOD_NAME_LIST.Add(ClientApiMethod.GetClientCert, CLAPI_GET_CLIENT_CERT);
                METHOD_NAME_LIST.Add(ClientApiMethod.GetBankList, CLAPI_GET_BANK_LIST);
                METHOD_NAME_LIST.Add(ClientApiMethod.GetResultZ, CLAPI_GET_RESULT_Z);
                METHOD_NAME_LIST.Add(ClientApiMethod.ConfirmZ, CLAPI_CONFIRM_Z);
                METHOD_NAME_LIST.Add(ClientApiMethod.ActivateToken, CLAPI_ACTIVATE_TOKEN);
                METHOD_NAME_LIST.Add(ClientApiMethod.ShareToken, CLAPI_SHARE_TOKEN);
            }

            #endregion
        }

        /// <summary>
        /// 結果コードを取得します。
        /// </summary>
        virtual protected string GetResultCode(int index)
        {
            // Indexes are zero-based but codes count from one: index 0 gives 14001001 and index 2
            // gives 14003001.
            int count = index + 1;
            // The {0:00} format pads to at least two digits, so the code stays eight characters
            // for indexes 0 to 98. Index 99 would give the nine-character code 140100001.
            string resultCd = string.Format("140{0:00}001", count);
            return resultCd;
        }

        /// <summary>
        /// 結果メッセージを取得します。
        /// </summary>
        virtual protected string GetResultMessage(ClientApiMethod clientApiMethod, int index, string name)
        {
            // Uses the same one-based numbering as GetResultCode: index 5 for GetClientCert
            // produces 「GetClientCert」メソッド・第6パラメータ「name」エラー, with the display name in place of
            // name.
            int no = index + 1;
            string resultMsg = string.Format("「{0}」メソッド・第{1}パラメータ「{2}」エラー",
                                         METHOD_NAME_LIST[clientApiMethod], no, name);
            return resultMsg;
        }
    }
}
