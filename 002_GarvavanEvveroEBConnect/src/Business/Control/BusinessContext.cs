/*
 * Holds one session's telegram state between controller calls: the last request and response, the
 * last telegram code, and flags the controllers update as an exchange moves on. IsInBusiness
 * combines those flags with a sticky has-connected marker to tell whether the session may still
 * expect follow-up requests. BusinessContextList uses that answer to decide which contexts to
 * remove. The static helpers attach the session id to exceptions and register contexts in a list.
 */
using System;
using Garvavan.Evvero.EBConnect.Business.Net.Message;
using Garvavan.Evvero.EBConnect.FileIO.Data;

namespace Garvavan.Evvero.EBConnect.Business.Control
{
  /// <summary>
  /// 発信と応答電文および関連情報を保持するクラスです。
  /// </summary>
  internal class BusinessContext
  {
    #region プライベート変数

    /// <summary>引続き処理を行うか否か</summary>
    private bool isContinuable;
    /// <summary>通信中か判断するフラグ</summary>
    private bool isCurrentConnected;
    /// <summary>１次管理フラグ</summary>
    private bool isFinalRequest;
    /// <summary>２次管理フラグ</summary>
    private bool isFinalResponse;
    /// <summary>中間ファイルを作成したか否か</summary>
    private bool isTemporarySaved;

    /// <summary>最後に受信した応答電文の電文コード</summary>
    private string lastResTeleCode;
    /// <summary>セッションID</summary>
    private string sessionId;

    /// <summary>最後に送信したリクエスト</summary>
    private object lastRequestTelegram;
    /// <summary>最後に受信したレスポンス</summary>
    private object lastResponseTelegram;
    /// <summary>最後に出力したファイルデータ</summary>
    private IFileData lastOutputFileData;
    /// <summary>最後に送信したクライアント証明書シリアル番号</summary>
    private string lastClientCertSerialNo;
    /// <summary>EBCenter後続要求管理情報に値が存在するかのフラグ</summary>
    private bool hasConnected;

    #endregion

    #region コンストラクタ

    /// <summary>
    /// EB.BusinessContextクラスの新しいインスタンスを初期化します。
    /// </summary>
    public BusinessContext()
    {
      // Both constructors start with IsContinuable true, so a new context enters the Exec loop;
      // every other flag starts false.
      isContinuable = true;
    }

    /// <summary>
    /// EB.BusinessContextクラスの新しいインスタンスを初期化します。
    /// </summary>
    /// <param name="sessionId">セッションID</param>
    public BusinessContext(string sessionId)
    {
      isContinuable = true;
      this.sessionId = sessionId;
    }

    #endregion

    #region プロパティ

    /// <summary>
    /// 最後に受信した応答電文の電文コードを取得、または設定します。
    /// </summary>
    public string LastResTeleCode
    {
      get { return lastResTeleCode; }
      set { lastResTeleCode = value; }
    }

    /// <summary>
    /// 引続き処理を行うか否かを取得、または設定します。
    /// </summary>
    public bool IsContinuable
    {
      get { return isContinuable; }
      set { isContinuable = value; }
    }

    /// <summary>
    /// 通信中か判断するフラグを取得、または設定します。
    /// </summary>
    public bool IsCurrentConnected
    {
      get { return isCurrentConnected; }
      // Goes through SetCurrentConnected, so setting true also marks hasConnected.
      set { SetCurrentConnected(value); }
    }

    /// <summary>
    /// 中間ファイルを作成したか否かを取得、または設定します。
    /// </summary>
    public bool IsTemporarySaved
    {
      get { return isTemporarySaved; }
      set { isTemporarySaved = value; }
    }

    /// <summary>
    /// １次管理フラグを取得、または設定します。
    /// </summary>
    public bool IsFinalRequest
    {
      get { return isFinalRequest; }
      set { isFinalRequest = value; }
    }

    /// <summary>
    /// ２次管理フラグを取得、または設定します。
    /// </summary>
    public bool IsFinalResponse
    {
      get { return isFinalResponse; }
      set { isFinalResponse = value; }
    }

    /// <summary>
    /// セッションIDを取得、または設定します。
    /// </summary>
    public string SessionId
    {
      get { return sessionId; }
      set { sessionId = value; }
    }

    /// <summary>
    /// 最後に送信したリクエストを取得、または設定します。
    /// </summary>
    public object LastRequestTelegram
    {
      get { return lastRequestTelegram; }
      set { lastRequestTelegram = value; }
    }

    /// <summary>
    /// 最後に受信したレスポンスを取得、または設定します。
    /// </summary>
    public object LastResponseTelegram
    {
      get { return lastResponseTelegram; }
      set { lastResponseTelegram = value; }
    }

    /// <summary>
    /// 最後に出力したファイルデータを取得、または設定します。
    /// </summary>
    public IFileData LastOutputFileData
    {
      get { return lastOutputFileData; }
      set { lastOutputFileData = value; }
    }

    /// <summary>
    /// 最後に送信したクライアント証明書シリアル番号を取得、または設定します。
    /// </summary>
    public string LastClientCertSerialNo
    {
      get { return lastClientCertSerialNo; }
      set { lastClientCertSerialNo = value; }
    }

    /// <summary>
    /// EBCenter後続要求管理情報に値が存在するかどうかを取得します。
    /// </summary>
    public bool IsInBusiness
    {
      // Computed from the current flags on every read; the value is never stored.
      get { return CheckBusinessStatus(); }
    }

    #endregion

    #region パブリックメソッド

    /// <summary>
    /// 最後に送信したリクエストをEBCommon.Message.EBTelegramWrapperオブジェクトに変換して返却します。
    /// </summary>
    public EBTelegramWrapper GetLastRequestWrapper()
    {
      EBTelegramWrapper wrapper = null;

      // Returns null when no request has been recorded yet.
      if (lastRequestTelegram != null)
      {
        wrapper = new EBTelegramWrapper(lastRequestTelegram);
      }

      return wrapper;
    }

    /// <summary>
    /// 最後に受信したレスポンスをEBCommon.Message.EBTelegramWrapperオブジェクトに変換して返却します。
    /// </summary>
    public EBTelegramWrapper GetLastResponseWrapper()
    {
      EBTelegramWrapper wrapper = null;

      if (lastResponseTelegram != null)
      {
        wrapper = new EBTelegramWrapper(lastResponseTelegram);
      }

      return wrapper;
    }

    /// <summary>
    /// 通信障害発生時に正常処理として続行するべきケースであるかどうかを判定します。
    /// </summary>
    /// <param name="exception">発生した例外</param>
    public bool IsExceptionIgnored(Exception exception)
    {
      bool isIgnored = false;

      // Only connection and illegal-response failures qualify, and only after the final request
      // flag is set. Any other exception, or one raised before that point, is not ignored.
      if (exception is Net.ConnectionException
        || exception is Net.IllegalResponseException)
      {
        // Marking the context as connected here also sets hasConnected. Together with
        // isFinalRequest being true, this makes IsInBusiness false, so the context becomes
        // removable.
        if (isFinalRequest == true)
        {
          // 最終リクエストで発生した通信障害の場合、正常終了処理として続行。
          isIgnored = true;

          // 念のためここでも「通信中」に設定しておく。
          SetCurrentConnected(true);
        }
      }
      return isIgnored;
    }

    /// <summary>
    /// 各種処理結果を初期化します。
    /// </summary>
    public void InitializeSyncStatus()
    {
      // Resets per-run state only. sessionId, the last telegrams, the last output data, the last
      // certificate number and hasConnected all survive, so a reused context keeps its identity
      // and its connection history.
      lastResTeleCode = null;
      isContinuable = true;
      isCurrentConnected = false;
      isFinalRequest = false;
      isFinalResponse = false;
      isTemporarySaved = false;
    }

    /// <summary>
    /// リクエスト情報を設定します。
    /// </summary>
    /// <param name="isConnected">前回のEBConnectが通信中か否か</param>
    /// <param name="sessionId">EBConnectをコール時に割り当てたセッションID</param>
    /// <param name="request">リクエスト</param>
    public void SetRequestStatus(bool isConnected, string sessionId, object request)
    {
      // 通信状態を更新
      SetCurrentConnected(isConnected);

      // The first non-null session id sticks; later calls never replace it.
      if (this.sessionId == null && sessionId != null)
      {
        this.sessionId = sessionId;
      }

      // 最後に送信したリクエストを更新
      lastRequestTelegram = request;
    }

    /// <summary>
    /// EB.BusinessContextオブジェクトのプロパティを設定します。
    /// </summary>
    /// <param name="bizContext">コミットを受け取ったBusinessContextオブジェクト</param>
    /// <param name="exception">発生した例外</param>
    /// <remarks>禁止</remarks>
    public static void SetProperties(BusinessContext bizContext, Exception exception)
    {
      // Does nothing for a null context or for an exception that is not a
      // BaseApplicationException.
      if (bizContext != null)
      {
        BaseApplicationException eappEx = exception as BaseApplicationException;

        if (eappEx != null)
        {
          eappEx.SessionId = bizContext.sessionId;
        }
      }
    }

    /// <summary>
    /// EB.BusinessContextListのハッシュテーブルにオブジェクトを登録します。
    /// </summary>
    /// <param name="contextList">EB.BusinessContextListオブジェクト</param>
    /// <param name="sessionId">セッションＩＤ</param>
    /// <param name="context">EB.BusinessContextオブジェクト</param>
    /// <remarks>禁止</remarks>
    public static void AddToList(
      BusinessContextList contextList, string sessionId, BusinessContext context)
    {
      // An existing entry is never replaced, and a null list or a null session id is ignored.
      if (contextList != null && sessionId != null
        && contextList[sessionId] == null)
      {
        contextList[sessionId] = context;
      }
    }

    #endregion

    #region プライベートメソッド

    /// <summary>
    /// 通信中か判断するためのフラグの値を設定します。
    /// </summary>
    /// <param name="value">指定値</param>
    private void SetCurrentConnected(bool value)
    {
      // hasConnected is set only to true, only here, and nothing in this class clears it.
      isCurrentConnected = value;

      if (isCurrentConnected == true)
      {
        hasConnected = true;
      }
    }

    /// <summary>
    /// EBCenter後続要求管理情報に値が存在するかどうかを判定します。
    /// </summary>
    private bool CheckBusinessStatus()
    {
      // Worked cases: never connected gives false; connected with the final response received
      // gives false; final request sent while currently connected gives false. Connected with
      // neither flag set gives true, and so does final request sent while disconnected.
      bool isInBusiness = true;

      if (hasConnected == true)
      {
        // １次管理フラグか２次管理フラグがtrueの場合：後続ないと判断する。
        if (isFinalResponse == true
          || (isFinalRequest == true && isCurrentConnected == true))
        {
          isInBusiness = false;
        }
      }
      else
      {
        // EBCenter後続要求管理情報にデータが存在しないので：後続ないと判断する。
        isInBusiness = false;
      }

      return isInBusiness;
    }

    #endregion
  }
}
