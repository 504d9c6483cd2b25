/*
 * Sends the cancel telegram for a session that another controller started. The session id, cancel
 * code and status code come from positions 0 to 2 of the input data, and the session's context
 * must exist and hold a last request, whose header is copied. The center's reply becomes a
 * CommonBizResult. IsFinalResponse is always set afterwards, so the context stops counting as in
 * business.
 */
using System;
using System.Collections.Specialized;
using Garvavan.Evvero.EBConnect.WebReferences;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Business.Net.Message;

namespace Garvavan.Evvero.EBConnect.Business.Control.Common
{
  /// <summary>
  /// 処理中断処理を行うクラスです。
  /// </summary>
  internal class CancelBizCtrler : IBizCtrler
  {
    #region プライベート定数

    /// <summary>パラメータのセッションＩＤ・インデックス値</summary>
    private const int PARAM_IDX_SESSIONID = 0;
    /// <summary>パラメータの中断コードのインデックス</summary>
    private const int PARAM_IDX_CANCEL_CD = 1;
    /// <summary>パラメータのステータスコードのインデックス</summary>
    private const int PARAM_IDX_STATUS_CD = 2;

    #endregion

    #region IBizCtrlerメンバ

    public IBizResult Exec(IBizRequest bizRequest)
    {
      CommonBizResult result = null;
      bool isUserCanceled = false;

      BusinessContext bizContext = null;

      try
      {
        try
        {
          // パラメータ取得
          CommonBizRequest request = (CommonBizRequest)bizRequest;
          Garvavan.Evvero.EBConnect.Common.Properties properties = request.Properties;
          StringCollection sendData = request.InputData;

          // 指定セッションＩＤコンテキスト情報取得
          string sessionId = sendData[PARAM_IDX_SESSIONID];
          // Only the exact string "UserCancel" marks a user cancel. In that case every failure is
          // rethrown, because IsExceptionIgnored is not consulted.
          if ("UserCancel".Equals(sendData[PARAM_IDX_STATUS_CD]))
          {
            isUserCanceled = true;
          }
          bizContext = properties.Internal.CenterBusinessContext[sessionId];

          // EBServiceProxyオブジェクトを生成
          EBServiceProxy proxy = new EBServiceProxy(sessionId);

          // 取消要求リクエストを作成
          CancelRequest cancelReq = new CancelRequest();

          #region 共通電文ヘッダ

          cancelReq.com = new Com();

          EBTelegramWrapper telgWrapper = bizContext.GetLastRequestWrapper();
          cancelReq.com.telegramCd = "000100";
          cancelReq.com.bizID = telgWrapper.Com.bizID;
          cancelReq.com.mode = telgWrapper.Com.mode;
          cancelReq.com.softwareID = telgWrapper.Com.softwareID;
          cancelReq.com.contentCd = telgWrapper.Com.contentCd;

          #endregion

          // 取消種類
          cancelReq.com.cancelCd = sendData[PARAM_IDX_CANCEL_CD];

          // 送信中断状態をセット
          bizContext.IsFinalRequest = true;

          // 電文受信
          CancelResponse res = (CancelResponse)proxy.GetResponse(cancelReq);

          // 正常時実行内容
          result = new CommonBizResult(res.com.resultCd, res.com.comInfo);
        }
        catch (Exception ex)
        {
          // ユーザによるキャンセルでなく、最終リクエストで発生した通信障害であれば
          // 正常終了として扱う。
          bool isIgnore = false;
          if (bizContext != null && isUserCanceled == false)
          {
            isIgnore = bizContext.IsExceptionIgnored(ex);
          }

          if (isIgnore == false)
          {
            throw (ex);
          }
          // An ignored failure is reported with a fixed result code and no message.
          result = new CommonBizResult("00000000", null);
        }
        finally
        {
          // 再開始時にエラーとならないよう、無条件で２次管理フラグを設定する
          if (bizContext != null)
          {
            bizContext.IsFinalResponse = true;
          }
        }
      }
      catch (IllegalResponseException ex)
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
      catch (Exception ex)
      {
        throw new FatalApplicationException(ex);
      }
      return result;
    }
    #endregion
  }
}
