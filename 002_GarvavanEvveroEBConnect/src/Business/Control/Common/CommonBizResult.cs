namespace Garvavan.Evvero.EBConnect.Business.Control.Common
{
  /// <summary>
  /// 共通ビジネスリザルトのクラスです。
  /// </summary>
  internal class CommonBizResult : IBizResult
  {
    #region プライベート変数

    /// <summary>処理結果コード</summary>
    private string resultCd;
    /// <summary>電文情報</summary>
    private string resultMsg;

    #endregion

    #region コンストラクタ

    /// <summary>
    /// CommonBizResultクラスの新しいインスタンスを初期化します。
    /// </summary>
    /// <param name="resultCd">処理結果コード</param>
    /// <param name="resultMsg">電文情報</param>
    public CommonBizResult(string resultCd, string resultMsg)
    {
      // "00000000" is what the cancel path reports when a failure is treated as a normal end.
      this.resultCd = resultCd;
      this.resultMsg = resultMsg;
    }

    #endregion

    #region プロパティ

    /// <summary>
    /// 処理結果コードを取得します。
    /// </summary>
    public string ResultCd
    {
      get { return resultCd; }
    }

    /// <summary>
    /// 電文情報を取得します。
    /// </summary>
    public string ResultMsg
    {
      get { return resultMsg; }
    }

    #endregion
  }
}
