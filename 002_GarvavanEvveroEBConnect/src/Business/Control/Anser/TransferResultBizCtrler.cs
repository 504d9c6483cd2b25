/*
 * Runs the transfer-result retrieval exchange with the center. Exec sends a start telegram, then
 * loops, picking the next request from the telegram code of the last response, until a normal end,
 * an error end or a user cancel stops it. Each response that carries data becomes detail and
 * remark records through CreateFileData, CreateRecords and the two record builders. WriteTemporary
 * writes those records to the temporary file, creating it for the first response and appending
 * after that. Progress is kept in a BusinessContext stored in the session's context list, so a
 * cancel controller or a later call can find it.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using Garvavan.Evvero.EBConnect.WebReferences;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.FileIO;

namespace Garvavan.Evvero.EBConnect.Business.Control.Anser
{
  /// <summary>
  /// 振込結果取込処理を行うクラスです。
  /// </summary>
  // Updated 2014/05/10
  internal class TransferResultBizCtrler : IBizCtrler
  {
    #region プライベート定数

    /// <summary>受付番号構成なしの場合の受付番号指定パラメータ位置</summary>
    private const int PARAM_IDX_ACCEPT_NO_DATE_7 = 1;
    /// <summary>受付番号構成なしの場合の受付番号指定パラメータ位置</summary>
    private const int PARAM_IDX_ACCEPT_NO_FROM_7 = 2;
    /// <summary>受付番号2段構成の場合の先頭番号指定パラメータ位置</summary>
    private const int PARAM_IDX_ACCEPT_NO_DATE_10 = 1;
    /// <summary>受付番号2段構成の場合の先頭番号指定パラメータ位置</summary>
    private const int PARAM_IDX_ACCEPT_NO_FROM_10 = 2;
    /// <summary>受付番号2段構成の場合の最終番号指定パラメータ位置</summary>
    private const int PARAM_IDX_ACCEPT_NO_TO_10 = 3;
    /// <summary>ＨＴＳ受付番号指定パラメータ位置</summary>
    private const int PARAM_IDX_ACCEPT_NO_DATE_HT = 1;

    /// <summary>受付番号桁数「７桁」</summary>
    private const short ACCEPT_NO_LENGTH_7 = 0;
    /// <summary>受付番号桁数「５桁－－５桁」</summary>
    private const short ACCEPT_NO_LENGTH_10 = 1;

    #endregion

    /// <summary>
    /// Header values cached from the latest response that carried bizHeader1. CreateFileData reuses
    /// them for continuation responses that have no header, so the rows of one run share the same
    /// header. The cache lives per instance, and BizCtrlerFactory builds a new instance on every
    /// call.
    /// </summary>
    private BizHeader1 currentBizHeader = null;

    #region IBizCtrlerメンバ

    /// <summary>
    /// Drives the request/response loop. It returns the AnserBizResult built by whichever ending
    /// branch ran, or a normal-end result when a connection or illegal-response failure happens
    /// after the final check request was sent. Other failures leave through the outer catch chain:
    /// the listed types pass unchanged and anything else is wrapped in FatalApplicationException.
    /// </summary>
    public IBizResult Exec(IBizRequest bizRequest)
    {
      AnserBizResult result = null;
      TransferResultRequest req = null;
      TransferResultResponse res = null;
      // Taken from anserInfo of the response that carries the result file, or of an error end that
      // arrives before the final request. It stays null if neither arrives.
      string datetimeOfFirstInquiry = null;
      // Three spaces until an error end that arrives before the final request supplies the real
      // reason code.
      string reasonCodeOfStartResponse = "   ";
      BusinessContext bizContext = null;

      try
      {
        try
        {
          AnserBizRequest request = (AnserBizRequest)bizRequest;
          Garvavan.Evvero.EBConnect.Common.Properties properties = request.Properties;
          Garvavan.Evvero.EBConnect.Common.Parameters parameters = request.Parameters;

          // Looks up the context for this session. A found context is reset so the loop starts
          // over from a start telegram; otherwise a new one is created with the same session id.
          bizContext = properties.Internal.CenterBusinessContext[properties.Internal.SessionId];

          if (bizContext != null)
          {
            // Clears the last telegram code and the flags, but keeps the session id, the last
            // telegrams and the sticky connected marker.
            bizContext.InitializeSyncStatus();
          }
          else
          {
            bizContext = new BusinessContext(properties.Internal.SessionId);
          }

          EBServiceProxy proxy = new EBServiceProxy(bizContext.SessionId);

          // Each pass builds one request from the last response code, exchanges it and records the
          // reply. A branch that clears IsContinuable ends the loop before anything more is sent.
          while (bizContext.IsContinuable)
          {
            // This is null on the first pass, because InitializeSyncStatus and both constructors
            // leave it unset, so the first request of every run is the start telegram.
            if (bizContext.LastResTeleCode != null)
            {
              // 続き問い合わせを行う。
              #region ◇続き問い合わせ処理◇ ┏

              switch (bizContext.LastResTeleCode)
              {
                // 継続電文（後続あり）
                case "104211":
                  #region ～継続電文（後続あり）時の処理

                  // 中間ファイル作成
                  WriteTemporary(properties, req, res);
                  // Set before the cancel check, so the result still reports that data was written
                  // when the user stops at this point.
                  bizContext.IsTemporarySaved = true;

                  // ユーザキャンセルされていたら
                  if (properties.Internal.CancelFlag == true)
                  {
                    // Hands the session id back through properties so that a later call, such as
                    // CancelBizCtrler, which looks contexts up by session id, can find this
                    // context.
                    properties.Internal.SessionId = bizContext.SessionId;

                    result = new AnserBizResult(
                      "10000002",
                      null,
                      datetimeOfFirstInquiry,
                      reasonCodeOfStartResponse,
                      res.com.telegramCd,
                      bizContext.IsTemporarySaved,
                      "UserCancel");

                    bizContext.IsContinuable = false;
                  }
                  else
                  {
                    // Asks for the next part. The check request copies its header fields from req,
                    // so every later request keeps the values of the start request.
                    req = CreateCheckRequest(req);
                  }

                  #endregion

                  break;

                // 継続電文（入金結果ファイル）
                case "104210":
                  #region ～継続電文（入金結果ファイル）時の処理

                  // 中間ファイル作成
                  WriteTemporary(properties, req, res);
                  bizContext.IsTemporarySaved = true;

                  datetimeOfFirstInquiry = res.bizCom1.anserInfo;
                  // From here on IsFinalRequest is true. IsExceptionIgnored then turns a
                  // connection or illegal-response failure on the next exchange into a normal end,
                  // and an error-end reply no longer supplies its result values.
                  req = CreateCheckRequest(req);
                  // 2次確認
                  bizContext.IsFinalRequest = true;

                  #endregion

                  break;

                // 終了電文（正常終了）
                case "100200":
                  #region ～終了電文（正常終了）時の処理

                  // Marks the context as finished, so IsInBusiness reports false and
                  // BusinessContextList.Clear can drop it.
                  bizContext.IsFinalResponse = true;
                  result = new AnserBizResult(
                    res.com.resultCd,
                    res.com.comInfo,
                    datetimeOfFirstInquiry,
                    reasonCodeOfStartResponse,
                    res.com.telegramCd,
                    bizContext.IsTemporarySaved,
                    "NormalEnd");

                  bizContext.IsContinuable = false;

                  #endregion

                  break;

                // 終了電文（エラー時後続有）
                case "100291":
                  #region ～終了電文（エラー時後続有）時の処理

                  // IsFinalResponse stays false here, so a connected context still counts as in
                  // business unless the final check request was already sent while connected. The
                  // caller also gets the session id back.
                  properties.Internal.SessionId = bizContext.SessionId;

                  result = new AnserBizResult(
                    res.com.resultCd,
                    res.com.comInfo,
                    datetimeOfFirstInquiry,
                    reasonCodeOfStartResponse,
                    res.com.telegramCd,
                    bizContext.IsTemporarySaved,
                    "ErrorContinuable");

                  bizContext.IsContinuable = false;

                  #endregion

                  break;

                // 終了電文（エラー終了）
                case "100290":
                  #region ～終了電文（エラー終了）時の処理

                  bizContext.IsFinalResponse = true;

                  // A fixed result code and null info are reported when the error arrives after
                  // the final check request. The response's own values are used only before that
                  // point.
                  string resultCode = "00000000";
                  string resComInfo = null;

                  if (bizContext.IsFinalRequest == false)
                  {
                    // ２次確認前の場合は応答電文の値をセットする。
                    datetimeOfFirstInquiry = res.bizCom1.anserInfo;
                    reasonCodeOfStartResponse = res.bizCom1.reasonCd;

                    resultCode = res.com.resultCd;
                    resComInfo = res.com.comInfo;
                  }

                  result = new AnserBizResult(
                    resultCode,
                    resComInfo,
                    datetimeOfFirstInquiry,
                    reasonCodeOfStartResponse,
                    res.com.telegramCd,
                    bizContext.IsTemporarySaved,
                    "ErrorUncontinuable");

                  bizContext.IsContinuable = false;

                  #endregion

                  break;

                // An unexpected telegram code restarts the exchange with a new start telegram
                // instead of ending it.
                default:
                  // 不明応答電文受信時は開始電文を送信する
                  req = CreateStartRequest(properties, parameters);
                  break;
              }

              #endregion
            }
            else
            {
              // 開始電文送信
              req = CreateStartRequest(properties, parameters);
            }

            // Stops before sending once a branch has produced the final result.
            if (bizContext.IsContinuable == false) { break; }

            try
            {
              #region ◇電文授受◇ ┏

              // レスポンスの取得
              res = (TransferResultResponse)proxy.GetResponse(req);

              // Recorded only after a successful exchange. If GetResponse throws, the context
              // keeps the code of the previous reply.
              bizContext.LastResTeleCode = res.com.telegramCd;
              bizContext.LastResponseTelegram = res;

              #endregion
            }
            finally
            {
              #region ◇finallyブロック◇ ┏

              // Runs even when the exchange throws, so the context always records the connection
              // state and the request just sent, and takes the proxy's session id if it had none.
              // AddToList registers the context only when the list has no entry for that session
              // id yet.
              bizContext.SetRequestStatus(proxy.IsConnected, proxy.SessionId, req);
              BusinessContext.AddToList(properties.Internal.CenterBusinessContext, bizContext.SessionId, bizContext);

              #endregion
            }
          }
        }
        catch (Exception ex)
        {
          // A failure after the final check request counts as a normal end. The result uses a
          // fixed code and the last telegram code seen, and nothing is thrown.
          if (bizContext != null && bizContext.IsExceptionIgnored(ex) == true)
          {
            // 正常時実行内容
            result = new AnserBizResult(
              "00000000",
              null,
              datetimeOfFirstInquiry,
              reasonCodeOfStartResponse,
              bizContext.LastResTeleCode,
              bizContext.IsTemporarySaved,
              "NormalEnd");
          }
          else
          {
            // ◆例外の種類により、ロールバック処理を行う。
            BusinessContext.SetProperties(bizContext, ex);
            // Before rethrowing, SetProperties copies the session id onto the exception when it is
            // a BaseApplicationException.
            throw ex;
          }
        }
      }
      catch (IllegalResponseException ex)
      {
        // These exception types reach the caller unchanged.
        throw ex;
      }
      catch (InternalFileAccessException ex)
      {
        throw ex;
      }
      catch (ConnectionException ex)
      {
        throw ex;
      }
      catch (EBServiceProxyException ex)
      {
        throw ex;
      }
      catch (FatalApplicationException ex)
      {
        throw ex;
      }
      catch (Exception ex)
      {
        // Anything else, including a failed cast of the request or the response, becomes a
        // FatalApplicationException stamped with the session id.
        FatalApplicationException fatalEx = new FatalApplicationException(ex);
        BusinessContext.SetProperties(bizContext, fatalEx);
        throw fatalEx;
      }
      return result;
    }
    #endregion

    #region プライベートメソッド

    /// <summary>
    /// 開始電文を作成します。
    /// </summary>
    /// <param name="properties">プロパティ(EBConnect.Common.Propertiesオブジェクト)</param>
    /// <param name="parameters">パラメータ(EBConnect.Common.Parametersオブジェクト)</param>
    /// <returns>振込結果取込の共通電文に構成されたリクエストオブジェクト</returns>
    // Updated 2014/05/10
    private TransferResultRequest CreateStartRequest(Garvavan.Evvero.EBConnect.Common.Properties properties, Garvavan.Evvero.EBConnect.Common.Parameters parameters)
    {
      // Builds the first telegram of a run from the external and internal properties. Account
      // number and password are sent only in this request, because CreateCheckRequest copies just
      // the header and bizCom1.
      TransferResultRequest req = new TransferResultRequest();

      try
      {
        #region 共通電文ヘッダ

        req.com = new Com();
        req.com.telegramCd = "104110";
        // The business id comes from the mapping table keyed by service code. A missing mapping
        // surfaces as MappingServiceException and is wrapped below.
        req.com.bizID = MappingService.GetProperty(MappingCategory.BizId, properties.External.ServiceCd);
        req.com.mode = properties.External.Mode;
        req.com.softwareID = properties.External.ClientVersion;
        req.com.contentCd = properties.External.ContentCd;

        #endregion

        #region 新規分部

        req.bizCom1 = new BizCom1();
        req.bizCom1.bankCd = properties.External.BankCd;
        req.bizCom1.termType = properties.External.TermType;
        req.bizCom1.areaNo = properties.Internal.AccessPointNo;

        #endregion

        #region 振込結果取込

        req.transferResultInput = new TransferResultInput();
        req.transferResultInput.accountNo = properties.Internal.CustomerCd;
        req.transferResultInput.pwd = properties.External.Pwd;

        /*
         * 端末区分がＰＣ・ＨＴＳの場合のみ受付番号の編集を行う
         */
        BankInfoFileData bankInfoFileData = BankInfoManager.GetFileData(properties.External.BankCd, properties.External.ContentCd);
        // The bank info file sets the accept number layout. ACCEPT_NO_LENGTH_7 joins two
        // parameters and ACCEPT_NO_LENGTH_10 joins three; any other value leaves acceptNo unset.
        short acceptNoLength = bankInfoFileData.BankInfoRecord.DetailRecord.AcceptNoLength;

        if ("P".Equals(properties.External.TermType)
          || "Q".Equals(properties.External.TermType))
        {
          if (acceptNoLength == ACCEPT_NO_LENGTH_7)
          {
            // Parameters are joined without separators, so "12" and "34567" give "1234567".
            req.transferResultInput.acceptNo = parameters[PARAM_IDX_ACCEPT_NO_DATE_7]
            + parameters[PARAM_IDX_ACCEPT_NO_FROM_7];
          }
          else if (acceptNoLength == ACCEPT_NO_LENGTH_10)
          {
            req.transferResultInput.acceptNo = parameters[PARAM_IDX_ACCEPT_NO_DATE_10]
            + parameters[PARAM_IDX_ACCEPT_NO_FROM_10]
            + parameters[PARAM_IDX_ACCEPT_NO_TO_10];
          }
        }
        else if ("K".Equals(properties.External.TermType))
        {
          // Terminal type K sends a single parameter as it is. Every other terminal type sends no
          // accept number.
          req.transferResultInput.acceptNo = parameters[PARAM_IDX_ACCEPT_NO_DATE_HT];
        }
        #endregion

      }
      catch (MappingServiceException ex)
      {
        throw new FatalApplicationException(ex);
      }
      catch (Exception ex)
      {
        // Any failure while building the request is wrapped as fatal.
        throw new FatalApplicationException(ex);
      }

      return req;
    }

    /// <summary>
    /// 継続電文を作成します。
    /// </summary>
    /// <param name="lastRequest">最後に送信したリクエストオブジェクト</param>
    /// <returns>振込結果取込の継続共通電文に構成されたリクエストオブジェクト</returns>
    // Updated 2014/05/10
    private TransferResultRequest CreateCheckRequest(TransferResultRequest lastRequest)
    {
      // Builds the next-part request by copying the header and bizCom1 from the previous request.
      // lastRequest must have both parts set, which holds because every chain starts with
      // CreateStartRequest.
      TransferResultRequest req = new TransferResultRequest();

      #region 共通電文ヘッダ

      req.com = new Com();
      req.com.telegramCd = "104120";
      req.com.bizID = lastRequest.com.bizID;
      req.com.mode = lastRequest.com.mode;
      req.com.softwareID = lastRequest.com.softwareID;
      req.com.contentCd = lastRequest.com.contentCd;

      #endregion

      #region 分部

      req.bizCom1 = new BizCom1();
      req.bizCom1.bankCd = lastRequest.bizCom1.bankCd;
      req.bizCom1.termType = lastRequest.bizCom1.termType;
      req.bizCom1.areaNo = lastRequest.bizCom1.areaNo;

      #endregion

      return req;
    }

    /// <summary>
    /// 応答電文より作成したレコードを中間ファイルに出力します。
    /// </summary>
    /// <param name="request">リクエストオブジェクト</param>
    /// <param name="response">レスポンスオブジェクト</param>
    private void WriteTemporary(Garvavan.Evvero.EBConnect.Common.Properties properties, TransferResultRequest request, TransferResultResponse response)
    {
      // 中間ファイルの取得
      FundTransferFileData fileData = CreateFileData(properties, response);
      FundTransferFileInfo fileInfo = new FundTransferFileInfo();

      fileInfo.FileType = "01020003";
      fileInfo.FileData = fileData;
      fileInfo.Delimiter = properties.External.ItemDelimitter;
      fileInfo.DoubleQuotRequired = properties.External.DoubleQuotation;
      fileInfo.ItemNameRequired = properties.External.ItemTitle;
      fileInfo.ItemAttributeRequired = properties.External.ItemAttribute;
      fileInfo.ItemLengthRequired = properties.External.ItemLength;
      // Only terminal type K sets an edit pattern; other types keep the default of
      // FundTransferFileInfo.
      if ("K".Equals(properties.External.TermType))
      {
        // ◆ＨＴＳは編集パターン３
        fileInfo.ItemEditPattern = ItemEditPattern.Pattern3;
      }

      // 追加「1」か新規「0」かの分岐
      if (!"104110".Equals(request.com.telegramCd))
      {
        // Any request other than the start telegram appends. The file created from the first
        // response of a run is therefore extended by every later part.
        fileInfo.FileMode = 1;
      }

      // 中間ファイルの出力
      TemporaryManager.SaveToFile(fileInfo);
    }

    /// <summary>
    /// 中間ファイルを作成します。
    /// </summary>
    /// <param name="properties">プロパティ(EBConnect.Common.Propertiesオブジェクト)</param>
    /// <param name="response">レスポンスオブジェクト</param>
    /// <returns>振込結果取込の中間ファイルデータ</returns>
    // Updated 2014/05/10
    private FundTransferFileData CreateFileData(Garvavan.Evvero.EBConnect.Common.Properties properties, TransferResultResponse response)
    {
      // A new header is built when the response carries one or when nothing is cached yet;
      // otherwise the cached header from an earlier response is kept. Month and day fall back to
      // the common section when the header lacks them. With no header at all, only month and day
      // are filled and the other header fields stay null.
      if (response.transferResult.bizHeader1 != null || currentBizHeader == null)
      {
        // ファイルデータの共通項目部編集
        currentBizHeader = new BizHeader1();

        if (response.transferResult.bizHeader1 != null)
        {
          // (1) 処理日付
          if (response.transferResult.bizHeader1.month != null)
          {
            currentBizHeader.month = response.transferResult.bizHeader1.month;
          }
          else
          {
            currentBizHeader.month = response.com.month;
          }
          if (response.transferResult.bizHeader1.day != null)
          {
            currentBizHeader.day = response.transferResult.bizHeader1.day;
          }
          else
          {
            currentBizHeader.day = response.com.day;
          }

          currentBizHeader.hour = response.transferResult.bizHeader1.hour;
          currentBizHeader.minute = response.transferResult.bizHeader1.minute;
          // (2) 顧客名
          currentBizHeader.customerName = response.transferResult.bizHeader1.customerName;
          // (3) 仕向金融機関名
          currentBizHeader.bankName = response.transferResult.bizHeader1.bankName;
          // (4) 仕向支店名
          currentBizHeader.branchName = response.transferResult.bizHeader1.branchName;
          // (5) 科目名称
          currentBizHeader.accountTitle = response.transferResult.bizHeader1.accountTitle;
          // (6) 科目種類
          currentBizHeader.accountType = response.transferResult.bizHeader1.accountType;
          // (7) 口座番号
          currentBizHeader.accountNo = response.transferResult.bizHeader1.accountNo;
          // (8) 口座番号枝番
          currentBizHeader.accountSubNo = response.transferResult.bizHeader1.accountSubNo;
        }
        else
        {
          // (1) 処理日付
          currentBizHeader.month = response.com.month;
          currentBizHeader.day = response.com.day;
        }
      }

      // レコードの作成
      FundTransferRecord[] records = CreateRecords(properties, currentBizHeader, response);

      // ファイルデータの生成
      FundTransferFileData fileData = new FundTransferFileData(records, null);

      // Each call yields one file data object: the detail rows followed by at most one remark row.
      return fileData;
    }

    /// <summary>
    /// 中間ファイルのレコードを作成します。
    /// </summary>
    /// <param name="properties">プロパティ(EBConnect.Common.Propertiesオブジェクト)</param>
    /// <param name="bizHeader">共通項目</param>
    /// <param name="response">レスポンスオブジェクト</param>
    // Updated 2014/05/10
    private FundTransferRecord[] CreateRecords(Garvavan.Evvero.EBConnect.Common.Properties properties, BizHeader1 bizHeader, TransferResultResponse response)
    {
      // Detail rows go in first and the remark row last, which fixes the row order in the file.
      ArrayList recordList = new ArrayList();

      if (response.transferResult.transferData != null)
      {
        // 取込明細データ作成
        FundTransferRecord[] records = CreateFundTransferRecordData(bizHeader, response);
        recordList.AddRange(records);
        // Only detail rows are counted into ReceivedRecord; the remark row is not. The count is
        // cast to short before it is added.
        properties.External.ReceivedRecord += (short)records.Length;
      }

      if (response.transferResult.remark != null)
      {
        // 備考データ作成
        recordList.Add(CreateFundTransferRecordRemark(bizHeader, response.transferResult));
      }

      return (FundTransferRecord[])recordList.ToArray(typeof(FundTransferRecord));
    }

    /// <summary>
    /// 取込明細データレコードを作成します。
    /// </summary>
    /// <param name="bizHeader">共通項目</param>
    /// <param name="response">レスポンスオブジェクト</param>
    // Updated 2014/05/10
    private FundTransferRecord[] CreateFundTransferRecordData(BizHeader1 bizHeader, TransferResultResponse response)
    {
      ArrayList recordList = new ArrayList();
      // CreateRecords calls this only when transferData is non-null.
      TransferData[] transferData = response.transferResult.transferData;

      // 税引後利息編集用連想配列
      NameValueCollection taxInterestList = new NameValueCollection();

      foreach (TransferData tmpData in transferData)
      {
        // 1振込データ毎のループ
        TransferData data = null;
        // A null entry still produces a row, built from an empty TransferData, so the number of
        // rows equals the array length.
        if (tmpData != null)
        {
          data = tmpData;
        }
        else
        {
          data = new TransferData();
        }

        // 受付番号情報
        String acceptNo1 = null;
        String acceptNo2 = null;
        String acceptNo3 = null;

        // When present, acceptNo needs at least seven characters because it is split 2/2/3. For
        // example, "1234567" gives "12", "34" and "567".
        if (data.acceptNo != null)
        {
          acceptNo1 = data.acceptNo.Substring(0, 2);
          acceptNo2 = data.acceptNo.Substring(2, 2);
          acceptNo3 = data.acceptNo.Substring(4, 3);
        }

        // ◆税引後利息の値が送信されないことがある。その場合でも、行は出力する
        taxInterestList["税金"] = null;
        // All five tax columns are reset to null for every row, so values never carry over from
        // the previous row. A row is still written when no tax values are sent.
        taxInterestList["利息"] = null;
        taxInterestList["税引後利息"] = null;
        taxInterestList["国税"] = null;
        taxInterestList["地方税"] = null;

        // 税引後利息
        if (data.taxInterestTitle1 != null)
        {
          // Each title names the column its value fills, so title "利息" with value "120" fills the
          // 利息 column. A title that matches none of the five keys adds an entry no column reads,
          // and when two titles match the same key, the later one wins.
          taxInterestList[data.taxInterestTitle1] = data.taxInterest1;
        }
        if (data.taxInterestTitle2 != null)
        {
          taxInterestList[data.taxInterestTitle2] = data.taxInterest2;
        }
        if (data.taxInterestTitle3 != null)
        {
          taxInterestList[data.taxInterestTitle3] = data.taxInterest3;
        }

        string toName = data.toName;
        // For terminal type K with toSamaFlag "0", the honorific is appended. A null toName
        // becomes the honorific alone, because string concatenation treats null as empty.
        if ("K".Equals(response.bizCom1.termType)
          && "0".Equals(data.toSamaFlag))
        {
          // ＨＴＳ様編集処理（「様」を付ける）
          toName = toName + "様";
        }

        // The header fields repeat on every row. The request result number and the spare column
        // stay null for detail rows.
        FundTransferRecord takeData = new FundTransferRecord(
          "明細",
          bizHeader.month,														// 処理日付－月
          bizHeader.day,														// 処理日付－日
          bizHeader.hour,														// 処理日付－時
          bizHeader.minute,														// 処理日付－分
          bizHeader.customerName,												// 顧客名
          bizHeader.bankName,													// 仕向金融機関名
          bizHeader.branchName,												// 仕向支店名
          bizHeader.accountTitle,												// 科目名称
          bizHeader.accountType,												// 科目種類
          bizHeader.accountNo,													// 口座番号
          data.transferType,													// 処理結果
          acceptNo1,															// 受付番号－１段目
          acceptNo2,															// 受付番号－２段目
          acceptNo3,															// 受付番号－３段目
          null,																// 依頼結果番号
          data.condition,														// 振込条件
          data.acceptType,														// 手数料区分
          data.appointMonth,													// 振込指定日－月
          data.appointDay,														// 振込指定日－日
          toName,																// 振込先名義
          data.toBankName,														// 振込先金融機関名
          data.toBranchName,													// 振込先支店名
          data.toAccountType,													// 振込先科目
          data.toAccountNo,														// 振込先口座番号
          data.depositNo,														// 入金企業コード
          data.depositNum,														// 数
          data.amountType,														// 金額区分
          data.amount,															// 金額
          data.feeTitle,														// 手数料項目名
          data.fee,																// 手数料
          taxInterestList["税金"],								// 税金
          taxInterestList["利息"],							// 利息
          taxInterestList["税引後利息"],					// 税引後利息
          taxInterestList["国税"],						// 国税
          taxInterestList["地方税"],							// 地方税
          data.msg,																// メッセージ
          null																	// 予備
          );

        recordList.Add(takeData);
      }

      return (FundTransferRecord[])recordList.ToArray(typeof(FundTransferRecord));
    }

    /// <summary>
    /// 備考部データレコードを作成します。
    /// </summary>
    /// <param name="bizHeader">共通項目</param>
    /// <param name="transferResult">振込結果オブジェクト</param>
    // Updated 2014/05/10
    private FundTransferRecord CreateFundTransferRecordRemark(BizHeader1 bizHeader, TransferResult transferResult)
    {
      // The remark row carries only the header fields and the remark text, which goes in the spare
      // column; every detail column is null.
      FundTransferRecord takeData = new FundTransferRecord(
        "備考",
        bizHeader.month,														// 処理日付－月
        bizHeader.day,															// 処理日付－日
        bizHeader.hour,															// 処理日付－時
        bizHeader.minute,														// 処理日付－分
        bizHeader.customerName,													// 顧客名
        bizHeader.bankName,														// 仕向金融機関名
        bizHeader.branchName,													// 仕向支店名
        bizHeader.accountTitle,													// 科目名称
        bizHeader.accountType,													// 科目種類
        bizHeader.accountNo,													// 口座番号
        null,																	// 処理結果
        null,																	// 受付番号－１段目
        null,																	// 受付番号－２段目
        null,																	// 受付番号－３段目
        null,																	// 依頼結果番号
        null,																	// 振込条件
        null,																	// 手数料区分
        null,																	// 振込指定日－月
        null,																	// 振込指定日－日
        null,																	// 振込先名義
        null,																	// 振込先金融機関名
        null,																	// 振込先支店名
        null,																	// 振込先科目
        null,																	// 振込先口座番号
        null,																	// 入金企業コード
        null,																	// 数
        null,																	// 金額区分
        null,																	// 金額
        null,																	// 手数料項目名
        null,																	// 手数料
        null,																	// 税金
        null,																	// 利息
        null,																	// 税引後利息
        null,																	// 国税
        null,																	// 地方税
        null,																	// メッセージ
        transferResult.remark													// 予備
        );

      return takeData;
    }

    #endregion
  }
}
