/*
 * Checks the properties of the execute (4) call. Check runs bank code, service code, content code,
 * terminal type, PIN and access point number in that order. Each step runs only while the earlier
 * ones passed, so the first failure sets resultCd. The content-code validator and the exempted
 * checks depend on the service code. IsValidAccessPointNo is also callable alone.
 * IsValidCustomerCd compares the internal customer code and its type code against the user type
 * recorded in the bank-information file. For services 8300, 8700 and 8800 it reads the
 * multi-transfer user type instead.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// 実行（4）呼出 プロパティチェッククラス
    /// </summary>
    internal class ExecutePropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します。
        /// </summary>
        public ExecutePropChecker() : base()
        {
            // Only the general access error is overridden.
            this.onlineErrCd = "14300004";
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

            // 金融機関コード
            if (properties.External.BankCd == null || properties.External.BankCd.Length == 0)
            {
                // Unlike some sibling checkers, both a null and an empty bank code fail here.
                retBool = false;
                resultCd = "13201001";
            }

            // サービスコード
            if (retBool && !PropertyUtilities.IsValidAnserServiceCd(properties.External.ServiceCd))
            {
                // Only Anser service codes are accepted, so Zengin-only codes fail here with
                // 14300007.
                retBool = false;
                resultCd = "14300007";
            }

            // 画面種別ID
            if (retBool)
            {
                // サービスコードが1900,4400,4700である場合
                switch (properties.External.ServiceCd)
                {
                    // The content-code validator depends on the service: the special Anser set for
                    // 1900, 4400 and 4700, the Zengin set for 8300, 8700 and 8800, and the plain
                    // Anser set for the rest. Each failure gives 13207002.
                    case "1900":
                    case "4400":
                    case "4700":
                        // 画面種別IDが不正である場合
                        if (!PropertyUtilities.IsValidAnserSpcContentCd(properties.External.ContentCd))
                        {
                            retBool = false;
                            resultCd = "13207002";
                        }
                        break;
                    // サービスコードが8300,8700,8800である場合
                    case "8300":
                    case "8700":
                    case "8800":
                        // 画面種別IDが不正である場合
                        if (!PropertyUtilities.IsValidZenginContentCd(properties.External.ContentCd))
                        {
                            retBool = false;
                            resultCd = "13207002";
                        }
                        break;
                    // 上記以外のサービス
                    default:
                        // 画面種別IDが不正である場合
                        if (!PropertyUtilities.IsValidAnserContentCd(properties.External.ContentCd))
                        {
                            retBool = false;
                            resultCd = "13207002";
                        }
                        break;
                }
            }

            // 端末種別
            if (retBool)
            {
                // 端末種別が設定されている。
                if (properties.External.TermType != null)
                {
                    // 画面種別IDが0001である
                    if ("00010001".Equals(properties.External.ContentCd))
                    {
                        // 端末種別が P 以外 かつ 端末種別が Q 以外 である
                        if (!"P".Equals(properties.External.TermType)
                             && !"Q".Equals(properties.External.TermType))
                        {
                            // Content "00010001" requires terminal type P or Q; for example,
                            // content 00010001 with type "E" fails with 14300011.
                            retBool = false;
                            resultCd = "14300011";
                        }
                    }
                    // 画面種別IDが0002である
                    else if ("00010002".Equals(properties.External.ContentCd))
                    {
                        // 端末種別が K でない
                        if (!"K".Equals(properties.External.TermType))
                        {
                            // Content "00010002" requires terminal type K; other content codes put
                            // no limit here.
                            retBool = false;
                            resultCd = "14300011";
                        }
                    }

                    // サービスコードが以下であり、
                    //   8300 （全S口振入力）
                    //   8700 （全S立替金入力）
                    //   8800 （全S代理納付金入力）
                    //
                    // 端末種別で E 以外 が指定された。
                    if (("8300".Equals(properties.External.ServiceCd)
                           || "8700".Equals(properties.External.ServiceCd)
                           || "8800".Equals(properties.External.ServiceCd))
                        && !"E".Equals(properties.External.TermType))
                    {
                        // This rule is applied regardless of the content-code rules above and uses
                        // the same code, so an earlier failure here keeps 14300011.
                        retBool = false;
                        resultCd = "14300011";
                    }
                }
                else
                {
                    // A missing terminal type gets its own code, 13108001.
                    retBool = false;
                    resultCd = "13108001";
                }
            }

            // 利用者暗証番号
            if (retBool)
            {
                // 利用者暗証番号の検証対象外のサービスか
                switch (properties.External.ServiceCd)
                {
                    // These services skip the PIN check; every other service needs Pwd to pass the
                    // numeric-attribute check.
                    case "7100":
                    case "7400":
                    case "7500":
                    case "7600":
                    case "7700":
                    case "7800":
                    case "7900":
                    case "8600":
                    case "8300":
                    case "8700":
                    case "8800":
                        break;
                    default:
                        if (!DataUtilities.IsValidDataAttr(properties.External.Pwd, DataAttributeTypes.Number))
                        {
                            retBool = false;
                            resultCd = "13205001";
                        }
                        break;
                }
            }

            // 設置承認番号の有無
            if (retBool && !IsValidAccessPointNo(properties, out resultCd))
            {
                // IsValidAccessPointNo writes resultCd through its own out parameter. When it
                // passes it writes the success code again, which matches retBool staying true.
                retBool = false;
            }

            return retBool;
        }

        /// <summary>
        /// 端末種別に応じて設置承認番号の有無を検証します。
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: 設置承認番号正常<br></br>
        /// false: 設置承認番号不正
        /// </returns>
        public bool IsValidAccessPointNo(Properties properties, out string resultCd)
        {
            // An access point number is required exactly when the terminal type is neither E nor
            // K. For example, no number with type P fails, a number with type E fails, no number
            // with type K passes, and a number with type P passes. A null terminal type counts as
            // "not E or K".
            bool retBool = true;
            resultCd = "00000000";

            // 設置承認番号が格納されていない
            if (properties.Internal.AccessPointNo == null)
            {
                // 端末種別が E、K 以外である
                if (!"E".Equals(properties.External.TermType)
                    && !"K".Equals(properties.External.TermType))
                {
                    retBool = false;
                    resultCd = "14300012";
                }
            }
            // 設置承認番号が格納されている かつ 端末種別が E、K である
            else if ("E".Equals(properties.External.TermType)
                     || "K".Equals(properties.External.TermType))
            {
                retBool = false;
                resultCd = "14300012";
            }

            return retBool;
        }

        /// <summary>
        /// API呼出し情報の顧客コードを検証します。
        /// </summary>
        /// <param name="fileData">口振資金情報ファイルのデータ</param>
        /// <param name="properties">プロパティ情報</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: 顧客コード正常<br></br>
        /// false: 顧客コード不正
        /// </returns>
        public bool IsValidCustomerCd(BankInfoFileData fileData, Properties properties, out string resultCd)
        {
            bool retBool = true;
            resultCd = "00000000";

            // Outside the switch cases, the user type defaults to zero, which matches no case and
            // passes.
            short catchUserType = 0;
            // サービスコードが以下であるかを判別
            //  8300（全S口振入力）
            //  8700（全S立替金入力）
            //  8800（全S代理納付金入力）
            if (!"8300".Equals(properties.External.ServiceCd)
                && !"8700".Equals(properties.External.ServiceCd)
                && !"8800".Equals(properties.External.ServiceCd))
            {
                // 口振情報利用者種別を取得
                catchUserType = PropertyUtilities.ConvertNoType(fileData.BankInfoRecord.DetailRecord.UserType);
                // The single-transfer user type is read only for services other than 8300, 8700
                // and 8800. Only values 1 and 2 are checked; any other value passes.
                switch (catchUserType)
                {
                    // 口振情報利用者種別が 1 である。
                    case 1:

                        // 取引先顧客番号
                        if (properties.External.BranchCd != null)
                        {
                            // ユーザプロパティの顧客コードタイプが 1 である。 かつ
                            //    ユーザプロパティの顧客コードが格納されている。 かつ
                            //    ユーザプロパティの取引先顧客番号(法人)・取引先顧客番号(個人)が格納されている。
                            if (!"1".Equals(properties.Internal.NoType)
                                || properties.Internal.CustomerCd == null
                                || properties.External.AccountNo == null)
                            {
                                // Type 1 requires internal type "1", a customer code and an
                                // account number; this method only reads these values and does not
                                // set them.
                                retBool = false;
                                resultCd = "13203001";
                            }
                        }
                        else
                        {
                            // A missing branch code is reported separately as 13202001, before the
                            // other type-1 requirements are looked at.
                            retBool = false;
                            resultCd = "13202001";
                        }
                        break;
                    // 口振情報利用者種別が 2 である。
                    case 2:
                        // ユーザプロパティの顧客コードタイプが 2 である。 かつ
                        //    ユーザプロパティの顧客コードが格納されている。
                        if (!"2".Equals(properties.Internal.NoType)
                            || properties.Internal.CustomerCd == null)
                        {
                            retBool = false;
                            resultCd = "13204001";
                        }
                        break;
                    // User types with no case here, including any conversion result of zero, are
                    // accepted without checks.
                    default:
                        break;
                }
            }
            // 上記8300,8700,8800のいずれかであれば
            else
            {
                // 口振情報利用者種別（マルチ振替時）を取得
                catchUserType = PropertyUtilities.ConvertNoType(fileData.BankInfoRecord.DetailRecord.UserTypeMultiTransfer);
                // For the multi-transfer services, types 3 and 4 are also checked, each with its
                // own code.
                switch (catchUserType)
                {
                    // 口振情報利用者種別（マルチ振替時）が 1 である。
                    case 1:
                        // 取引先顧客番号
                        if (properties.External.BranchCd != null)
                        {
                            // ユーザプロパティの顧客コードタイプが 1 である。 かつ
                            //    ユーザプロパティの顧客コードが格納されている。 かつ
                            //    ユーザプロパティの取引先顧客番号(法人)・取引先顧客番号(個人)が格納されている。
                            if (!"1".Equals(properties.Internal.NoType)
                                || properties.Internal.CustomerCd == null
                                || properties.External.AccountNo == null)
                            {
                                retBool = false;
                                resultCd = "13203001";
                            }
                        }
                        else
                        {
                            retBool = false;
                            resultCd = "13202001";
                        }
                        break;
                    // 口振情報利用者種別（マルチ振替時）が 2 である。
                    case 2:
                        // ユーザプロパティの顧客コードタイプが 2 である。 かつ
                        //    ユーザプロパティの顧客コードが格納されている。
                        if (!"2".Equals(properties.Internal.NoType)
                            || properties.Internal.CustomerCd == null)
                        {
                            retBool = false;
                            resultCd = "13204001";
                        }
                        break;
                    // 口振情報利用者種別（マルチ振替時）が 4 である。
                    case 4:
                        // ユーザプロパティの顧客コードタイプが 4 である。 かつ
                        //    ユーザプロパティの顧客コードが格納されている。
                        if (!"4".Equals(properties.Internal.NoType)
                            || properties.Internal.CustomerCd == null)
                        {
                            // Type 4 needs internal type "4" and a customer code, otherwise
                            // 13208001.
                            retBool = false;
                            resultCd = "13208001";
                        }
                        break;
                    // 口振情報利用者種別（マルチ振替時）が 3 である。
                    case 3:
                        // ユーザプロパティの顧客コードタイプが 3 である。 かつ
                        //    ユーザプロパティの顧客コードが格納されている。
                        if(!"3".Equals(properties.Internal.NoType)
                            || properties.Internal.CustomerCd == null)
                        {
                            // Type 3 needs internal type "3" and a customer code, otherwise
                            // 13209001.
                            retBool = false;
                            resultCd = "13209001";
                        }
                        break;
                    default:
                        break;
                }
            }

            return retBool;
        }
    }
}
