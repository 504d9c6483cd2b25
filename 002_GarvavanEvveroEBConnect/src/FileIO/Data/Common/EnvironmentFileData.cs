/*
 * Wraps a name/value collection from the test-or-production identification file in a read-only
 * copy. The constructor copies the incoming entries into a private NameValueCollection subclass
 * and marks that copy read-only. Later edits to the caller's collection therefore do not reach
 * this object. Calling Add, Set or Remove on the returned Mode throws NotSupportedException.
 */
using System.Collections.Specialized;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// テスト・本運用識別情報ファイルの実データ部を保持するクラス
    /// </summary>
    internal class EnvironmentFileData : IFileData
    {
        /// <summary>
        /// Public string constants whose values equal their own names; for example, EB_URL holds
        /// "EB_URL".
        /// </summary>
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

        /// <summary>
        /// NameValueCollectionの子クラス
        /// </summary>
        private class SubNameValueCollection : NameValueCollection
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="nvc"></param>
            public SubNameValueCollection(NameValueCollection nvc)
                : base(nvc)
            {
                // The base class has a protected setter for IsReadOnly, which is why a subclass is
                // needed to lock the copy.
                this.IsReadOnly = true;
            }
        }

        private NameValueCollection mode;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mode">モード</param>
        public EnvironmentFileData(NameValueCollection mode)
        {
            SubNameValueCollection subMode = null;
            // A null argument leaves Mode null instead of creating an empty collection.
            if (mode != null)
            {
                subMode = new SubNameValueCollection(mode);
            }

            this.mode = subMode;
        }

        /// <summary>
        /// modeに対するアクセサ
        /// </summary>
        public NameValueCollection Mode
        {
            get
            {
                return (mode);
            }
        }
    }
}
