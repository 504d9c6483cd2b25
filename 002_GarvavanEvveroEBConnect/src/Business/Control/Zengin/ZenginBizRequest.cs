using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;

namespace Garvavan.Evvero.EBConnect.Business.Control.Zengin
{
	/// <summary>
	/// 全銀プロトコル処理 Request 抽象クラス
	/// </summary>
	abstract class ZenginBizRequest : IBizRequest
	{
		/// <summary>プロパティオブジェクト</summary>
		private Properties properties;

		/// <summary>コンフィグファイルデータ</summary>
		private ZenginConfigFileData config;

		/// <summary>発信要求ファイルデータ</summary>
		private ZenginOrderFileData order;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="properties">プロパティ</param>
		/// <param name="config">コンフィグファイルデータ</param>
		/// <param name="order">発信要求ファイルデータ</param>
		protected ZenginBizRequest(Properties properties, ZenginConfigFileData config, ZenginOrderFileData order)
		{
			// All three values are stored as given with no null checks; subclasses and controllers
			// read them through the properties.
			this.properties = properties;
			this.config = config;
			this.order = order;			
		}

		/// <summary>
		/// プロパティオブジェクトのﾌﾟﾛﾊﾟﾃｨ
		/// </summary>
		public Properties Properties
		{
			get { return this.properties; }
		}

		/// <summary>
		/// コンフィグファイルデータのﾌﾟﾛﾊﾟﾃｨ
		/// </summary>
		public ZenginConfigFileData Config
		{
			get { return this.config; }
		}

		/// <summary>
		/// 発信要求ファイルデータのﾌﾟﾛﾊﾟﾃｨ
		/// </summary>
		public ZenginOrderFileData Order
		{
			get { return this.order; }
		}
	}
}
