/*
 * Shared base for the client API parameter checkers. It keeps the caller's parameter names and
 * turns a zero-based parameter position into an error code and a Japanese error message.
 * Subclasses run their own checks and, on the first failure, pass that position and the matching
 * entry of paramNames to GetResultCode and GetResultMessage. The method-name table is static and
 * is filled once by whichever checker is constructed first, so every instance shares it.
 * GetResultMessage needs that table to hold an entry for the method it is given.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// 基本パラメータチェック機能
    /// </summary>
    internal abstract class BaseParamChecker
    {
        #region 固定値

        /// <summary>Execute</summary>
        private const string CLAPI_EXECUTE = "Execute";

        /// <summary>Cancel</summary>
        private const string CLAPI_CANCEL = "Cancel";

        /// <summary>Confirm</summary>
        private const string CLAPI_CONFIRM = "Confirm";

        /// <summary>Claim</summary>
        private const string CLAPI_CLAIM = "Claim";

        /// <summary>CheckPointClear</summary>
        private const string CLAPI_CHECK_POINT_CLEAR = "CheckPointClear";

        /// <summary>GetServiceList</summary>
        private const string CLAPI_GET_SERVICE_LIST = "GetServiceList";

        /// <summary>GetInputItemList</summary>
        private const string CLAPI_GET_INPUT_ITEM_LIST = "GetInputItemList";

        /// <summary>GetAccessPointInfo</summary>
        private const string CLAPI_GET_ACCESS_POINT_INFO = "GetAccessPointInfo";

        /// <summary>GetMenuInfo</summary>
        private const string CLAPI_GET_MENU_INFO = "GetMenuInfo";

        /// <summary>GetCheckPointList</summary>
        private const string CLAPI_GET_CHECK_POINT_LIST = "GetCheckPointList";

        /// <summary>ExecuteZ</summary>
        private const string CLAPI_EXECUTE_Z = "ExecuteZ";

        /// <summary>CheckPointZ</summary>
        private const string CLAPI_CHECK_POINT_Z = "CheckPointZ";

        /// <summary>ManageURI</summary>
        private const string CLAPI_MANAGE_URI = "ManageURI";

        /// <summary>ManageClientCert</summary>
        private const string CLAPI_MANAGE_CLIENT_CERT = "ManageClientCert";

        /// <summary>GetClientCert</summary>
        private const string CLAPI_GET_CLIENT_CERT = "GetClientCert";

        /// <summary>GetBankList</summary>
        private const string CLAPI_GET_BANK_LIST = "GetBankList";

        /// <summary>GetResultZ</summary>
        private const string CLAPI_GET_RESULT_Z = "GetResultZ";

        /// <summary>ConfirmZ</summary>
        private const string CLAPI_CONFIRM_Z = "ConfirmZ";

        /// <summary>ActivateToken</summary>
        private const string CLAPI_ACTIVATE_TOKEN = "ActivateToken";

        /// <summary>ShareToken</summary>
        private const string CLAPI_SHARE_TOKEN = "ShareToken";

        /// <summary>Execute 不要パラメータ</summary>
        protected const string RM_PARAM_NAME_EXCESS_PARAM = "不要パラメータ";
        #endregion

        #region メンバ変数（staticメンバ）
        /// <summary>メソッド名リスト</summary>
        private static readonly Dictionary<ClientApiMethod, string> METHOD_NAME_LIST =
                                            new Dictionary<ClientApiMethod, string>();
        #endregion

        #region メンバ変数
        /// <summary>パラメータ名リスト</summary>
        protected ReadOnlyCollection<string> paramNames;
        #endregion

        #region 静的コンストラクタ
        /// <summary>
        /// 静的コンストラクタ
        /// </summary>
        static BaseParamChecker()
        {
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名</param>
        public BaseParamChecker(string[] paramNames)
        {
            // A null names array leaves paramNames null, and a later paramNames[index] in a
            // subclass then throws NullReferenceException. Any checker that reports errors needs a
            // names array that covers every position it reports.
            if (null != paramNames)
            {
                // Array.AsReadOnly wraps the caller's array without copying it, so later changes
                // to its elements show through paramNames.
                this.paramNames = Array.AsReadOnly(paramNames);
            }

            // メソッド名リストに対象メソッドの登録を行う
            if (0 == METHOD_NAME_LIST.Count)
            {
                // The table is filled only while it is empty, so only the first constructed
                // checker adds entries. Later instances skip the block, so Dictionary.Add never
                // meets a repeated key.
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
                // This is the last of twenty entries. Looking up a ClientApiMethod that is not
                // added here makes GetResultMessage throw KeyNotFoundException.
                METHOD_NAME_LIST.Add(ClientApiMethod.ShareToken, CLAPI_SHARE_TOKEN);
            }
        }
        #endregion

        #region protected メソッド
        /// <summary>
        /// 引数エラーコードを取得する
        /// </summary>
        /// <param name="index">パラメータ番号</param>
        /// <returns>引数エラーコード</returns>
        protected virtual string GetResultCode(int index)
        {
            // Positions are zero-based in the checkers but one-based in codes and messages, so
            // index 0 becomes parameter 1.
            int ptmp = index + 1;
            // The one-based position is padded to at least two digits between 140 and 001. Index 0
            // gives 14001001 and index 2 gives 14003001; from index 99 the position takes three
            // digits and the code grows to nine characters.
            string code = String.Format("140{0:00}001", ptmp);
            return code;
        }

        /// <summary>
        /// 引数エラーメッセージを取得する
        /// </summary>
        /// <param name="clientApiMethod">クライアント API メソッド</param>
        /// <param name="index">パラメータ番号</param>
        /// <param name="name">パラメータ名</param>
        /// <returns>引数エラーメッセージ</returns>
        protected virtual string GetResultMessage(ClientApiMethod clientApiMethod, int index, string name)
        {
            // The display name comes from the shared static table; a method the constructor did
            // not register throws KeyNotFoundException here.
            string methodName = METHOD_NAME_LIST[clientApiMethod];
            // This is the same one-based shift as in GetResultCode, so the code and the message
            // name the same parameter.
            int ptmp = index + 1;
            // For ClientApiMethod.Confirm, index 1 and name N, this yields
            // 「Confirm」メソッド・第2パラメータ「N」エラー. The parameter name comes from the caller, not from the
            // table.
            string resultMessage = String.Format("「{0}」メソッド・第{1}パラメータ「{2}」エラー",
                            methodName, ptmp, name);
            return resultMessage;
        }
        #endregion
    }
}
