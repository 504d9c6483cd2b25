/*
 * Wraps an array of ClientCertListRecord given at construction. ClientCertListFileSaver writes one
 * line per element of that array, and skips the data lines when the array is null.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// クライアント認証用証明書一覧ファイルデータクラスです。<br />
    /// このクラスは、不変クラスです。
    /// </summary>
    internal class ClientCertListFileData : IFileData
    {

        #region メンバ変数
        /// <summary>
        /// クライアント認証用証明書一覧レコードの配列
        /// </summary>
        private readonly ClientCertListRecord[] _record;
        #endregion

        #region プロパティ
        /// <summary>
        /// クライアント認証用証明書一覧レコードの配列を取得します。
        /// </summary>
        /// <value>レコード</value>
        public ClientCertListRecord[] Record
        {
            get
            {
                // Returns the same array reference the constructor received, so a change made to
                // its elements is seen by every holder of this object.
                return _record;
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// クライアント認証用証明書一覧ファイルデータクラスのインスタンスを初期化します。
        /// </summary>
        public ClientCertListFileData(ClientCertListRecord[] record)
        {
            // The array is stored as given, with no copy and no null check.
            _record = record;
        }
        #endregion
    }
}
