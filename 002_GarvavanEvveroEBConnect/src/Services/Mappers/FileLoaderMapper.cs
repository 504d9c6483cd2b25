/*
 * Builds a Hashtable, filled once in the constructor, that maps eight-character string codes to
 * the namespace-qualified full names of file loader classes, so a lookup yields a type name string
 * rather than a Type. In every key here the third and fourth characters match the group comment
 * above it: 02 for Anser, 03 for Zengin and 01 for Common.
 */
using Garvavan.Evvero.EBConnect.FileIO.Loaders.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Loaders.Common;
using Garvavan.Evvero.EBConnect.FileIO.Loaders.Zengin;

namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
    /// <summary>
    /// FileLoader初期化用マッピングデータを保持するハッシュテーブルを作成するクラスです。
    /// </summary>
    class FileLoaderMapper : System.Collections.Hashtable
    {
        /// <summary>
        /// 本クラスのインスタンスを初期化します。
        /// </summary>
        public FileLoaderMapper()
        {
            // Anserデータフレコードデータ係
            this.Add("01020001", typeof(BalanceFileLoader).FullName);
            // Hashtable.Add throws ArgumentException for a key already present, so a repeated code
            // in this list makes the constructor fail. A code may still also be a key in
            // FileSaverMapper, as 01020001 is.
            this.Add("02020001", typeof(BankInfoFileLoader).FullName);
            this.Add("02020002", typeof(CheckPointAnserFileLoader).FullName);
            this.Add("01020002", typeof(DetailsFileLoader).FullName);
            this.Add("01020003", typeof(FundTransferFileLoader).FullName);
            this.Add("01020004", typeof(MultiTransferConfirmFileLoader).FullName);
            // Zenginデータフレコードデータ係
            this.Add("02030001", typeof(CheckPointZenginFileLoader).FullName);
            this.Add("01030001", typeof(ZenginConfigFileLoader).FullName);
            // This code and the three after it all resolve to ZenginAttachmentFileLoader, so the
            // table is many-to-one and can't be inverted to find a code from a loader name.
            this.Add("01030004", typeof(ZenginAttachmentFileLoader).FullName);
            this.Add("01030007", typeof(ZenginAttachmentFileLoader).FullName);
            this.Add("02030002", typeof(ZenginAttachmentFileLoader).FullName);
            this.Add("02030003", typeof(ZenginAttachmentFileLoader).FullName);
            this.Add("01030002", typeof(ZenginOrderFileLoader).FullName);
            // Commonデータ係
            this.Add("02010001", typeof(AvailableBankFileLoader).FullName);
            this.Add("02010006", typeof(TemporaryFileLoader).FullName);
            this.Add("02019002", typeof(TemporaryFileLoader).FullName);
            this.Add("02010007", typeof(EnvironmentFileLoader).FullName);
            this.Add("02010003", typeof(ClientCertFileLoader).FullName);
            this.Add("02010004", typeof(IndexFileLoader).FullName);
            this.Add("02010002", typeof(UriFileLoader).FullName);
            this.Add("02010008", typeof(ProxyInfoFileLoader).FullName);
        }
    }
}
