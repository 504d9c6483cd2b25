/*
 * Holds the settings of an environment settings file as a read-only copy of a NameValueCollection
 * exposed through Mode. Each public constant's value equals its own name.
 */
using System.Collections.Specialized;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// 環境設定ファイルデータ
    /// </summary>
    internal class EnvironmentFileData : IFileData
    {
        #region 定数
               
        public const string TEST = "TEST";
        public const string EB_URL = "EB_URL";
        public const string CA_URL_NEW = "CA_URL_NEW";
        public const string CA_URL_UPD = "CA_URL_UPD";
        public const string CA_URL_TRN = "CA_URL_TRN";
        public const string EB_IP = "EB_IP";
        public const string CA_IP_NEW = "CA_IP_NEW";
        public const string CA_IP_UPD = "CA_IP_UPD";
        public const string CA_IP_TRN = "CA_IP_TRN";
        public const string CA_RETRY = "CA_RETRY";
        public const string ZENGIN_INTERVAL_DEFAULT = "ZENGIN_INTERVAL_DEFAULT";
        public const string ZENGIN_INTERVAL_MAX = "ZENGIN_INTERVAL_MAX";
        public const string ZENGIN_INTERVAL_RATE = "ZENGIN_INTERVAL_RATE";
        #endregion

        #region SubNameValueCollectionクラス

        /// <summary>
        /// Copies the entries of the given collection through the base copy constructor, then marks
        /// itself read-only, so Add, Set or Remove on Mode throw NotSupportedException.
        /// </summary>
        private class SubNameValueCollection : NameValueCollection
        {
            public SubNameValueCollection(NameValueCollection nvc)
                : base(nvc)
            {
                // 編集禁止設定
                this.IsReadOnly = true;
            }
        }
        #endregion

        #region メンバ

        private NameValueCollection mode;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// A null mode leaves Mode null. Otherwise the entries are copied, so later changes to the
        /// caller's collection do not reach Mode.
        /// </summary>
        public EnvironmentFileData(NameValueCollection mode)
        {
            NameValueCollection enuns = null;
            if (mode != null)
            {
                enuns = new SubNameValueCollection(mode);
            }
            this.mode = enuns;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 動作モード
        /// </summary>
        public NameValueCollection Mode
        {
            get
            {
                return mode;
            }
        }
        #endregion
    }
}
