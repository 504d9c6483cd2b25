/*
 * Exposes the Properties object's External values and checks each write before storing it. Each
 * setter except ClientVersion first requires the current Online value to pass
 * PropertyUtilities.IsValidOnline for Online1, Online8 or Online9, then checks the value. Every
 * setter ends by calling SetResult, so ResultCd always reports the outcome of the last write.
 * ItemDelimitter and DoubleQuotation depend on each other, and ClientVersion can be set only once.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// Connect-プロパティフィルタクラス（内部クラス）
    /// </summary>
    internal class ConnectPropertiesFilter
    {
        #region コンストラクタ

        /// <summary>
        /// Keeps the given Properties by reference; every getter and setter works on its External
        /// object.
        /// </summary>
        public ConnectPropertiesFilter(Properties properties)
        {
            this.properties = properties;
        }

        #endregion

        #region プロパティ

        public short Online 
        {
            get { return properties.External.Online; }
        }

        public string ResultCode
        {
            get { return properties.External.ResultCd; }
        }

        public string ResultMessage
        {
            get { return properties.External.ResultMessage; }
        }

        /// <summary>
        /// Accepts only 0 or 1. Setting 1 also forces DoubleQuotation to 1 without going through
        /// that setter's checks, since DoubleQuotation 0 is allowed only with ItemDelimitter 0.
        /// Example: with Online accepted, value 1 stores 1 in both and ResultCd becomes 00000000;
        /// value 2 stores nothing and ResultCd becomes 13101001.
        /// </summary>
        public short ItemDelimitter
        {
            get { return properties.External.ItemDelimitter; }
            set {
                // Starts as the success code, and each failing branch replaces it. SetResult
                // writes it on every path and also clears ResultMessage.
                string resultCd = "00000000";
                // The Online state is checked before the value, so in a rejected Online state even
                // a valid value gives 13101999.
                if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
                {
                    if ((value == 0) || (1 == value))
                    {
                        //プロパティのセット
                        properties.External.ItemDelimitter = value;

                        if (value == 1)
                        {
                            //「項目区切子」の設定値が「1:コンマ」の場合「二重引用符」の設定値の変更
                            properties.External.DoubleQuotation = 1;
                        }
                    }
                    else
                    {
                        //「13101001」エラー設定
                        resultCd = "13101001";
                    }
                }
                else
                {
                    //「13101999」エラー設定
                    resultCd = "13101999";
                }
                //結果コードのセット
                SetResult(resultCd, null);

            }
        }

        /// <summary>
        /// Value 1 is always accepted; value 0 only while ItemDelimitter is 0. Example: after
        /// ItemDelimitter is set to 1, setting 0 leaves DoubleQuotation at 1 and gives 13102001, so
        /// set ItemDelimitter to 0 first. Values other than 0 and 1 also give 13102001.
        /// </summary>
        public short DoubleQuotation
        {
            get { return properties.External.DoubleQuotation; }
            set
            {
                string resultCd = "00000000";
                if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
                {

                    bool valid = false;
                    if ((0 == value) || (1 == value))
                    {

                        if (0 == value)
                        {
                            //「二重引用符」の設定値が「0:付与しない」の場合、「項目区切子」の設定値が「0：スペース」
                            if (0 == properties.External.ItemDelimitter)
                            {
                                valid = true;
                            }
                        }
                        else
                        {
                            valid = true;
                        }
                    }
                    if (valid)
                    {
                        //プロパティのセット
                        properties.External.DoubleQuotation = value;
                    }
                    else
                    {
                        //「13102001」エラー設定
                        resultCd = "13102001";
                    }
                }
                else
                {
                    //「13102999」エラー設定
                    resultCd = "13102999";
                }
                //結果コードのセット
                SetResult(resultCd, null);
            }
        }

        /// <summary>
        /// Accepts only 0 or 1; any other value is not stored and gives 13103001.
        /// </summary>
        public short ItemTitle
        {
            get { return properties.External.ItemTitle; }
            set
            {
                string resultCd = "00000000";
                if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
                {
                    if ((0 == value) || (1 == value))
                    {
                        //プロパティのセット
                        properties.External.ItemTitle = value;
                    }
                    else
                    {
                        //「13103001」エラー設定
                        resultCd = "13103001";
                    }
                }
                else
                {
                    //「13103999」エラー設定
                    resultCd = "13103999";
                }
                //結果コードのセット
                SetResult(resultCd, null);
            }
        }

        /// <summary>
        /// Follows the same pattern as ItemTitle, with codes 13104001 and 13104999.
        /// </summary>
        public short ItemAttribute
        {
            get { return properties.External.ItemAttribute; }
            set
            {
                string resultCd = "00000000";
                if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
                {
                    if ((0 == value) || (1 == value))
                    {
                        //プロパティのセット
                        properties.External.ItemAttribute = value;
                    }
                    else
                    {
                        //「13104001」エラー設定
                        resultCd = "13104001";
                    }
                }
                else
                {
                    //「13104999」エラー設定
                    resultCd = "13104999";
                }
                //結果コードのセット
                SetResult(resultCd, null);
            }
        }

        /// <summary>
        /// Follows the same pattern as ItemTitle, with codes 13105001 and 13105999.
        /// </summary>
        public short ItemLength
        {
            get { return properties.External.ItemLength; }
            set
            {
                string resultCd = "00000000";
                if (PropertyUtilities.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8 | OnlineFlags.Online9))
                {
                    if ((0 == value) || (1 == value))
                    {
                        //プロパティのセット
                        properties.External.ItemLength = value;
                    }
                    else
                    {
                        //「13105001」エラー設定
                        resultCd = "13105001";
                    }
                }
                else
                {
                    //「13105999」エラー設定
                    resultCd = "13105999";
                }
                //結果コードのセット
                SetResult(resultCd, null);
            }
        }

        /// <summary>
        /// Can be set only while the stored value is null. The value must differ from eighteen
        /// zeros and pass IsValidDataLengthAndAttr with minimum and maximum length 18 and
        /// AlphabetOrNumber; otherwise the code is 13107001. Unlike the other setters, no Online
        /// check is made. A second set gives 13107002 and keeps the first value.
        /// </summary>
        public string ClientVersion
        {
            get { return properties.External.ClientVersion; }
            set
            {
                string resultCd = "00000000";

                if (properties.External.ClientVersion == null)
                {
                    bool valid = false;
                    if (!"000000000000000000".Equals(value))
                    {
                        if (DataUtilities.IsValidDataLengthAndAttr(value,
                                    18,
                                    18,
                                    DataAttributeTypes.AlphabetOrNumber))
                        {
                            //プロパティのセット
                            properties.External.ClientVersion = value;
                            valid = true;
                        }
                    }
                    if(!valid)
                    {
                        //「13107001」エラー設定
                        resultCd = "13107001";
                    }

                }
                else
                {
                    //「13107002」エラー設定
                    resultCd = "13107002";
                }
                //結果コードのセット
                SetResult(resultCd, null);
            }
        }

        /// <summary>
        /// Has no setter, so this class never changes Mode or TrAuth2dCode.
        /// </summary>
        public string Mode
        {
            get {
                return properties.External.Mode; } 
        }

        public byte[] TrAuth2dCode
        {
            get {
                return properties.External.TrAuth2dCode; } 
        }

        #endregion

        #region プロテクトメソッド

        /// <summary>
        /// Overwrites both fields each time. The setters pass null, so any earlier message is
        /// cleared.
        /// </summary>
        protected void SetResult(string resultCd, string resultMsg)
        {
            properties.External.ResultCd = resultCd;
            properties.External.ResultMessage = resultMsg;
        }

        #endregion

        #region プロテクト変数

        /// <summary>
        /// Protected so subclasses reach the same Properties; assigned by the constructor.
        /// </summary>
        protected Properties properties;

        #endregion

    }
}
