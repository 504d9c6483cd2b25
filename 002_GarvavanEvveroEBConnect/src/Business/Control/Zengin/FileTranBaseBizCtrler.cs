/*
 * Serves as a shared base for file transfer control, and is abstract so it can only be used
 * through a derived class. The constructor reads the polling interval, its cap and its growth rate
 * from the environment file. DoInterval sleeps for the current interval and then lengthens it, so
 * repeated calls back off up to the cap. Two builders derive the result start and result end
 * telegrams from an earlier request, carrying its acceptance ID forward. Two mapping methods turn
 * a file transfer response into status and result values, which are written to a TcbData while its
 * lock is held.
 */
using System;

using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.WebReferences;

namespace Garvavan.Evvero.EBConnect.Business.Control.Zengin
{
	/// <summary>
	/// ファイル転送処理制御基底クラス
	/// </summary>
	internal abstract class FileTranBaseBizCtrler
	{
		#region 定数

		/// <summary>ステータス：待機中</summary>
		private const string RST_WAITING_FOR_REQUEST = "1";
		/// <summary>ステータス：実行中</summary>
		private const string RST_DEALING_WITH_BANK = "2";
		/// <summary>ステータス：終了</summary>
		private const string RST_RETURNING_RESULT = "3";
		/// <summary>ステータス：未処理</summary>
		private const string RST_TRANSFER_NOT_STARTED = "6";

		#endregion

		/// <summary>初期間隔</summary>
		private int interval = 3000;
		/// <summary>最大間隔</summary>
		private int intervalMax = 30000;
		/// <summary>間隔加算係数</summary>
		private double intervalRate = 1.05;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FileTranBaseBizCtrler()
		{
			// Each setting overrides its default only when present. A value that is not numeric
			// makes Parse throw, so construction fails.
			EnvironmentFileData envFileData = EnvironmentManager.EnvFileData;
			string strInterval = envFileData.Mode["ZENGIN_INTERVAL_DEFAULT"];
			if (strInterval != null)
				this.interval = Int32.Parse(strInterval);

			string strIntervalMax = envFileData.Mode["ZENGIN_INTERVAL_MAX"];
			if (strIntervalMax != null)
				this.intervalMax = Int32.Parse(strIntervalMax);

			string strIntervalRate = envFileData.Mode["ZENGIN_INTERVAL_RATE"];
			// The setting is read as a percentage: "5" gives a rate of 1.05, and "0" keeps the
			// interval fixed.
			if (strIntervalRate != null)
				this.intervalRate = 1 + (Double.Parse(strIntervalRate) / 100);
		}

		/// <summary>
		/// ファイル転送結果取得（開始要求）電文を作成するメソッド
		/// </summary>
		/// <param name="properties">プロパティ情報</param>
		/// <param name="config">コンフィグファイル</param>
		/// <param name="order">発信要求ファイル</param>
		/// <param name="lastRequest">前リクエスト</param>
		/// <returns>ファイル転送結果取得（開始要求）データ</returns>
		protected FileTransmitRequest CreateResultStartRequest(
			Properties properties,
			ZenginConfigFileData config,
			ZenginOrderFileData order,
			FileTransmitRequest lastRequest)
		{
			FileTransmitRequest request = new FileTransmitRequest();
			request.com = new Com();
			request.com.telegramCd = BusinessConstants.TC_REQ_Z_FILE_TRN_RSLT_START;
			// The business ID is looked up by the order's service code prefixed with "R". The
			// acceptance ID below is copied from lastRequest, so lastRequest must carry a bizCom2.
			request.com.bizID = MappingService.GetProperty(MappingCategory.BizId, "R" + order.ServiceCd); // 電文共通.業務ID
			request.com.mode = properties.External.Mode;
			request.com.softwareID = properties.External.ClientVersion;
			request.com.contentCd = properties.External.ContentCd;
			request.bizCom2 = new BizCom2();
			request.bizCom2.toTelNo = config.AccessPointTel;
			request.bizCom2.toAddress = DataUtilities.FormatIpAddressString(config.AccessPointAddress);
			request.bizCom2.acceptID = lastRequest.bizCom2.acceptID;

			return request;
		}

		/// <summary>
		/// ファイル転送結果取得（終了要求）電文を作成するメソッド
		/// </summary>
		/// <param name="lastRequest">前リクエスト</param>
		/// <returns>ファイル転送結果取得（終了要求）データ</returns>
		protected FileTransmitRequest CreateResultEndRequest(FileTransmitRequest lastRequest)
		{
			// Every field is copied from lastRequest except the telegram code, so the end request
			// targets the same acceptance ID and destination.
			FileTransmitRequest request = new FileTransmitRequest();
			request.com = new Com();
			request.com.telegramCd = BusinessConstants.TC_REQ_Z_FILE_TRN_RSLT_END;
			request.com.bizID = lastRequest.com.bizID;
			request.com.mode = lastRequest.com.mode;
			request.com.softwareID = lastRequest.com.softwareID;
			request.com.contentCd = lastRequest.com.contentCd;
			request.bizCom2 = new BizCom2();
			request.bizCom2.toTelNo = lastRequest.bizCom2.toTelNo;
			request.bizCom2.toAddress = lastRequest.bizCom2.toAddress;
			request.bizCom2.acceptID = lastRequest.bizCom2.acceptID;

			return request;
		}

		/// <summary>
		/// インターバルをはさむメソッド
		/// </summary>
		protected void DoInterval()
		{
			// The current interval is used before it grows. With the defaults, successive sleeps
			// are 3000, 3150 and 3307 ms (3307.5 truncated by the int cast), and they keep growing
			// until they are held at 30000.
			System.Threading.Thread.Sleep(interval);
			interval = (int)(interval * intervalRate);
			if (interval > intervalMax)
				interval = intervalMax;
		}

		/// <summary>
		/// ＴＣＢに継続可能なエラーの情報をセットします。
		/// </summary>
		/// <param name="tcb">共通ブロックデータ</param>
		/// <param name="response">ファイル転送レスポンス</param>
		protected void SetTcbDataInfoContinuable(TcbData tcb, FileTransmitResponse response)
		{
			string log_processStatus_F = null;
			string log_result_F = null;
			string log_resultCd_F = null;
			// The converter fills three log values from the center's original result code. The
			// lines below override them for particular codes and statuses.
			BlockDataUtilities.ConvertCenterResultCd(response.fileTransmitResult.orgResultCd, ref log_processStatus_F, ref log_result_F, ref log_resultCd_F);

			string fileTransState = "0";

			string log_processStatus_Calc = null;
			// The original result code is checked before the status, so "a0000001" yields "53"
			// even when the status is "6".
			if ("00000000".Equals(response.fileTransmitResult.orgResultCd) || "a0000001".Equals(response.fileTransmitResult.orgResultCd))
			{
				log_processStatus_Calc = "53";
			}
			else if (RST_TRANSFER_NOT_STARTED.Equals(response.fileTransmitResult.status))
			{
				log_processStatus_Calc = "56";
			}
			else
			{
				log_processStatus_Calc = log_processStatus_F;
			}

			string log_result_Calc = null;
			string log_resultCd_Calc = null;
			// A status of "6" forces result "13" and result code "09", whatever the converter
			// returned.
			if (RST_TRANSFER_NOT_STARTED.Equals(response.fileTransmitResult.status))
			{
				log_result_Calc = "13";
				log_resultCd_Calc = "09";
			}
			else
			{
				log_result_Calc = log_result_F;
				log_resultCd_Calc = log_resultCd_F;
			}

			string log_comInfo = null;
			// The message is left null for status "6" or result code "00000000"; otherwise the
			// center's original message is kept.
			if (!(RST_TRANSFER_NOT_STARTED.Equals(response.fileTransmitResult.status) || "00000000".Equals(response.fileTransmitResult.orgResultCd)))
			{
				log_comInfo = response.fileTransmitResult.orgComInfo;
			}

			string log_appResultCd = response.com.resultCd;
			if ("a0000001".Equals(response.fileTransmitResult.orgResultCd))
			{
				log_appResultCd = response.fileTransmitResult.orgResultCd;
			}
			else if (RST_TRANSFER_NOT_STARTED.Equals(response.fileTransmitResult.status) && string.IsNullOrEmpty(response.fileTransmitResult.orgResultCd))
			{
				// This writes "16000008" into the response itself, so callers that read the
				// response afterwards see the filled code.
				response.fileTransmitResult.orgResultCd = "16000008";
				log_appResultCd = response.fileTransmitResult.orgResultCd;
			}

			// This override applies only when the converted result is "19", since status "6" has
			// already forced "13". The message then combines comInfo with the response's result
			// code in parentheses.
			if ("19".Equals(log_result_Calc))
			{	    //＊＊＊結果が'19'の場合は処理状況'57'、結果コード'99'とする
				log_processStatus_Calc = "57";
				log_result_Calc = "19";
				log_resultCd_Calc = "99";
				log_comInfo = response.com.comInfo + "(" + response.com.resultCd + ")";
			}
			try
			{
				// The three setters run under one lock, so the status set and the result code and
				// message are written together. Unlock in finally releases the lock even if a
				// setter throws.
				tcb.Lock();

				tcb.SetResultValuesWithoutLock(fileTransState, log_processStatus_Calc, log_result_Calc, null, null, log_resultCd_Calc);
				tcb.ResultCd = log_appResultCd;
				tcb.ResultMessage = log_comInfo;
			}
			finally
			{
				tcb.Unlock();
			}
		}

		/// <summary>
		/// ＴＣＢに継続不能なエラーの情報をセットします。
		/// </summary>
		/// <param name="tcb">共通ブロックデータ</param>
		/// <param name="response">ファイル転送レスポンス</param>
		protected void SetTcbDataInfoUnContinuable(TcbData tcb, FileTransmitResponse response)
		{
			string fileTransState = null;
			string appResultCd = null;

			// Statuses "1", "2" and "3" give transfer state "4" and result code "16600006". Any
			// other status, including null, gives "0" and "16600007".
			if (RST_WAITING_FOR_REQUEST.Equals(response.fileTransmitResult.status)
					|| RST_DEALING_WITH_BANK.Equals(response.fileTransmitResult.status)
					|| RST_RETURNING_RESULT.Equals(response.fileTransmitResult.status))
			{
				fileTransState = "4";
				appResultCd = "16600006";
			}
			else
			{
				fileTransState = "0";
				appResultCd = "16600007";
			}

			// The log values are fixed for this path, and the message is always cleared to null.
			string log_processStatus = "52"; //＊＊＊処理状況は"52"とする。
			string log_result = "00"; //＊＊＊結果は"00"とする。
			string log_resultCd = "00"; //＊＊＊結果コードは"00"とする。
			string log_comInfo = null;

			try
			{
				tcb.Lock();

				tcb.SetResultValuesWithoutLock(fileTransState, log_processStatus, log_result, null, null, log_resultCd);
				tcb.ResultCd = appResultCd;
				tcb.ResultMessage = log_comInfo;
			}
			finally
			{
				tcb.Unlock();
			}
		}

	}
}
