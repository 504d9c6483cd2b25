/*
 * Builds a Hashtable, filled once in the constructor, that maps eight-character string codes to
 * the full names of file saver classes. As in FileLoaderMapper, characters three and four of each
 * key are 02, 03 or 01 for the Anser, Zengin and Common groups. The two key sets differ: 01020007
 * has a saver but no loader, and 02010007 has a loader but no saver, so neither table can stand in
 * for the other.
 */
using Garvavan.Evvero.EBConnect.FileIO.Savers.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Savers.Common;
using Garvavan.Evvero.EBConnect.FileIO.Savers.Zengin;

namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
    /// <summary>
    /// データ保存メソッドおよびそのインスタンス生成を行うクラス名を保持する
    /// ハッシュテーブルを作成するクラスです。
    /// </summary>
    class FileSaverMapper : System.Collections.Hashtable
    {
        /// <summary>
        /// 本クラスのインスタンスを生成する。
        /// </summary>
        public FileSaverMapper()
        {
            // Anserデータフレコードデータ係
            this.Add("01020001", typeof(BalanceFileSaver).FullName);
            this.Add("01020002", typeof(DetailsFileSaver).FullName);
            // CheckPointAnserFileSaver is registered again under 01020009 below. FundTransfer,
            // MultiTransferConfirm, ZenginAttachment, CheckPointZengin, Temporary, ClientCert, Uri
            // and Attachment savers likewise each serve more than one code.
            this.Add("02020002", typeof(CheckPointAnserFileSaver).FullName);
            this.Add("01020004", typeof(MultiTransferConfirmFileSaver).FullName);
            this.Add("01020003", typeof(FundTransferFileSaver).FullName);
            this.Add("01020007", typeof(InputItemFileSaver).FullName);
            this.Add("01020009", typeof(CheckPointAnserFileSaver).FullName);
            // 決済サービスの返却電文は出力しないため、マッピングが存在しない
            this.Add("01020006", typeof(ServiceFileSaver).FullName);
            this.Add("01020005", typeof(AttachmentFileSaver).FullName);
            this.Add("01020010", typeof(MultiTransferRemarkFileSaver).FullName);
            // These two keys differ from 01020003 and 01020004 only in the fifth character, yet
            // they map to the same savers.
            this.Add("01021003", typeof(FundTransferFileSaver).FullName);
            this.Add("01021004", typeof(MultiTransferConfirmFileSaver).FullName);
            // Zenginデータフレコードデータ係
            this.Add("02030001", typeof(CheckPointZenginFileSaver).FullName);
            this.Add("01030004", typeof(ZenginAttachmentFileSaver).FullName);
            this.Add("01030007", typeof(ZenginAttachmentFileSaver).FullName);
            this.Add("02030002", typeof(ZenginAttachmentFileSaver).FullName);
            this.Add("02030003", typeof(ZenginAttachmentFileSaver).FullName);
            this.Add("01030005", typeof(CheckPointZenginFileSaver).FullName);
            this.Add("01030006", typeof(ZenginResultFileSaver).FullName);
            this.Add("01030003", typeof(ZenginStatusFileSaver).FullName);
            // Commonデータ係
            this.Add("01010005", typeof(AccessPointFileSaver).FullName);
            this.Add("01010001", typeof(AvailableBankFileSaver).FullName);
            this.Add("02010006", typeof(TemporaryFileSaver).FullName);
            this.Add("02019001", typeof(AttachmentFileSaver).FullName);
            this.Add("02019002", typeof(TemporaryFileSaver).FullName);
            this.Add("01010003", typeof(ClientCertListFileSaver).FullName);
            this.Add("02010003", typeof(ClientCertFileSaver).FullName);
            this.Add("01010004", typeof(ClientCertFileSaver).FullName);
            this.Add("02010004", typeof(IndexFileSaver).FullName);
            this.Add("01010002", typeof(UriFileSaver).FullName);
            // 01010002 and 02010002 differ only in their first two characters and both resolve to
            // UriFileSaver.
            this.Add("02010002", typeof(UriFileSaver).FullName);
            this.Add("02010008", typeof(ProxyInfoFileSaver).FullName);
        }
    }
}
