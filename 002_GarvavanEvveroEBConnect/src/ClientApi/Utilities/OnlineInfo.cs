using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Utilities
{
	/// <summary>
	/// クライアントAPIサービス処理続行情報クラス
	/// </summary>
	/// <remarks>
	/// GrBのAPI処理続行情報及びPropertiesのOnlineを管理するクラス。<para></para>
	/// 当該クラスのインスタンスを生成し保持することでのみ、
	/// GrBのAPI処理続行情報及びPropertiesのOnlineの値を保護し、
	/// ExceptionHandlerクラスでの例外処理を行うことが出来ます。
	/// </remarks>
	internal class OnlineInfo
	{
		/// <summary>
		/// OnlineInfo.nextの初期値。
		/// </summary>
		private const short ONLINE_INVALID = -1;
		/// <summary>次にセットしたいOnline</summary>
		private short next;
		/// <summary>本クラスでnextを変更したかどうか</summary>
		private bool isUpdated;

		/// <summary>
		/// 初期化
		/// </summary>
		public OnlineInfo()
		{
			// [ONLINE_INVALID 処理続行情報の変更がなかったことを判定するために 使用する定数]
			this.next = ONLINE_INVALID;
		}

		#region プロパティ定義
		/// <summary>
		/// 次のAPIに処理を移す（処理続行情報）を設定するプロパティ。
		/// プロパティにセットする場合、処理続行情報の値であるか確認を行う。<para></para>
		/// 有効な処理続行情報でない値が指定された場合は設定しない。
		/// </summary>
		public short Next
		{
			get
			{
				return this.next;
			}
			set
			{
				// Online states 1, 2, 3, 4, 8 and 9 are accepted; any other value is ignored
				// without an error and leaves isUpdated unchanged.
				OnlineFlags on = OnlineFlags.Online1 | OnlineFlags.Online2
					| OnlineFlags.Online3 | OnlineFlags.Online4
					| OnlineFlags.Online8 | OnlineFlags.Online9;
				if (PropertyUtilities.IsValidOnline(value, on))
				{
					this.next = value;
					this.isUpdated = true;
				}
			}
		}

		/// <summary>
		/// 本クラスでNextが設定されたかどうか
		/// </summary>
		public bool IsUpdated
		{
			get
			{
				return this.isUpdated;
			}
		}
		#endregion
	}
}
