/*
 * Carries the properties object and a string collection of input values into a common controller's
 * Exec. CancelBizCtrler reads the session id, cancel code and status code from the first three
 * positions. Both values are stored exactly as given, including null.
 */
using System.Collections.Specialized;
using Garvavan.Evvero.EBConnect.Business;

namespace Garvavan.Evvero.EBConnect.Business.Control.Common
{
  /// <summary>
  /// 共通ビジネスリクエストのクラスです。
  /// </summary>
  internal class CommonBizRequest : IBizRequest
  {
    #region プライベート変数

    /// <summary>EBConnectオブジェクト</summary>
    private Garvavan.Evvero.EBConnect.Common.Properties properties;
    /// <summary>パラメータオブジェクト</summary>
    private StringCollection inputData;

    #endregion

    #region コンストラクタ

    /// <summary>
    /// CommonBizRequestクラスの新しいインスタンスを初期化します。
    /// </summary>
    /// <param name="properties">EBConnectオブジェクト</param>
    /// <param name="inputData">パラメータオブジェクト</param>
    public CommonBizRequest(Garvavan.Evvero.EBConnect.Common.Properties properties, StringCollection inputData)
    {
      this.properties = properties;
      this.inputData = inputData;
    }

    #endregion

    #region プロパティ

    /// <summary>
    /// EBConnectオブジェクトを取得します。
    /// </summary>
    public Garvavan.Evvero.EBConnect.Common.Properties Properties
    {
      get { return properties; }
    }

    /// <summary>
    /// パラメータオブジェクトを取得します。
    /// </summary>
    public StringCollection InputData
    {
      get { return inputData; }
    }

    #endregion
  }
}
