/*
 * Validates settings used by the connection: a terminal state against a flag set, fixed lists of
 * terminal types, content codes and service codes, single-digit sequence numbers, and access point
 * numbers. Most checks pass the candidate to ContainsValue, which does an exact, case-sensitive
 * lookup in a literal array and rejects null. The Zengin service-code check also reports whether
 * the code belongs to the inquiry list or the request list. Access point numbers are checked
 * against a static list that the first call fills from AccessPointFileData records and later calls
 * reuse.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;

namespace Garvavan.Evvero.EBConnect.Utilities
{
    /// <summary>
    /// プロパティ判定メソッド群。
    /// </summary>
    internal class PropertyUtilities
    {
        #region 定数

        // BankMatic端末状態演算用 //
        private const Int16 ONLINE_SHIFT_COUNT_MIN = 1;
        /// <summary>
        /// IsValidOnline clamps the terminal state into 1 to 16, one value for each bit of a 16-bit
        /// flag word.
        /// </summary>
        private const Int16 ONLINE_SHIFT_COUNT_MAX = 16;
        /// <summary>
        /// Subtracted so that state 1 maps to bit 0.
        /// </summary>
        private const Int16 ONLINE_SHIFT_COUNT_ADJUST = 1;
        private const Int16 ONLINE_BASE_VALUE = 1;

        // fold 10表現を使って、除算した剰余を考慮する。 //
        private const int NO_TYPE_SURPLUS_OPERAND = 10;
        /// <summary>
        /// ConvertNoType accepts only a single decimal digit.
        /// </summary>
        private const string NO_TYPE_NUMBER_PATTERN = "^[0-9]$";
        #endregion // 定数 //

        #region インスタンス変数
        /// <summary>
        /// IsValidAccessPointNo fills this list lazily, and all callers share it for the life of
        /// the process.
        /// </summary>
        private static readonly List<string> ACCESS_POINT_NUMBER_LIST;
        #endregion // インスタンス変数 //

        #region コンストラクタ
        static PropertyUtilities()
        {
            ACCESS_POINT_NUMBER_LIST = new List<string>();
        }

        #region PropertyUtilities メソッド
        private PropertyUtilities()
        {
            // 呼び出し禁止 //
        }
        #endregion // PropertyUtilities メソッド //
        #endregion // コンストラクタ //

        #region メソッド

        #region IsValidOnline メソッド
        /// <summary>
        /// 端末状態が指定されたフラグに含まれているか判定する。
        /// </summary>
        /// <param name="current">端末状態。</param>
        /// <param name="onlineFlag">
        /// 端末状態が含まれているか判定するフラグ。
        /// </param>
        /// <returns>
        /// 判定値。
        /// 演算にはShift演算とOR演算をつかって判定する。
        /// </returns>
        public static bool IsValidOnline(Int16 current, OnlineFlags onlineFlag)
        {
            bool res = false;

            // 端末状態をシフトするための値をもっとも右側に移動して、１で初期値を作る //
            int targetVal = current;

            // シフトする値が指定範囲内であることを確認する。 //
            if (ONLINE_SHIFT_COUNT_MIN > targetVal)
            {
                // An out-of-range state is clamped rather than rejected: 0 or a negative value
                // checks bit 0, and 20 checks bit 15.
                targetVal = ONLINE_SHIFT_COUNT_MIN;
            }
            else if (ONLINE_SHIFT_COUNT_MAX < targetVal)
            {
                targetVal = ONLINE_SHIFT_COUNT_MAX;
            }

            // 本来のシフト演算前に、シフトする値を１引いたものにする。 //
            // e.g. 3ビット目を立てるなら2Bitシフトさせる。 //
            targetVal = targetVal - ONLINE_SHIFT_COUNT_ADJUST;

            // 基本となる１ 0000 0000 0000 0001 をシフトさせる。 //
            int targetBitVal = ONLINE_BASE_VALUE << targetVal;

            // シフトした値と判定すべき値とORをする。 //
            int comparePartialVal = targetBitVal | (int)onlineFlag;

            // ORをしたものが、判定すべき値と同じであれば、判定すべき値を含んでいる。 //
            if (comparePartialVal == (int)onlineFlag)
            {
                // The OR leaves the flag unchanged only when the state's bit is already set in it.
                // State 3 shifts 1 left by 2 to get 4. A flag value of 5 (binary 101) gives 4 | 5
                // = 5 and passes, while a flag value of 3 gives 7 and fails.
                res = true;
            }

            return res;
        }
        #endregion // IsValidOnline メソッド //

        #region IsValidTermType メソッド
        /// <summary>
        /// 設定された端末送信方向性が運用できるか判定する。
        /// </summary>
        /// <param name="termType">端末接続区分。</param>
        /// <returns>判定結果。</returns>
        public static bool IsValidTermType(string termType)
        {
            string[] termTypeList = new string[]
            {
                "P",
                "Q",
                "E",
                "K"
            };

            // The match is exact and case-sensitive, so lowercase or space-padded values fail, and
            // null returns false.
            bool res = ContainsValue(termType, termTypeList);

            return res;
        }
        #endregion // IsValidTermType メソッド //

        #region IsValidAnserContentCd メソッド
        /// <summary>
        /// 設定されたアンサー内容コードを判定する。
        /// </summary>
        /// <param name="contentCd">アンサー内容コード。</param>
        /// <returns>判定結果。</returns>
        public static bool IsValidAnserContentCd(string contentCd)
        {
            string[] contentCdList = new string[]
            {
                "00010001",
                "00010002"
            };

            // Only these literal codes are accepted; surrounding spaces make the check fail.
            bool res = ContainsValue(contentCd, contentCdList);
            return res;
        }
        #endregion // IsValidAnserContentCd メソッド //

        #region IsValidAnserSpcContentCd メソッド
        /// <summary>
        /// 設定された特別アンサー内容コードを判定する。
        /// </summary>
        /// <param name="contentCd">特別アンサー内容コード。</param>
        /// <returns>判定結果。</returns>
        public static bool IsValidAnserSpcContentCd(string contentCd)
        {
            string[] contentCdList = new string[]
            {
                "00010001"
            };

            bool res = ContainsValue(contentCd, contentCdList);
            return res;
        }
        #endregion // IsValidAnserSpcContentCd メソッド //

        #region IsValidZenginContentCd メソッド
        /// <summary>
        /// 設定された全銀内容コードを判定する。
        /// </summary>
        /// <param name="contentCd">全銀内容コード。</param>
        /// <returns>判定結果。</returns>
        public static bool IsValidZenginContentCd(string contentCd)
        {
            bool res = false;
            // There is a single allowed code, compared with Equals, and null fails.
            if (null != contentCd &&
                "00030001".Equals(contentCd))
            {
                res = true;
            }
            return res;
        }
        #endregion // IsValidZenginContentCd メソッド //

        #region IsValidAnserServiceCd メソッド
        /// <summary>
        /// 設定されたアンサーサービスコードを判定する。
        /// </summary>
        /// <param name="serviceCd">アンサーサービスコード。</param>
        /// <returns>判定結果。</returns>
        public static bool IsValidAnserServiceCd(string serviceCd)
        {
            // Any code not in this literal list fails; the order of the entries has no effect.
            string[] serviceCdList = new string[]
            {
                "1000", "1100", "1200", "1300", "1900",
                "2000", "2100", "2200", "2300", "2400", "2500", "2600",
                "4400", "4700",
                "2700", "2800", "2900",
                "3100", "3200", "3300",
                "4100", "4200", "4300",
                "5100", "5200", "5300",
                "3400", "3500", "3600", "3700", "3800", "3900",
                "7100", "7400", "7500", "7600", "7700", "7800", "8600",
                "7300", "7900", "8300", "8700", "8800"
            };

            bool res = ContainsValue(serviceCd, serviceCdList);
            return res;
        }
        #endregion // IsValidAnserServiceCd メソッド //

        #region IsValidZenginServiceCd メソッド
        /// <summary>
        /// 設定された全銀サービスコードを判定する。
        /// </summary>
        /// <param name="serviceCd">全銀サービスコード。</param>
        /// <returns>判定結果。</returns>
        public static bool IsValidZenginServiceCd(string serviceCd)
        {
            ZenginBizType inoutType;
            // Runs the same check as the overload below and discards the business type.
            bool ret = CheckZenginServiceCd(serviceCd, out inoutType);
            return ret;
        }
        #endregion // IsValidZenginServiceCd メソッド //

        #region IsValidZenginServiceCd メソッド
        /// <summary>
        /// 設定された全銀サービスコードを判定する。
        /// </summary>
        /// <param name="serviceCd">全銀サービスコード。</param>
        /// <param name="bizType">授受区分。</param>
        /// <returns>判定結果。</returns>
        public static bool IsValidZenginServiceCd(string serviceCd, out ZenginBizType bizType)
        {
            // bizType is always assigned, and is None when the code is in neither list.
            bool ret = CheckZenginServiceCd(serviceCd, out bizType);
            return ret;
        }
        #endregion // IsValidZenginServiceCd メソッド //

        #region ConvertNoType メソッド
        /// <summary>
        /// 電文追番をファイルに記入する範囲に変更する。
        /// 1桁の電文追番に1を加算し、0～9の範囲で循環させる。
        /// </summary>
        /// <param name="noType">電文追番。</param>
        /// <returns>調整後の電文追番。</returns>
        public static Int16 ConvertNoType(string noType)
        {
            uint convertNum = 0;

            if (null != noType && Regex.IsMatch(noType, NO_TYPE_NUMBER_PATTERN))
            {
                // For example, "3" becomes 4 and "9" wraps to 0.
                uint noTypeNum = uint.Parse(noType);

                convertNum = ++noTypeNum % NO_TYPE_SURPLUS_OPERAND;
            }

            // Null, multi-digit or non-digit input leaves convertNum at 0, the same value that "9"
            // produces.
            return (Int16)convertNum;
        }
        #endregion // ConvertNoType メソッド //

        #region IsValidAccessPointNo メソッド
        /// <summary>
        /// アクセスポイント番号が正しいか確認する。 
        /// </summary>
        /// <param name="accessPointNo">アクセスポイント番号。</param>
        /// <returns>結果。</returns>
        public static bool IsValidAccessPointNo(string accessPointNo)
        {
            bool ret = false;

            // The list is filled only while it is empty, with "00" added first. Later calls reuse
            // the same entries and do not see changes to the access point data.
            if (0 == ACCESS_POINT_NUMBER_LIST.Count)
            {
                // 指定なし //
                ACCESS_POINT_NUMBER_LIST.Add("00");

                // Each record's AreaNo is appended in order, duplicates included.
                AccessPointFileData fileData = new AccessPointFileData();

                foreach (AccessPointRecord record in fileData.Record)
                {
                    ACCESS_POINT_NUMBER_LIST.Add(record.AreaNo);
                }
            }

            if (null != accessPointNo)
            {
                // List.Contains uses ordinal string equality, so the number must match an entry
                // character for character.
                ret = ACCESS_POINT_NUMBER_LIST.Contains(accessPointNo);
            }

            return ret;
        }
        #endregion // IsValidAccessPointNo メソッド //
        #endregion // メソッド //

        #region ユーティリティ

        #region CheckZenginServiceCd メソッド
        /// <summary>
        /// 全銀サービスコードを判断して、入力or出力を判定する。
        /// </summary>
        /// <param name="serviceCd">全銀サービスコード。</param>
        /// <param name="bizType">授受区分。</param>
        /// <returns>判定結果。</returns>
        private static bool CheckZenginServiceCd(string serviceCd, out ZenginBizType bizType)
        {
            // 初期化 //
            bool ret = false;
            // Initialised before any check so that the out parameter is set on every path.
            bizType = ZenginBizType.None;

            string[] inquiryCdList = new string[]{
                "Z110",
                "Z120",
                "Z130",
                "Z199",
                "Z510",
                "Z520"
            };
            string[] requestCdList = new string[]{
                "Z210",
                "Z220",
                "Z230",
                "Z240",
                "Z250",
                "Z299",
                "Z610",
                "Z211",
                "Z221",
                "Z231",
                "Z241",
                "Z611"
            };

            // The inquiry list is checked first; the two lists share no code, so the order does
            // not change the result.
            if (ContainsValue(serviceCd, inquiryCdList))
            {
                bizType = ZenginBizType.Inquiry;
                ret = true;
            }
            else if (ContainsValue(serviceCd, requestCdList))
            {
                bizType = ZenginBizType.Request;
                ret = true;
            }

            return ret;
        }
        #endregion // CheckZenginServiceCd メソッド //

        #region ContainsValue メソッド
        /// <summary>
        /// 値がリストに含まれるか判定する。
        /// </summary>
        /// <param name="target">設定許可コード。</param>
        /// <param name="list">リスト。</param>
        /// <returns>判定結果。</returns>
        private static bool ContainsValue(string target, string[] list)
        {
            bool ret = false;
            // Array.IndexOf returns -1 when the value is absent, and a null target or list returns
            // false.
            if (null != target && null != list &&
                0 <= Array.IndexOf(list, target))
            {
                ret = true;
            }
            return ret;
        }
        #endregion // ContainsValue メソッド //
        #endregion // ユーティリティ //
    }
}
