/*
 * Checks that a string uses only the characters allowed for one kind of transfer field: password,
 * message, one of two account-name variants, or access point address. CanUseWordType picks the
 * single-character regex classes for that kind and joins them with "|". It passes the string only
 * when the number of matches equals its length, so every character must fall in an allowed class.
 * Null or empty strings are rejected before any matching.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Garvavan.Evvero.EBConnect.Utilities
{
    /// <summary>
    /// パラメータ検査メソッド群。
    /// </summary>
    internal class ParameterUtilities
    {
        #region 定数

        // 使用可能文字列定義 //
        private const string USABLE_CHAR_SPACE = "[ ]";
        private const string USABLE_CHAR_NUMBER = "[0-9]";
        private const string USABLE_CHAR_ALPHABET_UP = "[A-Z]";
        private const string USABLE_CHAR_ALPHABET_LOW = "[a-z]";
        /// <summary>
        /// Covers half-width katakana letters and the two sound marks, plus the long-vowel mark.
        /// The long variant adds the small half-width kana that this one leaves out.
        /// </summary>
        private const string USABLE_CHAR_KANA_SHORT = "[ｦｱ-ﾝﾞﾟ]|[ｰ]";
        private const string USABLE_CHAR_KANA_LONG = "[ｦｱ-ﾝﾞﾟ]|[ｧｨｩｪｫｬｭｮｯｰ]";
        /// <summary>
        /// The backslash is escaped inside the brackets, and the hyphen stands as its own class
        /// "[-]" so it cannot be read as a range.
        /// </summary>
        private const string USABLE_CHAR_SIGN_PASS = @"[｢｣\\,.()&?+']|[-]";
        private const string USABLE_CHAR_SIGN_MESSAGE = @"[｢｣\\.()/]|[-]";
        private const string USABLE_CHAR_SIGN_NAME = @"[｢｣\\,.()/]|[-]";
        private const string USABLE_CHAR_SIGN_NAME_K = @"[｢｣\\,.()]|[-]";
        private const string USABLE_CHAR_SIGN_ADDRESS = @"[.]|[-]";

        // 正規表現検査時の演算子 //
        private const string REGEX_EXP_PREVIOUS_OR_NEXT = "|";
        #endregion // 定数 //

        #region コンストラクタ
        private ParameterUtilities()
        {
            // 呼び出し禁止 //
        }
        #endregion // コンストラクタ //

        /// <summary>
        /// 通信実行または転送照会実行時の利用項目の文字種を判別する。
        /// 比較項目　パスワード、伝送メッセージ、口座名、アクセスポイントアドレス。
        /// </summary>
        /// <param name="target">検査対象文字列情報。</param>
        /// <param name="type">
        /// 比較する使用可能文字の種別。
        /// </param>
        /// <returns>判定値。</returns>
        public static bool CanUseWordType(string target, UseWordType type)
        {
            bool ret = false;

            if (null != target && 0 < target.Length)
            {
                // Each alternative matches a single character, so the order in which patterns are
                // added does not change the result.
                ArrayList conditions = new ArrayList();

                switch (type)
                {
                    // Password allows uppercase letters only, so any lowercase letter makes the
                    // check fail.
                    case UseWordType.Password:
                        // 0-9 A-Z //
                        conditions.Add(USABLE_CHAR_NUMBER);
                        conditions.Add(USABLE_CHAR_ALPHABET_UP);

                        // カナ半角 //
                        conditions.Add(USABLE_CHAR_KANA_SHORT);

                        // 記号、半角スペース //
                        conditions.Add(USABLE_CHAR_SIGN_PASS);
                        conditions.Add(USABLE_CHAR_SPACE);

                        break;

                    case UseWordType.TransferMessage:
                        // 0-9 A-z //
                        conditions.Add(USABLE_CHAR_NUMBER);
                        conditions.Add(USABLE_CHAR_ALPHABET_UP);
                        conditions.Add(USABLE_CHAR_ALPHABET_LOW);

                        // カナ //
                        conditions.Add(USABLE_CHAR_KANA_LONG);

                        // 記号、半角スペース //
                        conditions.Add(USABLE_CHAR_SIGN_MESSAGE);
                        conditions.Add(USABLE_CHAR_SPACE);

                        break;

                    case UseWordType.TransferAccount:
                        // 0-9 A-z //
                        conditions.Add(USABLE_CHAR_NUMBER);
                        conditions.Add(USABLE_CHAR_ALPHABET_UP);
                        conditions.Add(USABLE_CHAR_ALPHABET_LOW);

                        // カナ //
                        conditions.Add(USABLE_CHAR_KANA_LONG);

                        // 記号、半角スペース //
                        conditions.Add(USABLE_CHAR_SIGN_NAME);
                        conditions.Add(USABLE_CHAR_SPACE);

                        break;

                    case UseWordType.TransferAccountK:
                        // 0-9 A-z //
                        conditions.Add(USABLE_CHAR_NUMBER);
                        conditions.Add(USABLE_CHAR_ALPHABET_UP);
                        conditions.Add(USABLE_CHAR_ALPHABET_LOW);

                        // カナ //
                        conditions.Add(USABLE_CHAR_KANA_LONG);

                        // 記号、半角スペース //
                        conditions.Add(USABLE_CHAR_SIGN_NAME_K);
                        conditions.Add(USABLE_CHAR_SPACE);

                        break;

                    // The address kind allows no space and no kana. "ap-1.x" passes with 6 matches
                    // out of 6, while "ap 1" fails with 3 out of 4.
                    case UseWordType.AccessPointAddress:
                        // 0-9 A-z //
                        conditions.Add(USABLE_CHAR_NUMBER);
                        conditions.Add(USABLE_CHAR_ALPHABET_UP);
                        conditions.Add(USABLE_CHAR_ALPHABET_LOW);

                        // 記号 //
                        conditions.Add(USABLE_CHAR_SIGN_ADDRESS);

                        break;
                }

                string operand = string.Empty;
                if (0 != conditions.Count)
                {
                    string[] conditionsAry = (string[])conditions.ToArray(typeof(string));
                    operand = string.Join(REGEX_EXP_PREVIOUS_OR_NEXT, conditionsAry);
                }

                // 正規表現によるチェック。 //
                MatchCollection match = Regex.Matches(target, operand);

                // Each match covers exactly one character, so a single disallowed character leaves
                // the count one short and the result false.
                if (match.Count == target.Length)
                {
                    ret = true;
                }
            }

            return ret;
        }
    }
}
