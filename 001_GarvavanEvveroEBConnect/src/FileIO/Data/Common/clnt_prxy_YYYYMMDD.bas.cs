/*
 * Holds the proxy user name and password as byte arrays exactly as passed. Unlike the other file
 * data classes, its getters return the stored arrays themselves, so callers share them.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// プロクシ情報ファイルデータ
    /// </summary>
    internal class ProxyInfoFileData : IFileData
    {
        #region メンバ

        private byte[] userName;
        private byte[] password;

        #endregion

        #region コンストラクタ

        public ProxyInfoFileData(byte[] userName, byte[] password)
        {
            this.userName = userName;
            this.password = password;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// ユーザ名
        /// </summary>
        public byte[] UserName
        {
            get
            {
                return userName;
            }
        }

        /// <summary>
        /// パスワード
        /// </summary>
        public byte[] Password
        {
            get
            {
                return password;
            }
        }
        #endregion
    }
}
