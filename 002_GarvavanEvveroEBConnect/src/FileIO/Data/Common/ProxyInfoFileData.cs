/*
 * Keeps a proxy user name and password as the byte arrays passed to the constructor.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// プロキシ設定値ファイルの実データ部を保持するクラス
    /// </summary>
    internal class ProxyInfoFileData : IFileData
    {
        /// <summary>
        /// These arrays are copied neither on the way in nor on the way out, unlike most holders in
        /// this namespace. The getters return the stored array itself, so a caller that clears or
        /// edits the returned bytes changes what every later caller sees.
        /// </summary>
        private byte[] userName;
        private byte[] password;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="userName">プロキシ接続ユーザー名</param>
        /// <param name="password">プロキシ接続パスワード</param>
        public ProxyInfoFileData(byte[] userName, byte[] password)
        {
            this.userName = userName;
            this.password = password;
        }

        /// <summary>
        /// userNameへのアクセスアクセッサ
        /// </summary>
        public byte[] UserName
        {
            get
            {
                return (this.userName);
            }
        }

        /// <summary>
        /// passwordへのアクセスアクセッサ
        /// </summary>
        public byte[] Password
        {
            get
            {
                return (this.password);
            }
        }
    }
}
