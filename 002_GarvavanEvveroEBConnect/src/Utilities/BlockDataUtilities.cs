/*
 * Static helpers for telegram response blocks. Two methods turn an eight-character result code
 * into the status condition, error code and processing result strings returned through ref
 * parameters. A third measures a field up to its 0x00 terminator, and a fourth maps a normal
 * status condition to its error counterpart. ConvertCenterResultCd decodes the code from its own
 * characters and fixed tables, while ConvertClientResultCd takes its values from MappingService.
 * No method keeps state, so calls can come in any order.
 */
using System;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.Utilities
{
    /// <summary>
    /// ブロックデータ操作を利用する機能を提供するためのユーティリティクラスです。
    /// </summary>
    class BlockDataUtilities
    {
        /// <summary>
        /// 電文ヘッダのレスポンスブロックの返却コード長のフィールドの長さです。
        /// </summary>
        const int RESULT_CD_LENGTH = 8;

        /// <summary>
        /// 返却コードの返却コード種別のフィールドのオフセットです。
        /// </summary>
        const int RC_TYPE_IDX = 2;

        /// <summary>
        /// 返却コードの返却コード種別のフィールドの長さです。
        /// </summary>
        const int RC_TYPE_LEN = 1;

        /// <summary>
        /// 返却コード種別の「センター規定」を表す値です。
        /// </summary>
        const string RC_TYPE = "3";

        /// <summary>
        /// センターコード判定用添え字（先頭）
        /// </summary>
        const int RC_TYPE_HEAD_IDX = 0;

        /// <summary>
        /// センターコード判定用添え字（末尾）
        /// </summary>
        const int RC_TYPE_TAIL_IDX = 7;

        /// <summary>
        /// 変換処理取得文字数
        /// </summary>
        const int RC_TYPE_GET_LEN = 1;
        
        /// <summary>
        /// 返却コードの理由コードのフィールドのオフセットです。
        /// </summary>
        const int RC_CODE_IDX = 0;

        /// <summary>
        /// 返却コードの理由コードのフィールドの長さです。
        /// </summary>
        const int RC_CODE_LEN = 3;

        /// <summary>
        /// センターコード判定用文字列（711）
        /// </summary>
        const string RC_CODE_711 = "711";

        /// <summary>
        /// センターコード判定用文字列（712）
        /// </summary>
        const string RC_CODE_712 = "712";

        /// <summary>
        /// センターコード判定用文字列（731）
        /// </summary>
        const string RC_CODE_731 = "731";

        /// <summary>
        /// センターコード判定用文字列（732）
        /// </summary>
        const string RC_CODE_732 = "732";

        /// <summary>
        /// センターコード判定用文字列（812）
        /// </summary>
        const string RC_CODE_812 = "812";

        /// <summary>
        /// センターコード判定用文字列（811）
        /// </summary>
        const string RC_CODE_811 = "811";

        /// <summary>
        /// センターコード判定用文字列（a31）
        /// </summary>
        const string RC_CODE_a31 = "a31";

        /// <summary>
        /// センターコード判定用文字列（a32）
        /// </summary>
        const string RC_CODE_a32 = "a32";

        /// <summary>
        /// センターコード判定用文字列（a3200000）
        /// </summary>
        const string RC_CODE_a3200000 = "a3200000";

        /// <summary>
        /// センターコード判定用文字列（a3210300）
        /// </summary>
        const string RC_CODE_a3210300 = "a3210300";

        /// <summary>
        /// センターコード判定用文字列（a3211000）
        /// </summary>
        const string RC_CODE_a3211000 = "a3211000";

        /// <summary>
        /// センターコード判定用文字列（a3299990）
        /// </summary>
        const string RC_CODE_a3299990 = "a3299990";

        /// <summary>
        /// 後段センターエラーコードインデックス（3）
        /// </summary>
        const int RC_ERR_IDX = 3;

        /// <summary>
        /// 後段センターエラーコード長（2）
        /// </summary>
        const int RC_ERR_LEN = 2;

        /// <summary>
        /// 後段センター事由コードインデックス（5）
        /// </summary>
        const int RC_EX_IDX = 5;

        /// <summary>
        /// 後段センター事由コード長（2）
        /// </summary>
        const int RC_EX_LEN = 2;

        /// <summary>
        /// 全銀返却コードマッピングのキーに対応するグループ名称：エラー事由コード
        /// </summary>
        const string GROUP_ERROR_CODE = "ErrorCd";

        /// <summary>
        /// 全銀返却コードマッピングのキーに対応するグループ名称：処理結果コード
        /// </summary>
        const string GROUP_EX_RESULT_CODE = "ExResultCd";
        /// <summary>
        /// 全銀返却コードマッピング正規表現パターンです。
        /// </summary>
        const string PATTERN_ZENGIN_MAPPING = "^(?<" + GROUP_ERROR_CODE + ">\\d{2})(?<" + GROUP_EX_RESULT_CODE + ">\\d{2})$";

        /// <summary>
        /// 電文フィールドの終端を示す値です。
        /// </summary>
        const byte TERMINATOR_BYTE = 0x00;
        /// <summary>
        /// インスタンスを作成できないように、コンストラクタはprivateアクセスにします。
        /// </summary>
        private BlockDataUtilities()
        {
        }
        /// <summary>
        /// センター規定返却コードから返却条件値および処理結果コードを取得します。
        /// </summary>
        /// <param name="resultCd">センター規定返却コード</param>
        /// <param name="statusCondition">返却コード余剰エリア−返却条件の値</param>
        /// <param name="statusError">返却コード余剰エリア−エラーコードの値</param>
        /// <param name="exceptionResultCd">返却コード余剰エリア−処理結果の値</param>
        /// <returns>変換が行われたかを返します。
        /// 変換が行われた場合はtrue、行われなかった場合はfalseを返却します。
        /// </returns>
        public static bool ConvertCenterResultCd(String resultCd, ref String statusCondition, ref String statusError, ref String exceptionResultCd)
        {
            // Returns false and leaves all three ref values untouched when resultCd is null or not
            // exactly eight characters. Every eight-character code returns true, whichever branch
            // assigns the outputs.
            bool ret = false;
            // センター規定返却コードが8桁以外の場合は変換対象外
            if (resultCd != null && resultCd.Length == RESULT_CD_LENGTH)
            {
                // 正常を示す返却コードの場合は、エラーコードおよび処理結果を「00」とする
                if ("00000000".Equals(resultCd) || "a0000001".Equals(resultCd))
                {
                    // For these two normal codes statusCondition is not assigned, so the caller
                    // keeps whatever value it passed in.
                    statusError = "00";
                    exceptionResultCd = "00";
                }
                else
                {
                    // エラー事由コードとシステム処理結果コードの値を取得
                    statusError = resultCd.Substring(RC_ERR_IDX, RC_ERR_LEN);        // 4,5文字目
                    // For 71100203, statusError becomes 00 (indexes 3 and 4) and exceptionResultCd
                    // becomes 20 (indexes 5 and 6). The default case below can still overwrite
                    // both.
                    exceptionResultCd = resultCd.Substring(RC_EX_IDX, RC_EX_LEN);    // 6,7文字目
                    // 返却コード種別が「3」の場合は、返却条件値の先頭1バイト目と末尾1バイト目に使用する
                    if (RC_TYPE.Equals(resultCd.Substring(RC_TYPE_IDX, RC_TYPE_LEN)))
                    {
                        // With 3 at index 2, the condition is the first and last characters:
                        // 12345678 gives 18, with statusError 45 and exceptionResultCd 67. Because
                        // this test runs first, no code with 3 at index 2 reaches the prefix
                        // table, and none of the switch prefixes or the four a32 codes has 3
                        // there.
                        statusCondition = resultCd.Substring(RC_TYPE_HEAD_IDX, RC_TYPE_GET_LEN) + resultCd.Substring(RC_TYPE_TAIL_IDX, RC_TYPE_GET_LEN);
                    }
                    else
                    {
                        // 返却コードの余剰エリア−返却条件の値の導出は、先頭から3文字目までの値をキーとするマッピングデータを利用する。
                        String orgCd = resultCd.Substring(0, 3);
                        // 「a32」で始まる一部の返却コードの場合の例外処理
                        if (RC_CODE_a3200000.Equals(resultCd) || RC_CODE_a3210300.Equals(resultCd) || RC_CODE_a3211000.Equals(resultCd) || RC_CODE_a3299990.Equals(resultCd))
                        {
                            // These four full codes start with a32, so they must be checked before
                            // the switch, which would otherwise give them A1.
                            statusCondition = "A3";
                        }
                        else
                        {
                            // C# string switch matching is ordinal and case-sensitive, so a code
                            // starting with A32 or A31 in upper case falls to the default case.
                            switch (orgCd)
                            {
                                case RC_CODE_711:
                                    statusCondition = "71";
                                    break;
                                case RC_CODE_712:
                                    statusCondition = "72";
                                    break;
                                case RC_CODE_731:
                                    statusCondition = "73";
                                    break;
                                case RC_CODE_732:
                                    // Prefix 732 yields 74, not 72, and 811 and 812 map to 82 and
                                    // 81. These pairings can't be derived from the digits.
                                    statusCondition = "74";
                                    break;
                                case RC_CODE_812:
                                    statusCondition = "81";
                                    break;
                                case RC_CODE_811:
                                    statusCondition = "82";
                                    break;
                                case RC_CODE_a32:
                                    statusCondition = "A1";
                                    break;
                                case RC_CODE_a31:
                                    statusCondition = "A2";
                                    break;
                                default:
                                    // Any other prefix, such as in 99912345, gets condition 55,
                                    // error 19 and result 99, discarding the values read from
                                    // indexes 3 to 6.
                                    statusCondition = "55";
                                    statusError = "19";
                                    exceptionResultCd = "99";
                                    break;
                            }
                        }
                    }
                }
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// 全銀規定返却コードから返却条件値、エラーコードおよび処理結果コードを取得します。
        /// </summary>
        /// <param name="resultCd">全銀規定返却コード</param>
        /// <param name="statusError">返却コード余剰エリア−エラーコードの値</param>
        /// <param name="exceptionResultCd">返却コード余剰エリア−処理結果の値</param>
        /// <returns>変換が行われたかを返します。
        /// 変換が行われた場合はtrue、行われなかった場合はfalseを返却します。
        /// </returns>
        public static bool ConvertClientResultCd(String resultCd, ref String statusError, ref String exceptionResultCd)
        {
            // Returns false, leaving both ref values as passed, when resultCd is null, not eight
            // characters, or not a key under MappingCategory.ZenginResultCd. The && checks run in
            // that order, so MappingService is never asked about a null or wrong-length code.
            bool ret = false;
            // 全銀規定返却コードが8桁以外、またはマッピングが存在しない場合は変換対象外
            if (resultCd != null && resultCd.Length == RESULT_CD_LENGTH && MappingService.ContainsPropertyKey(MappingCategory.ZenginResultCd, resultCd))
            {
                String mappingValue = MappingService.GetProperty(MappingCategory.ZenginResultCd, resultCd);
                // The mapped value must be exactly four digits: 1902 gives ErrorCd 19 and
                // ExResultCd 02. A value of another length or with non-digits fails the match and
                // the method returns false.
                Match match = Regex.Match(mappingValue, PATTERN_ZENGIN_MAPPING);
                if (match.Success)
                {
                    // Unlike ConvertCenterResultCd, this method produces no status condition.
                    statusError = match.Groups[GROUP_ERROR_CODE].Value;
                    exceptionResultCd = match.Groups[GROUP_EX_RESULT_CODE].Value;
                    ret = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// 終端を含まない終端までの長さを取得します。
        /// </summary>
        /// <param name="targetBytes">検索対象のバイト配列</param>
        /// <param name="startIndex">終端の検索を開始するオフセット</param>
        /// <returns>オフセットから終端のバイト配列までの長さを戻します。</returns>
        public static int GetLengthToTerminator(byte[] targetBytes, int startIndex)
        {
            // Returns 0 for a null array, for a startIndex below 0 or above the length, and when
            // no 0x00 byte follows startIndex. A result of 0 alone therefore can't tell a missing
            // terminator from one at startIndex.
            int ret = 0;
            // startIndex equal to the length is allowed; Array.IndexOf then searches nothing and
            // returns -1, so the result is 0 rather than an exception.
            if (targetBytes != null && 0 <= startIndex && startIndex <= targetBytes.Length)
            {
                int index = Array.IndexOf(targetBytes, BlockDataUtilities.TERMINATOR_BYTE, startIndex);
                if (0 <= index)
                {
                    // For bytes 41 42 00 43 and startIndex 0, the terminator is found at index 2,
                    // giving 2. From startIndex 3 none is found, giving 0.
                    ret = index - startIndex;
                }
            }
            return ret;
        }
        /// <summary>
        /// 業務電文返却条件値（正常値）から、エラー電文返却条件値を取得します。
        /// </summary>
        /// <param name="currentStatusCondition">返却条件値（正常値）</param>
        /// <returns>エラー電文返却条件値</returns>
        public static string ConvertToErrorStatusCondition(string currentStatusCondition)
        {
            // Returns null for any input outside 50 to 54, including null, since a null string
            // falls through to default in a C# switch.
            string errorCondition = null;
            switch (currentStatusCondition)
            {
                // 50 maps to itself. 51 and 52 add 5 to reach 56 and 57, but 53 gives 55 and 54
                // gives 58, so the table can't be replaced by arithmetic.
                case "50":
                    errorCondition = "50";
                    break;
                case "51":
                    errorCondition = "56";
                    break;
                case "52":
                    errorCondition = "57";
                    break;
                case "53":
                    errorCondition = "55";
                    break;
                case "54":
                    errorCondition = "58";
                    break;
                default:
                    break;
            }
            return errorCondition;
        }
    }
}
