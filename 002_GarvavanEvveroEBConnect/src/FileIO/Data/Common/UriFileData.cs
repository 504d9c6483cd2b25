/*
 * Holds the single access method value from a URI information file, together with fixed column
 * tables for it. Each of the three static tables has a label at index 0 and one column entry at
 * index 1. Their getters return copies, so the shared tables cannot be altered through them.
 * RecordType is the same constant for every instance.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// URI情報ファイルの実データ部を保持するクラス
    /// </summary>
    internal class UriFileData : IFileData
    {
        /// <summary>
        /// レコード種類
        /// </summary>
        private const string RECORD_TYPE = "URI情報";

        /// <summary>
        /// 項目情報
        /// </summary>
        private static readonly string[] ITEM_NAME_INFO =
        {
            "項目名称",
            "接続方法"
        };

        /// <summary>
        /// Attribute "N" for the access method column, in contrast to the "C" columns of the
        /// certificate files.
        /// </summary>
        private static readonly string[] ITEM_ATTRIBUTE_INFO =
        {
            "属性情報",
            "N"
        };

        /// <summary>
        /// Column length "1"; the string passed to the constructor is not checked against this
        /// length or against the "N" attribute.
        /// </summary>
        private static readonly string[] ITEM_LENGTH_INFO =
        {
            "項目長",
            "1"
        };

        /// <summary>
        /// Stored as given and returned by AccessMethod unchanged, including null.
        /// </summary>
        private string accessMethod;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="accessMethod">接続方法</param>
        public UriFileData(string accessMethod)
        {
            this.accessMethod = accessMethod;
        }

        /// <summary>
        /// 項目名称情報へのアクセスアクセッサ
        /// </summary>
        public string[] ItemNameInfo
        {
            get
            {
                string[] itemNameInfo = new string[UriFileData.ITEM_NAME_INFO.Length];
                UriFileData.ITEM_NAME_INFO.CopyTo(itemNameInfo, 0);

                return (itemNameInfo);
            }
        }

        /// <summary>
        /// 属性情報へのアクセスアクセッサ
        /// </summary>
        public string[] ItemAttributeInfo
        {
            get
            {
                string[] itemAttri = new string[UriFileData.ITEM_ATTRIBUTE_INFO.Length];
                UriFileData.ITEM_ATTRIBUTE_INFO.CopyTo(itemAttri, 0);

                return (itemAttri);
            }
        }

        /// <summary>
        /// 項目長情報へのアクセスアクセッサ
        /// </summary>
        public string[] ItemLengthInfo
        {
            get
            {
                string[] itemLength = new string[UriFileData.ITEM_LENGTH_INFO.Length];
                UriFileData.ITEM_LENGTH_INFO.CopyTo(itemLength, 0);

                return (itemLength);
            }
        }

        /// <summary>
        /// RECORD_TYPEへのアクセスアクセッサ
        /// </summary>
        public string RecordType
        {
            get
            {
                return (UriFileData.RECORD_TYPE);
            }
        }

        /// <summary>
        /// accessMethodへのアクセスアクセッサ
        /// </summary>
        public string AccessMethod
        {
            get
            {
                return (accessMethod);
            }
        }
    }
}
