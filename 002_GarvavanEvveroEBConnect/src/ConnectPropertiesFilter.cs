/*
 * Exposes selected ExternalProperties values of a Properties object and checks each write before
 * storing it. Most setters first check the current Online value with
 * PropertyUtilities.IsValidOnline and then check the value, and a value is stored only when both
 * checks pass. Every setter ends by writing a result code and a null message. ResultCode and
 * ResultMessage therefore report the outcome of the latest set: "00000000" on success, a
 * per-property code ending in 001 for a rejected value, and one ending in 999 for a failed online
 * check. ClientVersion has no online check and uses 002 when a version is already set.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect
{
    internal class ConnectPropertiesFilter
    {
        /// <summary>
        /// Open to subclasses; every member reads and writes through its External object.
        /// </summary>
        protected Properties properties;

        public ConnectPropertiesFilter(Properties properties)
        {
            this.properties = properties;
        }

        public short Online
        {
            get
            {
                return this.properties.External.Online;
            }
        }

        public string ResultCode
        {
            get
            {
                return this.properties.External.ResultCd;
            }
        }

        public string ResultMessage
        {
            get
            {
                return this.properties.External.ResultMessage;
            }
        }

        public short ItemDelimitter
        {
            get
            {
                return this.properties.External.ItemDelimitter;
            }
            set
            {
                // Starts as success and is replaced by an error code when any check fails.
                string resultCd = "00000000";
                
                // オンラインチェック
                if (PropertyUtilities.IsValidOnline(this.properties.External.Online,
                                                      OnlineFlags.Online1 |
                                                      OnlineFlags.Online8 |
                                                      OnlineFlags.Online9))
                {
                    // プロパティ値チェック
                    if ((value == 0) || (1 == value))
                    {
                        this.properties.External.ItemDelimitter = value;
                        // Choosing 1 also forces DoubleQuotation to 1 without running that
                        // setter's checks. Choosing 0 leaves DoubleQuotation as it was.
                        if (value == 1)
                        {
                            this.properties.External.DoubleQuotation = 1;
                        }

                    }
                    else
                    {
                        resultCd = "13101001";                        
                    }
                }
                else
                {
                    resultCd = "13101999";                    
                }
                // Runs on every path, so even a successful set overwrites any earlier result code
                // and clears the message.
                SetResult(resultCd, null);
            }            
        }

        public short DoubleQuotation
        {
            get
            {
                return this.properties.External.DoubleQuotation;
            }
            set
            {
                string resultCd = "00000000";
                
                // オンラインチェック
                if (PropertyUtilities.IsValidOnline(this.properties.External.Online,
                                                      OnlineFlags.Online1 |
                                                      OnlineFlags.Online8 |
                                                      OnlineFlags.Online9))
                {
                    // プロパティ値チェック
                    bool validValue = false;
                    // 1 is always accepted, but 0 only while ItemDelimitter is 0. For example,
                    // after ItemDelimitter is set to 1 (which forces this to 1), setting 0 fails
                    // with 13102001 until ItemDelimitter goes back to 0.
                    if ((value == 0) || (1 == value))
                    {
                        if (value == 0)
                        {
                            // 「0：半角ダブルクォート付加なし」の場合は、
                            // 項目区切り文字に「0 :カンマ区切り」が設定されている場合のみ設定可能
                            if (this.properties.External.ItemDelimitter == 0)
                            {
                                validValue = true;
                            }
                        }
                        else
                        {
                            validValue = true;
                        }
                    }
                    // A value other than 0 or 1 also leaves validValue false and gives 13102001.
                    if (validValue)
                    {
                        this.properties.External.DoubleQuotation = value;
                    }
                    else
                    {
                        resultCd = "13102001";                        
                    }
                }
                else
                {
                    resultCd = "13102999";
                }
                SetResult(resultCd, null);
            }
        }

        public short ItemTitle
        {
            get
            {
                return this.properties.External.ItemTitle;
            }
            set
            {
                string resultCd = "00000000";
                
                // オンラインチェック
                if (PropertyUtilities.IsValidOnline(this.properties.External.Online,
                                                      OnlineFlags.Online1 |
                                                      OnlineFlags.Online8 |
                                                      OnlineFlags.Online9))
                {
                    // プロパティ値チェック
                    if ((value == 0) || (1 == value))
                    {
                        this.properties.External.ItemTitle = value;
                    }
                    else
                    {
                        resultCd = "13103001";                        
                    }
                }
                else
                {
                    resultCd = "13103999";                    
                }
                SetResult(resultCd, null);
            }
        }

        public short ItemAttribute
        {
            get
            {
                return this.properties.External.ItemAttribute;
            }
            set
            {
                string resultCd = "00000000";
                
                // オンラインチェック
                if (PropertyUtilities.IsValidOnline(this.properties.External.Online,
                                                      OnlineFlags.Online1 |
                                                      OnlineFlags.Online8 |
                                                      OnlineFlags.Online9))
                {
                    // プロパティ値チェック
                    if ((value == 0) || (1 == value))
                    {
                        this.properties.External.ItemAttribute = value;
                    }
                    else
                    {
                        resultCd = "13104001";
                    }
                }
                else
                {
                    resultCd = "13104999";                    
                }
                SetResult(resultCd, null);
            }
        }

        public short ItemLength
        {
            get
            {
                return this.properties.External.ItemLength;
            }
            set
            {
                string resultCd = "00000000";
                
                // オンラインチェック
                if (PropertyUtilities.IsValidOnline(this.properties.External.Online,
                                                      OnlineFlags.Online1 |
                                                      OnlineFlags.Online8 |
                                                      OnlineFlags.Online9))
                {
                    // プロパティ値チェック
                    if ((value == 0) || (1 == value))
                    {
                        this.properties.External.ItemLength = value;
                    }
                    else
                    {
                        resultCd = "13105001";                        
                    }
                }
                else
                {
                    resultCd = "13105999";                    
                }
                SetResult(resultCd, null);
            }
        }

        public string ClientVersion
        {
            get
            {
                return this.properties.External.ClientVersion;
            }
            set
            {
                string resultCd = "00000000";
                
                // プロパティ設定値チェック
                if (this.properties.External.ClientVersion == null)
                {
                    bool validValue = false;
                    // "000000000000000000"以外かつ半角英数チェック
                    if (!"000000000000000000".Equals(value) &&
                         DataUtilities.IsValidDataLengthAndAttr(value,
                                                                  18,
                                                                  18,
                                                                  DataAttributeTypes.AlphabetOrNumber))
                    {
                        this.properties.External.ClientVersion = value;
                        validValue = true;
                    }
                    if (!validValue)
                    {
                        resultCd = "13107001";                        
                    }
                }
                else
                {
                    resultCd = "13107002";
                }
                SetResult(resultCd, null);
            }
        }

        public string Mode
        {
            get
            {
                return this.properties.External.Mode;
            }
        }

        public byte[] TrAuth2dCode
        {
            get
            {
                return this.properties.External.TrAuth2dCode;
            }
        }

        /// <summary>
        /// Stores both fields together, so a null message clears any earlier message.
        /// </summary>
        protected void SetResult(string resultCd, string resultMsg)
        {
            this.properties.External.ResultCd = resultCd;
            this.properties.External.ResultMessage = resultMsg;
        }
    }
}
