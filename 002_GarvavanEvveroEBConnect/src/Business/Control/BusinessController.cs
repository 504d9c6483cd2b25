/*
 * Entry point for a service call: BizCtrlerFactory supplies a new controller for the service code,
 * and that controller's Exec result is returned. BaseApplicationException and its subclasses reach
 * the caller unchanged; any other exception is wrapped in FatalApplicationException.
 */
using System;
using Garvavan.Evvero.EBConnect.Business.Control.Anser;

namespace Garvavan.Evvero.EBConnect.Business.Control { 
  /// <summary>
  /// サービス処理のビジネスコントローラの管理機能を提供します。
  /// </summary>
  // Updated 2010/06/02
  internal static class BusinessController
  {
    // （ビジネスコードを文字列に変更しEBCommonの変更なしで業務を追加できるようにした）
    /// <summary>
    /// サービス処理を行うビジネスコントローラを取得し指定された要求に対してサービス処理を実行して、処理した結果を返します。
    /// </summary>
    /// <param name="serviceCd">処理コード</param>
    /// <param name="request">IBizRequest構造体</param>
    /// <returns>ビジネス処理の結果</returns>
    public static IBizResult Exec(string serviceCd, IBizRequest request)
    {
      try
      {
        // サービス処理コントローラを取得する。
        IBizCtrler bizCtrler = BizCtrlerFactory.Create(serviceCd);

        // サービス処理コントローラ呼出
        IBizResult result = bizCtrler.Exec(request);
        return result;
      }
      catch (BaseApplicationException ex)
      {
        throw ex;
      }
      catch (Exception ex)
      {
        throw new FatalApplicationException(ex);
      }
    }
  }
}
