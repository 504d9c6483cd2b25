/*
 * Holds the single access method value of a URI information file, along with one-column header
 * rows: the row label, then the access method column with attribute N and length 1. The header
 * getters return copies of the static arrays.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// URI情報ファイルデータ
    /// </summary>
    internal class UriFileData : IFileData
    {
        #region 定数

        private const string RECORD_TYPE = "URI情報";

        /// <summary>
        /// Index 0 is the row label and index 1 describes accessMethod; the attribute and length
        /// arrays follow the same positions.
        /// </summary>
        private static readonly string[] ITEM_NAME_INFO = { "項目名称", "接続方法" };

        private static readonly string[] ITEM_ATTRIBUTE_INFO = { "属性情報", "N" };

        private static readonly string[] ITEM_LENGTH_INFO = { "項目長", "1" };
        #endregion

        #region メンバ

        private string accessMethod;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Stores the string as given; the one-character, N-attribute format described by the
        /// headers is not checked here.
        /// </summary>
        public UriFileData(string accessMethod)
        {
            this.accessMethod = accessMethod;
        }
        #endregion

        #region IFileDataメンバ

        /// <summary>
        /// 項目名称情報
        /// </summary>
        public string[] ItemNameInfo
        {
            get
            {
                string[] cp = new string[ITEM_NAME_INFO.Length];
                ITEM_NAME_INFO.CopyTo(cp, 0);
                return cp;
            }
        }

        /// <summary>
        /// 属性情報
        /// </summary>
        public string[] ItemAttributeInfo
        {
            get
            {
                string[] cp = new string[ITEM_ATTRIBUTE_INFO.Length];
                ITEM_ATTRIBUTE_INFO.CopyTo(cp, 0);
                return cp;
            }
        }

        /// <summary>
        /// 項目長
        /// </summary>
        public string[] ItemLengthInfo
        {
            get
            {
                string[] cp = new string[ITEM_LENGTH_INFO.Length];
                ITEM_LENGTH_INFO.CopyTo(cp, 0);
                return cp;
            }
        }
        #endregion

        #region プロパティ

        public string RecordType
        {
            get
            {
                return RECORD_TYPE;
            }
        }

        /// <summary>
        /// 接続方法
        /// </summary>
        public string AccessMethod
        {
            get
            {
                return accessMethod;
            }
        }
        #endregion
    }
}
