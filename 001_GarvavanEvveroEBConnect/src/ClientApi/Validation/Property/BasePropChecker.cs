/*
 * Base for the per-method property checkers. It holds the result codes for success, a null client
 * version and a failed online-flag test, and each check returns a bool together with the matching
 * code. Derived constructors run after this one and replace onlineErrCd with their own code; the
 * other codes keep these defaults unless a subclass changes them.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// プロパティチェックの各クラスの基底クラスです。
    /// </summary>
    internal abstract class BasePropChecker
    {
        #region TGRコピー句フィールド名の定義
        /// <summary>
        /// 銀行コードを示す文字列の定数
        /// </summary>
        private const string TGM_FIELD_BIZCOM1_BANK_CD = "bizCom1.bankCd";

        /// <summary>
        /// 端末種別を示す文字列の定数
        /// </summary>
        private const string TGM_FIELD_BIZCOM1_TERM_TYPE = "bizCom1.termType";

        /// <summary>
        /// 地区No.を示す文字列の定数
        /// </summary>
        private const string TGM_FIELD_BIZCOM1_AREA_NO = "bizCom1.areaNo";
        #endregion

        #region チェック結果コードの定数定義

        /// <summary>
        /// 正常終了時の結果コード
        /// </summary>
        protected string successCd;

        /// <summary>
        /// クライアントバージョンNULLエラーの結果コード
        /// </summary>
        protected string clientVerErrCd;

        /// <summary>
        /// オンラインフラグエラーの結果コード
        /// </summary>
        protected string onlineErrCd;

        /// <summary>
        /// オンラインフラグ９金庫向けエラーの結果コード
        /// </summary>
        protected string online9ErrCd;

        #endregion

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        protected BasePropChecker()
        {
            // ClientApi共通エラー：0000～0999
            successCd = "00000000";          // 正常終了
            clientVerErrCd = "14000001";   // クライアントバージョンNULLエラー
            // This is the default online error; derived checkers such as ActivateTokenPropChecker
            // overwrite it in their constructors.
            onlineErrCd = "14000999";     // オンラインフラグエラー
            online9ErrCd = "14000000";  // オンラインフラグエラー（９銀行対応）
        }

        /// <summary>
        /// クライアントバージョンのNULLチェックを行います。
        /// </summary>
        public bool IsClientVersionNotNull(string clientVersion, out string resultCd)
        {
            bool result = false;
            if (clientVersion != null)
            {
                result = true;
                resultCd = successCd;
            }
            else
            {
                // A null version returns false with clientVerErrCd, which is 14000001.
                resultCd = clientVerErrCd;
            }

            return result;
        }

        /// <summary>
        /// オンラインフラグのOFFチェックを行います。
        /// </summary>
        public bool IsValidOnline(short current, OnlineFlags onlineFlag, out string resultCd)
        {
            bool result = false;
            // PropertyUtilities.IsValidOnline decides whether onlineFlag passes for current; when
            // it does, the method returns true with successCd.
            if (PropertyUtilities.IsValidOnline(current, onlineFlag))
            {
                result = true;
                resultCd = successCd;
            }
            else
            {
                // 指定したフラグがオフである場合、OnlineFlags.ONLINE9がオンの場合だけのエラー処理
                if (PropertyUtilities.IsValidOnline(current, OnlineFlags.Online9))
                {
                    // When the requested flag fails but Online9 passes, online9ErrCd (14000000) is
                    // returned instead of the method's own onlineErrCd.
                    resultCd = online9ErrCd;
                }
                else
                {
                    resultCd = onlineErrCd;
                }
            }
            return result;
        }
    }
}
