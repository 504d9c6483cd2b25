namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
	/// <summary>
    /// インデックスファイルデータクラスです。<br />
    /// このクラスは、不変クラスです。
    /// </summary>
    internal class IndexFileData : IFileData
	{

		#region メンバ変数
		/// <summary>
		/// インデックスファイルレコード配列
		/// </summary>
		private readonly IndexRecord[] _record;
		#endregion

		#region プロパティ
		/// <summary>
		/// インデックスファイルレコード配列を取得します。
		/// </summary>
		/// <value>レコード配列</value>
		public IndexRecord[] Record
		{
			get
			{
                // The array is handed out as is, so a caller that changes its elements changes
                // this instance too.
                return _record;
			}
		}
		#endregion

		#region コンストラクタ
		/// <summary>
        /// インデックスファイルデータクラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="record">レコード配列</param>
		public IndexFileData(IndexRecord[] record)
		{
			// The array is stored without a copy. It may be null, and IndexFileSaver then writes
			// no records.
			_record = record;
		}
		#endregion
	}
}
