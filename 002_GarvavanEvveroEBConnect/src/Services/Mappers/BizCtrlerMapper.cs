/*
 * Builds a fixed lookup from type code strings to the full type names of controller classes,
 * filled once in the constructor. Keys are strings compared ordinally, so rz110 does not find
 * RZ110, and the Hashtable indexer returns null for a code that is not listed. Many codes share
 * one controller: BalanceBizCtrler takes five codes and DetailsBizCtrler takes every other
 * four-digit code in the inquiry regions. Each Z code has an RZ twin with the same digits routed
 * to ResultGetBizCtrler.
 */
using System.Collections;

using Garvavan.Evvero.EBConnect.Business.Control.Anser;
using Garvavan.Evvero.EBConnect.Business.Control.Certification;
using Garvavan.Evvero.EBConnect.Business.Control.Token;
using Garvavan.Evvero.EBConnect.Business.Control.Zengin;
using Garvavan.Evvero.EBConnect.Business.Control.Download;
using Garvavan.Evvero.EBConnect.Business.Control.Common;

namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
	/// <summary>
	/// 「電文種別コード」から各業務コントローラ名を解決するクラス
	/// </summary>
	internal class BizCtrlerMapper : Hashtable
	{
		#region "Constructors"
		/// <summary>
		/// <c>BizCtrlerMapper</c>の新しいインスタンスを初期化します。
		/// </summary>
		public BizCtrlerMapper() : base()
		{
			#region "照会系"
			#region "預金残高照会（1回転送）"
			// Hashtable.Add throws ArgumentException on a repeated key, so each code may appear
			// only once in this constructor or construction fails.
			this.Add("1000", typeof(BalanceBizCtrler).FullName);
			this.Add("1100", typeof(BalanceBizCtrler).FullName);
			this.Add("1200", typeof(BalanceBizCtrler).FullName);
			this.Add("1300", typeof(BalanceBizCtrler).FullName);
			this.Add("1900", typeof(BalanceBizCtrler).FullName);
			#endregion

			#region "入出金明細照会（複数回転送）"
			// 4400 and 4700 sit among the 2xxx codes but route to the same DetailsBizCtrler as
			// 4100 to 4300, so their placement does not affect lookup.
			this.Add("2000", typeof(DetailsBizCtrler).FullName);
			this.Add("2100", typeof(DetailsBizCtrler).FullName);
			this.Add("2200", typeof(DetailsBizCtrler).FullName);
			this.Add("2300", typeof(DetailsBizCtrler).FullName);
			this.Add("2400", typeof(DetailsBizCtrler).FullName);
			this.Add("2500", typeof(DetailsBizCtrler).FullName);
			this.Add("2600", typeof(DetailsBizCtrler).FullName);
			this.Add("2700", typeof(DetailsBizCtrler).FullName);
			this.Add("2800", typeof(DetailsBizCtrler).FullName);
			this.Add("2900", typeof(DetailsBizCtrler).FullName);
			this.Add("4400", typeof(DetailsBizCtrler).FullName);
			this.Add("4700", typeof(DetailsBizCtrler).FullName);
			#endregion

			#region "累積情報照会（複数回転送）"
			this.Add("3100", typeof(DetailsBizCtrler).FullName);
			this.Add("3200", typeof(DetailsBizCtrler).FullName);
			this.Add("3300", typeof(DetailsBizCtrler).FullName);
			#endregion

			#region "総合振込振込明細照会（複数回転送）"
			this.Add("4100", typeof(DetailsBizCtrler).FullName);
			this.Add("4200", typeof(DetailsBizCtrler).FullName);
			this.Add("4300", typeof(DetailsBizCtrler).FullName);
			#endregion

			#region "給与・賞与振込明細照会（複数回転送）"
			this.Add("5100", typeof(DetailsBizCtrler).FullName);
			this.Add("5200", typeof(DetailsBizCtrler).FullName);
			this.Add("5300", typeof(DetailsBizCtrler).FullName);
			#endregion

			#region "地方税払込明細照会（複数回転送）"
			this.Add("3400", typeof(DetailsBizCtrler).FullName);
			this.Add("3500", typeof(DetailsBizCtrler).FullName);
			this.Add("3600", typeof(DetailsBizCtrler).FullName);
			this.Add("3700", typeof(DetailsBizCtrler).FullName);
			this.Add("3800", typeof(DetailsBizCtrler).FullName);
			this.Add("3900", typeof(DetailsBizCtrler).FullName);
			#endregion
			#endregion

			#region "振込系"
			#region "振込指定口座登録"
			// 7100, 7400 to 7800 and 8600 share TransferBizCtrler, while 7300 in the same region
			// goes to TransferResultBizCtrler.
			this.Add("7100", typeof(TransferBizCtrler).FullName);

			this.Add("7400", typeof(TransferBizCtrler).FullName);
			this.Add("7500", typeof(TransferBizCtrler).FullName);
			this.Add("7600", typeof(TransferBizCtrler).FullName);
			this.Add("7700", typeof(TransferBizCtrler).FullName);
			this.Add("7800", typeof(TransferBizCtrler).FullName);
			this.Add("8600", typeof(TransferBizCtrler).FullName);

			this.Add("7300", typeof(TransferResultBizCtrler).FullName);
			#endregion

			#region "ペイジー払込（地方税）"
			this.Add("7900", typeof(TransferBizCtrler).FullName);
			// 8300 and 8800 both resolve to MultiTransferResultBizCtrler, although they sit in
			// different regions.
			this.Add("8300", typeof(MultiTransferResultBizCtrler).FullName);
			#endregion

			#region "総合振込／給与・賞与振込"
			this.Add("8700", typeof(MultiTransferBizCtrler).FullName);
			this.Add("8800", typeof(MultiTransferResultBizCtrler).FullName);
			#endregion
			#endregion

			#region "全銀系"
			#region "外部ファイル伝送依頼（総合振込）"
			this.Add("Z110", typeof(FileTranInquiryBizCtrler).FullName);
			this.Add("Z510", typeof(FileTranInquiryBizCtrler).FullName);
			this.Add("Z120", typeof(FileTranInquiryBizCtrler).FullName);
			this.Add("Z520", typeof(FileTranInquiryBizCtrler).FullName);
			this.Add("Z130", typeof(FileTranInquiryBizCtrler).FullName);
			this.Add("Z199", typeof(FileTranInquiryBizCtrler).FullName);
			// Among the Z2xx and Z6xx codes, those ending in 1 go to
			// FileTranTrCertRequestBizCtrler and the rest to FileTranRequestBizCtrler; Z250 and
			// Z299 have no partner ending in 1.
			this.Add("Z210", typeof(FileTranRequestBizCtrler).FullName);
			this.Add("Z211", typeof(FileTranTrCertRequestBizCtrler).FullName);
			this.Add("Z610", typeof(FileTranRequestBizCtrler).FullName);
			this.Add("Z611", typeof(FileTranTrCertRequestBizCtrler).FullName);
			this.Add("Z220", typeof(FileTranRequestBizCtrler).FullName);
			this.Add("Z221", typeof(FileTranTrCertRequestBizCtrler).FullName);
			this.Add("Z230", typeof(FileTranRequestBizCtrler).FullName);
			this.Add("Z231", typeof(FileTranTrCertRequestBizCtrler).FullName);
			this.Add("Z240", typeof(FileTranRequestBizCtrler).FullName);
			this.Add("Z241", typeof(FileTranTrCertRequestBizCtrler).FullName);
			this.Add("Z250", typeof(FileTranRequestBizCtrler).FullName);
			this.Add("Z299", typeof(FileTranRequestBizCtrler).FullName);
			#endregion

			#region "ファイル伝送結果取得（総合振込）"
			// All eighteen Z codes above have an RZ counterpart here with the same digits.
			this.Add("RZ110", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ510", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ120", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ520", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ130", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ199", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ210", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ211", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ610", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ611", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ220", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ221", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ230", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ231", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ240", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ241", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ250", typeof(ResultGetBizCtrler).FullName);
			this.Add("RZ299", typeof(ResultGetBizCtrler).FullName);
			#endregion
			#endregion

			#region "共通系"
			#region "処理中断"
			this.Add("C001", typeof(CancelBizCtrler).FullName);
			#endregion
			#endregion

			#region "ダウンロード系"
			#region "金融機関マスタ＆条件キーマスタ＆条件キーマスタ付加情報ファイル"
			this.Add("DL01", typeof(BankInfoDownloadBizCtrler).FullName);
			#endregion

			#region "通知情報ファイル"
			this.Add("DL02", typeof(DownloadBizCtrler).FullName);
			#endregion
			#endregion
			// 認証系処理
            base.Add("CA1000", typeof(GetClientCertBizCtrler).FullName);
			// The class declares no Add of its own, so base.Add here and this.Add above both call
			// Hashtable.Add and follow the same duplicate-key rule.
			base.Add("CA2000", typeof(UpdateClientCertBizCtrler).FullName);
            // Token系処理
            base.Add("CA3010", typeof(ActivateTokenBizCtrler).FullName);
            // Four CA30x0 codes share ActivateTokenBizCtrler and two share ShareTokenBizCtrler;
            // none of the CA codes has an entry in BizIdMapper.
            base.Add("CA3020", typeof(ActivateTokenBizCtrler).FullName);
            base.Add("CA3030", typeof(ActivateTokenBizCtrler).FullName);
            base.Add("CA3090", typeof(ActivateTokenBizCtrler).FullName);
            base.Add("CA3040", typeof(ShareTokenBizCtrler).FullName);
            base.Add("CA3050", typeof(ShareTokenBizCtrler).FullName);
		}
		#endregion
	}
}
