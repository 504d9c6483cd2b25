/*
 * Runs one business request by creating the mapped controller and calling its Exec.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Business.Control
{
    internal static class BusinessController
    {
        /// <summary>
        /// ビジネスコントローラを起動して業務処理を実行します。
        /// </summary>
        /// <param name="serviceCd">サービスコード</param>
        /// <param name="request">ビジネスリクエスト</param>
        /// <returns>ビジネスリザルト</returns>
        public static IBizResult Exec(string serviceCd, IBizRequest request)
        {
            try
            {
                IBizCtrler bizCtrler = BizCtrlerFactory.Create(serviceCd);
                IBizResult result = bizCtrler.Exec(request);

                return result;
            }
            catch (BaseApplicationException bae)
            {
                // Exceptions derived from BaseApplicationException pass up as they are, and any
                // other exception is wrapped in FatalApplicationException.
                throw bae;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
        }
    }
}
