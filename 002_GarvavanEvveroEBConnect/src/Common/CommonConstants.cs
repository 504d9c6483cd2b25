/*
 * Holds constants used across the library, including a Shift_JIS encoding that is looked up once
 * when the class initializes.
 */
using System.Text;

namespace Garvavan.Evvero.EBConnect.Common
{
    internal static class CommonConstants
    {
        public const short MESSAGE_OUTPUT_TIMING_DEF = 1;

        /**
         * <summary>
         * Character encoding (shift_jis)
         * </summary>
         */
        public static readonly Encoding ENCODING_SHIFT_JIS = Encoding.GetEncoding("shift_jis");
    }
}
