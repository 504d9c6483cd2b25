using System;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.Common
{
	/// <summary>
	/// Fields are fixed-width text and the comments give each width, e.g. RecordCount X(8) spans
	/// "00000000" to "99999999".
	/// </summary>
	internal interface IBlockData
	{
		Byte[] Block { get; }                // BLOCKデータ -----【BiteArray】
		String FunctionID { get; }           // ﾌｧﾝｸｼｮﾝID ---------【X(2)】
		String StatusAction { get; }         // 処理状態 ---------【X(2)】	
		String StatusCondition { get; }      // 処理状態詳細 -----【X(2)】
		String StatusError { get; }          // エラー詳細 -------【X(3)】
		String RecordCount { get; }          // 件数 -------------【X(8)】
		/// <summary>
		/// The width varies with use, so parsers must not assume five characters.
		/// </summary>
		String TextCount { get; }            // テキスト件数 -----【X(5)】，入力ファイル名取得用は【X(20)】
		String ExceptionResultCd { get; }    // 例外結果コード ---【X(2)】
		String InputFileSearchPath { get; }  // 入力ファイル名取得用 ---【X(20)】

		//---

		String ResultCd { get; set; }            // 処理結果コード ----【X(5)】
		String ResultMessage { get; set; }       // 処理結果メッセージ ------【X(256)】

		//-

		void SetResultValues(String statusAction, String statusCondition, String statusError, String recordCount, String textCount, String exceptionResultCd);
	}
	//---
}
