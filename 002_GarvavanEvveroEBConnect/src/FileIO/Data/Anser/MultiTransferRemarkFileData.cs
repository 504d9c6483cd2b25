using System;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
	/// <summary>
	/// Holds one remark text for a bulk transfer file; the value is stored as given, null included.
	/// </summary>
	internal class MultiTransferRemarkFileData : IFileData
	{
		private String remark;		//備考

		/// <summary>
		/// 総合振込備考ファイルデータクラスコンストラクタ
		/// </summary>
		/// <param name="remark">備考</param>
		public MultiTransferRemarkFileData(String remark)
		{
			this.remark				= remark;					//備考
		}

		/// <summary>
		/// 備考プロパティ
		/// </summary>
		public String Remark
		{
			get
			{
				return this.remark;
			}
		}
	}
}
