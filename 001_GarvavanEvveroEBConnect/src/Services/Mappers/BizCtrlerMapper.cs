/*
 * Builds a fixed table that maps request codes to the full type names of the business controllers
 * that handle them, stored as strings rather than types. Several token codes share one controller,
 * so lookups by code may return the same name.
 */
using System.Collections;

using Garvavan.Evvero.EBConnect.Business.Control.Certification;
using Garvavan.Evvero.EBConnect.Business.Control.Token;
using Garvavan.Evvero.EBConnect.Business.Control.Contents;

using Garvavan.Evvero.EBConnect.Business.Service.Certification;
using Garvavan.Evvero.EBConnect.Business.Service.Token;
using Garvavan.Evvero.EBConnect.Business.Service.Contents;
using Garvavan.Evvero.EBConnect.Services;


namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
	/// <summary>
	/// 業務コントローラーとのマッピングを提供します。
	/// </summary>
	internal class BizCtrlerMapper : Hashtable {
	
		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public BizCtrlerMapper() {
			// 認証系処理
            base.Add("CA1000", typeof(GetClientCertBizCtrler).FullName);
			// Hashtable.Add throws ArgumentException on a repeated key, so each code can appear
			// only once in this constructor.
			base.Add("CA2000", typeof(UpdateClientCertBizCtrler).FullName);
            // Token系処理
            base.Add("CA3010", typeof(ActivateTokenBizCtrler).FullName);
            base.Add("CA3020", typeof(ActivateTokenBizCtrler).FullName);
            base.Add("CA3030", typeof(ActivateTokenBizCtrler).FullName);
            base.Add("CA3090", typeof(ActivateTokenBizCtrler).FullName);
            base.Add("CA3040", typeof(ShareTokenBizCtrler).FullName);
            base.Add("CA3050", typeof(ShareTokenBizCtrler).FullName);
        }
	}
}
