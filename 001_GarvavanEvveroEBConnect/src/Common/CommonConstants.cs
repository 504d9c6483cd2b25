using System.Text;

namespace Garvavan.Evvero.EBConnect.Common
{
    /// <summary>
    /// 共通定数クラスです。
    /// </summary>
    internal static class CommonConstants
    {
        /// <summary>
        /// 伝文出力タイミング定義（デフォルト）
        /// </summary>
        public const short MESSAGE_OUTPUT_TIMING_DEF = 1;

        /// <summary>
        /// 文字コードを定義します
        /// </summary>
        public static readonly Encoding ENCODING_SHIFT_JIS = Encoding.GetEncoding("shift_jis");
    }
}
