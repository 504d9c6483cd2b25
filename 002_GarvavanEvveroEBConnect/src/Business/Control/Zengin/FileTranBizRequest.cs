using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;

namespace Garvavan.Evvero.EBConnect.Business.Control.Zengin
{
	/// <summary>
	/// ファイル転送処理 Request クラス
	/// </summary>
	internal class FileTranBizRequest : ZenginBizRequest
	{
		/// <summary>共通ブロックデータ</summary>
		private TcbData tcbData;

		/// <summary>ファイルデータ</summary>
		private ZenginAttachmentFileData dataFile;

		/// <summary>レングス</summary>
		private string recLength;

		/// <summary>パラメータ</summary>
		private Parameters parameters;

		/// <summary>センターコード</summary>
		private byte[] centerCd;

		/// <summary>要求コマンド</summary>
		private BizRequestCommand requestCommand;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="properties">プロパティ</param>
		/// <param name="config">コンフィグファイルデータ</param>
		/// <param name="order">発信要求ファイルデータ</param>
		/// <param name="tcbData">共通ブロックデータ</param>
		/// <param name="dataFile">ファイルデータ</param>
		/// <param name="recLength">レングス</param>
		public FileTranBizRequest(Properties properties, ZenginConfigFileData config, ZenginOrderFileData order, TcbData tcbData, ZenginAttachmentFileData dataFile, string recLength)
			: base(properties, config, order)
		{
			// This overload carries a data file and leaves parameters, centerCd and requestCommand
			// null.
			this.tcbData = tcbData;
			this.dataFile = dataFile;
			this.recLength = recLength;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="properties">プロパティ</param>
		/// <param name="config">コンフィグファイルデータ</param>
		/// <param name="order">発信要求ファイルデータ</param>
		/// <param name="tcbData">共通ブロックデータ</param>
		/// <param name="recLength">レングス</param>
		/// <param name="parameters">パラメータ</param>
		/// <param name="centerCd">センターコード</param>
		/// <param name="requestCommand">要求コマンド</param>
		public FileTranBizRequest(Properties properties, ZenginConfigFileData config, ZenginOrderFileData order, TcbData tcbData, string recLength, Parameters parameters, byte[] centerCd, BizRequestCommand requestCommand)
			: base(properties, config, order)
		{
			// This overload carries parameters and a request command but no data file, so DataFile
			// stays null.
			this.tcbData = tcbData;
			this.recLength = recLength;
			this.parameters = parameters;
			this.centerCd = centerCd;
			this.requestCommand = requestCommand;
		}

		/// <summary>
		/// 共通ブロックデータのﾌﾟﾛﾊﾟﾃｨ
		/// </summary>
		public TcbData TcbData
		{
			get { return this.tcbData; }
		}

		/// <summary>
		/// ファイルデータのﾌﾟﾛﾊﾟﾃｨ
		/// </summary>
		public ZenginAttachmentFileData DataFile
		{
			get { return this.dataFile; }
		}

		/// <summary>
		/// レングスのﾌﾟﾛﾊﾟﾃｨ
		/// </summary>
		public string RecLength
		{
			get { return this.recLength; }
		}

		/// <summary>
		/// パラメータのﾌﾟﾛﾊﾟﾃｨ
		/// </summary>
		public Parameters Parameters
		{
			get { return this.parameters; }
		}

		/// <summary>
		/// センターコードのﾌﾟﾛﾊﾟﾃｨ
		/// </summary>
		public byte[] CenterCd
		{
			// Returns the stored array itself, so changes through this property affect the
			// request.
			get { return this.centerCd; }
		}

		/// <summary>
		/// 要求コマンドのﾌﾟﾛﾊﾟﾃｨ
		/// </summary>
		public BizRequestCommand RequestCommand
		{
			get { return this.requestCommand; }
		}
	}
}
