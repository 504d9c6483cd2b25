/*
 * Validation and conversion helpers for data on file connections. They cover character-class and
 * byte-length checks on strings, packed-digit byte decoding, byte-array and stream comparison,
 * name/value parsing, zero and IP padding, newline normalisation, and a switch into Crypt.
 * Character checks join one-character regex classes into an alternation and accept a string only
 * when the number of matches equals its length. The public IsValid* and CompareBytes methods are
 * thin wrappers over private workers, and IsValidDataLengthAndAttr runs the length worker before
 * the attribute worker. Every member is static and none holds state.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;

namespace Garvavan.Evvero.EBConnect.Utilities
{
    /// <summary>
    /// ファイル接続時データ操作クラス。
    /// </summary>
    internal class DataUtilities
    {
        #region 定数
        /// <summary>
        /// Each pattern matches exactly one character, which is what the match-count-equals-length
        /// tests in IsValidAttribute and BinaryToNumber depend on.
        /// </summary>
        private const string ATTR_DATA_NUMBER = "[0-9]";
        private const string ATTR_DATA_ALPHABET = "[a-zA-Z]";

        /// <summary>
        /// The leading '-' inside the brackets is literal, so this class covers the hyphen along
        /// with the listed punctuation.
        /// </summary>
        private const string ATTR_DATA_URI_MARK = "[-_./~,$!*'();:@=&+#?]";

        // 2バイトを数値に変換する桁処理用定数 //
        private const Int16 OPERAND_UNDER_BIT = (Int16)15;
        /// <summary>
        /// BinaryToNumber shifts a byte right by 4 to get its high nibble and masks it with 15
        /// (binary 1111) to get its low nibble.
        /// </summary>
        private const Int16 OPERAND_TOP_BIT = (Int16)4;
        private const string FORMAT_SPECIFY_HEX = "X";

        // EBCDIC数字 //
        private const int EBCDIC_ZERO = 240;
        private const int EBCDIC_NINE = 249;

        // ハッシュテーブル取得用インデックス //
        private const int IDX_KEY = 0;
        /// <summary>
        /// Index positions into the pieces of a split cell in GetNameAndValue: the piece at index 0
        /// is the key, and every piece from index 1 on is a value.
        /// </summary>
        private const int IDX_VALUE = 1;

        // ゼロパディング判定用 //
        private const string REGEX_GROUP_NAME_ZERO = "Zero";
        /// <summary>
        /// The pattern is an optional minus, then the named group of leading zeros, then at least
        /// one further digit. A lone "0" therefore never matches, and "000" keeps its last zero.
        /// </summary>
        private const string REGEX_PATTERN_ZERO_PADDING = "^[-]{0,1}(?<Zero>[0]+)[0-9]*[0-9]$";

        // IPアドレス //
        private const string IP_ADDRESS_FORMAT = @"^\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}$";
        /// <summary>
        /// FormatIpAddressString uses this to replace each octet of an address that
        /// IP_ADDRESS_FORMAT has already accepted.
        /// </summary>
        private const string IP_NUMBER_FORMAT = @"\d{1,3}";
        private const char IP_ADDRESS_PAD = '0';
        /// <summary>
        /// Octets are left-padded to this width with IP_ADDRESS_PAD.
        /// </summary>
        private const int IP_NUMBER_LENGTH = 3;

        // 改行コード置換 //
        private const string NEW_LINE_CODE_CRLF = "\r\n";
        /// <summary>
        /// ReplaceNewLine first collapses CRLF to LF, then expands every LF to CRLF.
        /// </summary>
        private const string NEW_LINE_CODE_LF = "\n";
        #endregion // 定数 //

        #region プライベート変数
        /// <summary>
        /// Regex alternation operator used to join the character classes chosen in
        /// IsValidAttribute.
        /// </summary>
        private const string REGEX_EXP_PREVIOUS_OR_NEXT = "|";
        /// <summary>
        /// Sentinel that BinaryToNumber returns for null, non-decimal or unparsable input.
        /// </summary>
        private const int ILLEGAL_NUMBER = -1;
        #endregion // プライベート変数 //

        #region コンストラクタ
        private DataUtilities()
        {
            // 呼び出し禁止 //
        }
        #endregion // コンストラクタ //

        #region メソッド

        #region パブリックメソッド

        #region IsValidDataAttr メソッド
        /// <summary>
        /// 指定された文字列のフォーマットが指定されたフォーマットであるか確認する。
        /// </summary>
        /// <param name="target">チェック対象の文字列。</param>
        /// <param name="attribute">確認項目。</param>
        /// <returns>指定フォーマットの場合はtrue、それ以外はfalse。</returns>
        public static bool IsValidDataAttr(string target, DataAttributeTypes attribute)
        {
            // Delegates to IsValidAttribute, so a null or empty target yields false.
            bool ret = IsValidAttribute(target, attribute);

            return ret;
        }
        #endregion // IsValidDataAttr メソッド //

        #region IsValidDataLength メソッド
        /// <summary>
        /// 指定された文字列の長さが、指定された長さの間に収まっているか確認する。
        /// </summary>
        /// <param name="target">チェック対象の文字列。</param>
        /// <param name="minLength">最低長さ。</param>
        /// <param name="maxLength">最大長さ。</param>
        /// <returns>条件に収まっている場合はtrue。それ以外はfalse。</returns>
        public static bool IsValidDataLength(string target, int minLength, int maxLength)
        {
            // Delegates to IsValidLength, which counts encoded bytes rather than characters.
            bool ret = IsValidLength(target, minLength, maxLength);

            return ret;
        }
        #endregion // IsValidDataLength メソッド //

        #region IsValidDataLengthAndAttr メソッド
        /// <summary>
        /// 指定された文字列が指定された包含関係であるか確認する。
        /// </summary>
        /// <param name="target">チェック対象の文字列。</param>
        /// <param name="minLength">最低長さ。</param>
        /// <param name="maxLength">最大長さ。</param>
        /// <param name="type">確認項目。</param>
        /// <returns>条件に収まっている場合はtrue。それ以外はfalse。</returns>
        public static bool IsValidDataLengthAndAttr(
            string target,
            int minLength,
            int maxLength,
            DataAttributeTypes type)
        {
            // The length check runs first and the attribute check runs only if it passes, so a
            // null target is rejected at the length step.
            bool ret = IsValidLength(target, minLength, maxLength);

            if (ret)
            {
                ret = IsValidAttribute(target, type);
            }

            return ret;
        }
        #endregion // IsValidDataLengthAndAttr メソッド //

        #region BinaryToNumber メソッド
        /// <summary>
        /// バイナリ値を10進値に変更する。
        /// </summary>
        /// <param name="target">変換対象のバイナリ値。</param>
        /// <returns>変換した10進値。不正時は-1。</returns>
        public static int BinaryToNumber(byte[] target)
        {
            // 初期化 //
            string transNum = string.Empty;
            // Starts from the failure sentinel; only a hex rendering made entirely of decimal
            // digits overwrites it.
            int ret = ILLEGAL_NUMBER;

            try
            {
                // Null input falls through and returns -1.
                if (null != target)
                {
                    // すべてのbyte単位表現を16進表示に統一して変換する。 //
                    for (int i = 0; i < target.Length; i++)
                    {
                        // 上位4Bitをシフトして取り出した後 16進表示に変換 //
                        int ext1 = target[i] >> OPERAND_TOP_BIT;
                        // Each byte becomes two hex digits, high nibble first, so {0x12, 0x34}
                        // builds "1234".
                        transNum += ext1.ToString(FORMAT_SPECIFY_HEX);

                        // 下位4Bitを取り出し文字列結合 //
                        int exhe2 = target[i] & OPERAND_UNDER_BIT;
                        transNum += exhe2.ToString(FORMAT_SPECIFY_HEX);
                    }

                    // 正の整数のみ文字列として受け付ける。 //
                    MatchCollection numberMatch = Regex.Matches(transNum, ATTR_DATA_NUMBER);

                    // A nibble from A to F produces a non-digit character, so the counts differ
                    // and -1 is kept. For {0x1A} the string is "1A": one digit match against a
                    // length of 2. The bytes are therefore read as packed decimal digits, and
                    // {0x12, 0x34} parses to 1234.
                    if (numberMatch.Count == transNum.Length)
                    {
                        // 10進数に変換する。 //
                        ret = int.Parse(transNum);
                    }
                }
            }
            catch
            {
                // int.Parse throws for values above int.MaxValue, such as the ten digits
                // "9999999999" built from five bytes, and that case ends here as -1.
                ret = ILLEGAL_NUMBER;
            }

            return ret;
        }
        #endregion // BinaryToNumber メソッド //

        #region IsWithinBounds メソッド
        /// <summary>
        /// 数値が指定された範囲内であるかチェックする。
        /// </summary>
        /// <param name="target">チェック対象。</param>
        /// <param name="lowerBound">値の下限。</param>
        /// <param name="upperBound">値の上限。</param>
        /// <returns>範囲内の場合はtrue。それ以外はfalse。</returns>
        public static bool IsWithinBounds(long target, long lowerBound, long upperBound)
        {
            bool ret = false;

            // Both bounds are inclusive. If lowerBound is greater than upperBound, no value
            // passes.
            if (lowerBound <= target && target <= upperBound)
            {
                ret = true;
            }

            return ret;
        }
        #endregion // IsWithinBounds メソッド //

        #region CompareBytes メソッド
        /// <summary>
        /// byte配列が同じか比較する。
        /// </summary>
        /// <param name="byteArray1">比較するbyte配列1。</param>
        /// <param name="byteArray2">比較するbyte配列2。</param>
        /// <returns>結果。一致していればtrue。</returns>
        public static bool CompareBytes(byte[] byteArray1, byte[] byteArray2)
        {
            // Two nulls compare equal; a single null or a difference in length compares unequal.
            bool isSame = CompareByteArray(byteArray1, byteArray2);

            return isSame;
        }
        #endregion // CompareBytes メソッド //

        #region GetNameAndValue メソッド
        /// <summary>
        /// 指定された文字列をデリミータで基切りにして、2要素一組みとして文字列取得をする。
        /// </summary>
        /// <param name="target">操作対象。</param>
        /// <param name="itemOperator">要素区切り文字。</param>
        /// <param name="itemDelimiter">所属分類区切り文字。</param>
        /// <returns>取得した文字列分類。</returns>
        public static NameValueCollection GetNameAndValue(string target, string itemOperator, string itemDelimiter)
        {
            // A null target returns null rather than an empty collection.
            NameValueCollection nameValHash = null;

            if (null != target)
            {
                // 初期化 //
                nameValHash = new NameValueCollection();

                string[] targetColumns = null;
                // When given, itemDelimiter and itemOperator must each be a single character.
                // char.Parse throws FormatException for longer strings, and nothing here catches
                // it.
                if (null != itemDelimiter && !string.Empty.Equals(itemDelimiter))
                {
                    targetColumns = target.Split(char.Parse(itemDelimiter));
                }
                else
                {
                    // Without a delimiter, the whole target is treated as one column.
                    targetColumns = new string[] { target };
                }

                // With operator "=" and delimiter ",", the string "a=1, b=2" yields a→1 and b→2,
                // because each piece is trimmed.
                if (null != itemOperator && !string.Empty.Equals(itemOperator))
                {
                    char operatorChar = char.Parse(itemOperator);

                    for (int columnIdx = 0; columnIdx < targetColumns.Length; columnIdx++)
                    {
                        if (targetColumns[columnIdx].IndexOf(operatorChar) < 0)
                        {
                            // A column with no operator becomes a key with a null value, so "flag"
                            // gives flag→null.
                            nameValHash.Add(targetColumns[columnIdx].Trim(), null);
                            continue;
                        }

                        string[] tmpRow = targetColumns[columnIdx].Split(operatorChar);
                        string key = tmpRow[IDX_KEY].Trim();

                        // Every piece after the first is added under the same key, and
                        // NameValueCollection.Add appends. So "a=1=2" gives a with the values 1
                        // and 2, and a key repeated across columns accumulates values the same
                        // way.
                        for (int cellIdx = IDX_VALUE; cellIdx < tmpRow.Length; cellIdx++)
                        {
                            string val = tmpRow[cellIdx].Trim();

                            if (string.Empty.Equals(val))
                            {
                                // An empty value, as in "a=", is stored as null rather than as an
                                // empty string.
                                nameValHash.Add(key, null);
                                continue;
                            }

                            nameValHash.Add(key, val);
                        }
                    }
                }
                else
                {
                    // Without an operator, only the first column is added, as a key with a null
                    // value; any later columns are dropped.
                    nameValHash.Add(targetColumns[IDX_KEY].Trim(), null);
                }
            }

            return nameValHash;
        }
        #endregion // GetNameAndValue メソッド //
        #endregion // パブリックメソッド //

        #region プライベートメソッド

        #region IsValidAttribute メソッド
        /// <summary>
        /// 指定された文字列のフォーマットが指定されたフォーマットであるか確認する。
        /// </summary>
        /// <param name="target">チェック対象の文字列。</param>
        /// <param name="attribute">確認項目。</param>
        /// <returns>指定フォーマットの場合はtrue、それ以外はfalse。</returns>
        private static bool IsValidAttribute(string target, DataAttributeTypes attribute)
        {
            bool ret = false;

            // Null or empty strings are rejected before any regex work.
            if (null != target && 0 < target.Length)
            {
                // 指定値を元に決定する。 //
                ArrayList conditions = new ArrayList();
                // DataAttributeTypes is tested as bit flags, so several types can be combined and
                // each flag that is set adds its character class.
                if (DataAttributeTypes.Number == (attribute & DataAttributeTypes.Number))
                {
                    conditions.Add(ATTR_DATA_NUMBER);
                }
                if (DataAttributeTypes.Alphabet == (attribute & DataAttributeTypes.Alphabet))
                {
                    conditions.Add(ATTR_DATA_ALPHABET);
                }
                if (DataAttributeTypes.UriMark == (attribute & DataAttributeTypes.UriMark))
                {
                    conditions.Add(ATTR_DATA_URI_MARK);
                }

                string operand = string.Empty;
                if (0 != conditions.Count)
                {
                    string[] conditionsAry = (string[])conditions.ToArray(typeof(string));
                    operand = string.Join(REGEX_EXP_PREVIOUS_OR_NEXT, conditionsAry);
                }

                // 指定値に合わせた文字列であるか判定する。 //
                MatchCollection match = Regex.Matches(target, operand);

                // Each match covers one character, so equal counts mean every character belongs to
                // an allowed class. With Number|Alphabet, "ab1" gives 3 matches out of 3 and
                // passes, while "ab-" gives 2 out of 3 and fails.
                if (match.Count == target.Length)
                {
                    ret = true;
                }
            }

            return ret;
        }
        #endregion // IsValidAttribute メソッド //

        #region IsValidLength メソッド
        /// <summary>
        /// 指定された文字列の長さが、指定された長さの間に収まっているか確認する。
        /// </summary>
        /// <param name="target">チェック対象の文字列。</param>
        /// <param name="minLength">最低長さ。</param>
        /// <param name="maxLength">最大長さ。</param>
        /// <returns>条件に収まっている場合はtrue。それ以外はfalse。</returns>
        private static bool IsValidLength(string target, int minLength, int maxLength)
        {
            bool ret = false;

            // A null target yields false whatever the bounds are.
            if (null != target)
            {
                // バイト配列に文字列を変換して、検証する。 //
                byte[] targetByteStr = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(target);
                // The length is the byte count in the encoding held by
                // CommonConstants.ENCODING_SHIFT_JIS. A character that encodes to two bytes
                // therefore counts twice against minLength and maxLength.
                int count = targetByteStr.Length;
                if (minLength <= count && count <= maxLength)
                {
                    ret = true;
                }
            }

            return ret;
        }
        #endregion // IsValidLength メソッド //

        #region ConvertNumericString メソッド
        /// <summary>
        /// 数値の文字列から先頭のゼロの削除をする。
        /// </summary>
        /// <param name="numericString">ゼロ削除対象の文字列。</param>
        /// <returns>編集した文字列。またはnull。</returns>
        public static string ConvertNumericString(string numericString)
        {
            // Null input returns null.
            string ret = null;
            if (null != numericString)
            {
                // "-00123" matches with the Zero group "00" at index 1, and removing that group
                // gives "-123". "000" gives "0". A string with no leading zeros, or with any
                // non-digit, is returned unchanged.
                Match match = Regex.Match(numericString, REGEX_PATTERN_ZERO_PADDING);
                if (match.Success)
                {
                    // ゼロパディングの部分のみを取得する。 //
                    Group targetGroup = match.Groups[REGEX_GROUP_NAME_ZERO];

                    // ゼロパディング部をもとの文字列から欠損させて返す。 //
                    ret = numericString.Remove(targetGroup.Index, targetGroup.Length);
                }
                else
                {
                    ret = numericString;
                }
            }

            return ret;
        }
        #endregion // ConvertNumericString メソッド //

        #region GetLeftPaddedString メソッド
        /// <summary>
        /// 指定された文字列をパディング文字を使用して左側をパディングした文字列を取得する。
        /// </summary>
        /// <param name="target">パティング対象の文字列。</param>
        /// <param name="totalWidth">パディング後のサイズ。</param>
        /// <param name="paddingChar">パティング文字。</param>
        /// <returns>パティング後の文字列。</returns>
        public static string GetLeftPaddedString(string target, int totalWidth, char paddingChar)
        {
            string ret = null;

            // A null or empty target returns null rather than a padded string. When totalWidth is
            // no greater than the length, the target comes back unchanged.
            if (!string.IsNullOrEmpty(target))
            {
                ret = target.PadLeft(totalWidth, paddingChar);
            }

            return ret;
        }
        #endregion // GetLeftPaddedString メソッド //

        #region ContainsByteArray メソッド
        /// <summary>
        /// 引数で指定されたストリームで位置を指定して、配列定になるか比較する。
        /// </summary>
        /// <param name="stream">対象のストリーム。</param>
        /// <param name="position">位置情報。</param>
        /// <param name="checkBytes">比較用配列。</param>
        /// <returns>判定結果。</returns>
        public static bool ContainsByteArray(Stream stream, long position, byte[] checkBytes)
        {
            bool ret = false;

            // The stream must expose Length and Position. An empty stream or a position past the
            // end returns false without moving the stream.
            if (0 < stream.Length && 0 <= position && position <= stream.Length)
            {
                // 元の位置を取得する。 //
                long oriPosition = stream.Position;

                // 指定された位置に探す文字列へ変更する。 //
                byte[] codeBytes = new byte[checkBytes.Length];
                // Reads checkBytes.Length bytes from position into a buffer of the same size, then
                // compares that buffer with checkBytes and restores the caller's position.
                stream.Position = position;
                stream.Read(codeBytes, 0, checkBytes.Length);

                // 取得したByte配列と検査Byte配列での内容比較をする。 //
                ret = CompareByteArray(codeBytes, checkBytes);

                // 検査後は元ポジションに戻す。 //
                stream.Position = oriPosition;
            }

            return ret;
        }
        #endregion // ContainsByteArray メソッド //

        #region CompareByteArray メソッド
        /// <summary>
        /// byte配列が同じか比較する。
        /// </summary>
        /// <param name="byteArray1">比較するbyte配列1。</param>
        /// <param name="byteArray2">比較するbyte配列2。</param>
        /// <returns>結果。一致していればtrue。</returns>
        private static bool CompareByteArray(byte[] byteArray1, byte[] byteArray2)
        {
            bool ret = false;

            // Two null arrays count as equal.
            if (null == byteArray1 && null == byteArray2)
            {
                ret = true;
            }
            else if (null != byteArray1 && null != byteArray2 && byteArray1.Length == byteArray2.Length)
            {
                int i = 0;
                // The loop stops at the first byte that differs, which leaves i short of the
                // length.
                for (; i < byteArray1.Length; i++)
                {
                    if (byteArray1[i] != byteArray2[i])
                    {
                        break;
                    }
                }

                // i reaches the length only when no byte differed; two empty arrays also pass
                // here.
                if (i == byteArray2.Length)
                {
                    ret = true;
                }
            }

            return ret;
        }
        #endregion // CompareByteArray メソッド //

        #region FormatIpAddressString メソッド
        /// <summary>
        /// サーバーのIPアドレスを使用範囲に組み替える。
        /// </summary>
        /// <param name="targetStr">組み替え対象に文字列。</param>
        /// <returns>組み替え後の文字列。</returns>
        public static string FormatIpAddressString(string targetStr)
        {
            string ret = null;

            if (null != targetStr)
            {
                // Only dotted quads of 1 to 3 digits per part are reformatted. Other strings, such
                // as host names, come back unchanged, and null returns null.
                if (Regex.IsMatch(targetStr, IP_ADDRESS_FORMAT))
                {
                    ret = Regex.Replace(
                        targetStr,
                        IP_NUMBER_FORMAT,
                        new MatchEvaluator(FormatIpAddress)
                    );
                }
                else
                {
                    ret = targetStr;
                }
            }

            return ret;
        }
        #endregion // FormatIpAddressString メソッド //

        #region FormatIpAddress メソッド
        /// <summary>
        /// IPの数値を３桁フォーマットにして返す。
        /// </summary>
        /// <param name="match">対象。３桁の数値。</param>
        /// <returns>３桁のフォーマットと化したIPの値。</returns>
        private static string FormatIpAddress(Match match)
        {
            // PadLeft leaves three-digit values untouched and pads shorter ones with '0'.
            string ret = match.Value.PadLeft(IP_NUMBER_LENGTH, IP_ADDRESS_PAD);

            return ret;
        }
        #endregion // FormatIpAddress メソッド //

        #region ReplaceNewLine メソッド
        /// <summary>
        /// 改行コード(CRLF|LF)を(CRLF)に統一する。
        /// </summary>
        /// <param name="target">改行コードを統一する対象。</param>
        /// <returns>改行コードを統一した文字列。</returns>
        public static string ReplaceNewLine(string target)
        {
            string ret = target;

            // Null passes through. Collapsing CRLF to LF first keeps existing CRLF pairs from
            // turning into CR CR LF in the second pass. For example, "a\r\nb\nc" becomes "a\nb\nc"
            // and then "a\r\nb\r\nc". A lone CR is left as it is.
            if (null != ret)
            {
                // CRLFをLFに置き換え //
                ret = ret.Replace(NEW_LINE_CODE_CRLF, NEW_LINE_CODE_LF);

                // LF全てをCRLFに置き換え //
                ret = ret.Replace(NEW_LINE_CODE_LF, NEW_LINE_CODE_CRLF);
            }

            return ret;
        }
        #endregion // ReplaceNewLine メソッド //

        #region ByteArrayToCryptData メソッド
        /// <summary>
        /// 指定したbyte配列を、暗号化または複合化する。
        /// </summary>
        /// <param name="cryptMethod">暗号化モードの指定。</param>
        /// <param name="byteArray">暗号化対象データ。</param>
        /// <returns>
        /// 暗号化モードに応じたデータ。
        /// 暗号化、復号以外のモードが指定された場合は、対象データをそのまま返す。
        /// </returns>
        public static byte[] ByteArrayToCryptData(CryptMethod cryptMethod, byte[] byteArray)
        {
            // 初期化 //
            byte[] targetData = null;

            try
            {
                // 暗号化モード毎に、Cryptクラス内のメソッドを呼び出し //
                switch (cryptMethod)
                {
                    // Crypt passes null and empty arrays through unchanged, and any CryptMethod
                    // other than Encrypt or Decrypt returns byteArray itself.
                    case CryptMethod.Encrypt:
                        targetData = Crypt.Encrypt(byteArray);

                        break;

                    case CryptMethod.Decrypt:
                        targetData = Crypt.Decrypt(byteArray);

                        break;

                    default:
                        targetData = byteArray;

                        break;
                }
            }
            // 暗号化側から発生した例外は、上位層に投げる。 //
            catch (CryptException ce)
            {
                throw ce;
            }

            return targetData;
        }
        #endregion // ByteArrayToCryptData メソッド //
        #endregion // プライベートメソッド //
        #endregion // メソッド //
    }
}
