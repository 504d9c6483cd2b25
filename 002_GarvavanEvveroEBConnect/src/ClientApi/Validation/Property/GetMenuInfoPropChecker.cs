/*
 * Checks the properties of the menu-info (3) call. A bank code is required first, then a content
 * code valid under either the Anser or the Zengin rules. After that, an access point number must
 * be stored exactly when the content code is "00010001".
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// メニュー情報取得（3）呼出 プロパティチェッククラス
    /// </summary>
    internal class GetMenuInfoPropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します。
        /// </summary>
        public GetMenuInfoPropChecker() : base()
        {
            this.onlineErrCd = "15200004";
        }

        /// <summary>
        /// パラメーターを検証します。
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: 検証正常<br></br>
        /// false: 検証不正
        /// </returns>
        public bool Check(Properties properties, out string resultCd)
        {
            bool retBool = true;
            resultCd = "00000000";

            // 金融機関コード
            if (properties.External.BankCd != null)
            {
                // 画面種別ID
                if (!PropertyUtilities.IsValidAnserContentCd(properties.External.ContentCd)
                    && !PropertyUtilities.IsValidZenginContentCd(properties.External.ContentCd))
                {
                    // 入力エラー（画面種別ID）
                    retBool = false;
                    // The code fails only when neither validator accepts it.
                    resultCd = "13207002";
                }

            }
            else
            {
                // 金融機関コードが指定されていない場合、プロパティチェックエラー
                retBool = false;
                // With no bank code, the content code is not examined at all.
                resultCd = "13201001";
            }

            // 設置承認番号の有無
            if (retBool)
            {
                // 画面種別IDが0001である
                if ("00010001".Equals(properties.External.ContentCd))
                {
                    // 設置承認番号が格納されていない
                    if (properties.Internal.AccessPointNo == null)
                    {
                        // A missing number for content 00010001 and a present number for any other
                        // content both report 15200007.
                        resultCd = "15200007";
                        retBool = false;
                    }
                }
                else
                {
                    // 設置承認番号が存在する
                    if (properties.Internal.AccessPointNo != null)
                    {
                        resultCd = "15200007";
                        retBool = false;
                    }
                }
            }

            return retBool;
        }
    }
}
