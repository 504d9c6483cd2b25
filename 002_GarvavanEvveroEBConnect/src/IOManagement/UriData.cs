using System;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// アドレス情報
    /// </summary>
    /// <remarks>
    /// <para>Version     : 1.0.0</para>
    /// <para>Since       : 1.0.0</para>
    /// </remarks>
    internal class UriData
    {
        /// <summary>
        /// プロキシ利用有無
        /// </summary>
        private int accessType;

        /// <summary>
        /// アクセス方法：書込予定
        /// </summary>
        private short accessMethod;

        /// <summary>
        /// Url情報：書込予定
        /// </summary>
        private Uri url;

        /// <summary>
        /// Ip情報
        /// </summary>
        private Uri ip;

        /// <summary>
        /// アドレス情報のコンストラクタです。
        /// </summary>
        public UriData(
            int accessType,
            short accessMethod,
            Uri url,
            Uri ip
            )
        {
            // モデルの設定
            this.accessType = accessType;
            // The values are stored as given, without checking; url and ip may be null.
            this.accessMethod = accessMethod;
            this.url = url;
            this.ip = ip;

        }

        /// <summary>
        /// アクセスタイプ情報取得プロパティ
        /// </summary>
        public int AccessType
        {
            // Read-only; the values are fixed once the constructor has run.
            get
            {
                return this.accessType;
            }
        }

        /// <summary>
        /// アクセス方法情報取得プロパティ
        /// </summary>
        public short AccessMethod
        {
            get
            {
                return this.accessMethod;
            }
        }

        /// <summary>
        /// URL情報取得プロパティ
        /// </summary>
        public Uri Url
        {
            get
            {
                return this.url;
            }
        }

        /// <summary>
        /// Ip情報取得プロパティ
        /// </summary>
        public Uri Ip
        {
            get
            {
                return this.ip;
            }
        }
    }
}
