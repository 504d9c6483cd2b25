/*
 * Turns a service code into a controller. The class name comes from the mapping table, the type is
 * loaded by that name and a new instance is created on every call. Any failure, from a missing
 * mapping to a type that cannot be loaded or does not implement IBizCtrler, leaves as
 * FatalApplicationException.
 */
using System;
using Garvavan.Evvero.EBConnect.Business.Control.Anser;
using Garvavan.Evvero.EBConnect.Business.Control.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.Business.Control
{
  /// <summary>
  /// サービス処理に対応するビジネスコントローラを生成するクラスです。
  /// </summary>
  // Updated 2010/06/07
  internal static class BizCtrlerFactory
  {
    /// <summary>
    /// サービス処理に対応するビジネスコントローラを生成します。
    /// </summary>
    /// <param name="serviceCode">サービス処理コード</param>
    /// <returns>ビジネスコントローラ</returns>
    public static IBizCtrler Create(string serviceCode)
    {
      try
      {
        // クラス名取得
        string ctrlerClassName = MappingService.GetProperty(MappingCategory.BizCtrler, serviceCode);

        // クラス生成
        Type classType = Type.GetType(ctrlerClassName);
        IBizCtrler ctrlerClass = (IBizCtrler)Activator.CreateInstance(classType);
        return ctrlerClass;
      }
      catch (MappingServiceException ex)
      {
        throw new FatalApplicationException(ex);
      }
      catch (Exception ex)
      {
        throw new FatalApplicationException(ex);
      }
    }
  }
}
