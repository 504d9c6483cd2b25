/*
 * Checks the properties of the input-item-list (6) call in the order content code, bank code and
 * access point number. Each later step runs only after the earlier ones pass. The content-code
 * validator is chosen by service code. An access point number must be present for content
 * "00010001" and absent for any other content, and both violations report 14900007.
 */
using System;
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
    /// 入力項目リスト取得（6）呼出 プロパティチェッククラス
    /// </summary>
    internal class GetInputItemListPropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します。
        /// </summary>
        public GetInputItemListPropChecker() : base()
        {
            this.onlineErrCd = "14900003";
        }

        /// <summary>
        /// API呼出し情報の必須プロパティを検証します。
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: パラメータ正常<br></br>
        /// false: パラメータ不正
        /// </returns>
        public bool Check(Properties properties, out string resultCd)
        {
            bool retBool = true;
            resultCd = "00000000";

            // 画面種別ID
            //   サービスコードを判別
            switch (properties.External.ServiceCd)
            {
                // サービスコードが1900,4400,4700である場合
                case "1900":
                // The special Anser validator applies to 1900, 4400 and 4700, the Zengin validator
                // to 8300, 8700 and 8800, and the plain Anser validator to everything else.
                case "4400":
                case "4700":
                    // 画面種別IDが不正である。
                    if (!PropertyUtilities.IsValidAnserSpcContentCd(properties.External.ContentCd))
                    {
                        resultCd = "13207002";
                        retBool = false;
                    }
                    break;
                case "8300":
                case "8700":
                case "8800":
                    if (!PropertyUtilities.IsValidZenginContentCd(properties.External.ContentCd))
                    {
                        resultCd = "13207002";
                        retBool = false;
                    }
                    break;
                default:
                    // 画面種別ID
                    if (!PropertyUtilities.IsValidAnserContentCd(properties.External.ContentCd))
                    {
                        resultCd = "13207002";
                        retBool = false;
                    }
                    break;
            };
            
            // 金融機関コード
            if (retBool && properties.External.BankCd == null)
            {
                // Only null fails here; an empty bank code passes.
                resultCd = "13201001";
                retBool = false;
            }

            // 設置承認番号
            if(retBool)
            {
                // 画面種別IDが0001
                if("00010001".Equals(properties.External.ContentCd))
                {
                    // 設置承認番号が格納されていない
                    if (properties.Internal.AccessPointNo == null)
                    {
                        // For example, content 00010001 with no access point number fails, while
                        // content 00010002 with a number stored also fails, and both use the same
                        // code.
                        resultCd = "14900007";
                        retBool = false;
                    }
                }
                else
                {
                    // 設置承認番号が格納されている
                    if (properties.Internal.AccessPointNo != null)
                    {
                        resultCd = "14900007";
                        retBool = false;
                    }
                }
            }

            return retBool;
        }
    }
}
