using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.Business.Control.Download
{
	/// <summary>
	/// ダウンロード処理 Request
	/// </summary>
	internal class DownloadBizRequest :
		IBizRequest
	{
		/// <summary>プロパティオブジェクト</summary>
		private Properties properties;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="properties">プロパティ</param>
		public DownloadBizRequest(Properties properties)
		{
			// Stored as given; no null check, so a null Properties fails later in the controller.
			this.properties = properties;
		}

		/// <summary>
		/// プロパティオブジェクトのﾌﾟﾛﾊﾟﾃｨ
		/// </summary>
		public Properties Properties
		{
			get { return this.properties; }
		}
	}
}
