/*
 * Checker for the check-point-clear (7) call. Check requires a bank code, then takes the first
 * customer identifier present, in the order branch plus account, customer number, consignor number
 * and transfer client code. It writes that identifier and its type code into the internal
 * properties, so a successful check changes properties as a side effect.
 */
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Net.Message;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.WebReferences;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// 照合確認登録取消（7）呼出 プロパティチェッククラス
    /// </summary>
    internal class CheckPointClearPropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します。
        /// </summary>
        public CheckPointClearPropChecker() : base()
        {
            // Only the general access error is overridden, so the Online9 state still reports the
            // base code 14000000.
            this.onlineErrCd = "14700003";
        }

        /// <summary>
        /// API呼出し情報のプロパティ指定の組合せを検証します。
        /// <br></br>
        /// 挟み込み情報を検証します。
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: パラメータ正常<br></br>
        /// false: パラメータ不正
        /// </returns>
        public bool Check(Properties properties, out string resultCd)
        {
            // retBool starts false, and only a branch that stores a customer code sets it true.
            bool retBool = false;
            resultCd = "00000000";

            // 金融機関コード
            // ※指定支店コード、学校コード、委託者コード、振込依頼人ｺｰﾄﾞのどれかは必須。
            //    どれも金融機関コードは必須。
            if (properties.External.BankCd != null)
            {
                // 指定支店コード
                if (properties.External.BranchCd != null)
                {
                    // 取引先顧客番号（法人・個人）
                    if (properties.External.AccountNo != null)
                    {
                        // 取引先顧客番号を内部プロパティに格納
                        properties.Internal.CustomerCd = properties.External.BranchCd + properties.External.AccountNo;
                        // The branch code and account number are concatenated; for example, "123"
                        // and "4567" give the customer code "1234567" with type "1".
                        properties.Internal.NoType = "1";

                        retBool = true;
                    }
                }
                // 学校コード
                else if (properties.External.CustomerNo != null)
                {
                    // 学校コードを内部プロパティに格納
                    properties.Internal.CustomerCd = properties.External.CustomerNo;
                    // This is reached only when BranchCd is null, so a branch code without an
                    // account number fails instead of falling back to the customer number.
                    properties.Internal.NoType = "2";

                    retBool = true;
                }
                // 委託者コード
                else if (properties.External.ConsignorNo != null)
                {
                    // 委託者コードを内部プロパティに格納
                    properties.Internal.CustomerCd = properties.External.ConsignorNo;
                    // Type codes follow the identifier, not the order of the checks: consignor is
                    // "4" and transfer client is "3".
                    properties.Internal.NoType = "4";

                    retBool = true;
                }
                // 振込依頼人ｺｰﾄﾞ
                else if (properties.External.TransferClientCd != null)
                {
                    // 振込依頼人ｺｰﾄﾞを内部プロパティに格納
                    properties.Internal.CustomerCd = properties.External.TransferClientCd;
                    properties.Internal.NoType = "3";
                    retBool = true;
                }
            }

            // 必須指定のプロパティが1つも存在しない。
            if (!retBool)
            {
                // On failure no internal property has been written.
                resultCd = "14700001";
            }

            return retBool;
        }
    }
}
