/*
 * Property checks for ActivateToken: this class replaces the base online-flag error code with
 * 16800001 and adds a null check on the activation ID.
 */
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// ActivateToken メソッドのプロパティチェッククラスです。
    /// </summary>
    internal class ActivateTokenPropChecker : BasePropChecker
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public ActivateTokenPropChecker()
        {
            // 標準作業用トークンのアクティベーションエラー：1680
            onlineErrCd = "16800001";       // オンラインフラグエラー
        }

        /// <summary>
        /// アクティベーションIDのNULLチェックを行います。
        /// </summary>
        public bool IsActivationIdNotNull(string activationId, out string resultCd)
        {
            bool result = false;
            if (activationId != null)
            {
                result = true;
                resultCd = "00000000";
            }
            else
            {
                // A null ID returns false with 16800005. The success code is the literal
                // "00000000", not the base successCd field.
                resultCd = "16800005";
            }

            return result;
        }
    }
}
