/*
 * Builds a Hashtable from five-character codes to their counterpart codes. Most values are
 * strings, but C2010, C6010, C2020, C2030 and C2040 map to two-element string arrays, so a caller
 * must test the value's type before using it.
 */
namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
    /// <summary>
    /// 業務電文のサービス区分とデータ先頭部のサービス区分の
    /// マッピングデータを保持するクラスです。
    /// </summary>
    class ServiceCdMapper : System.Collections.Hashtable
    {
        /// <summary>
        /// 本クラスのインスタンスを初期化します。
        /// </summary>
        public ServiceCdMapper()
        {
            // Anser依頼
            this.Add("A1001", "1000");
            // Every A key ends in 01 and maps to its second and third characters followed by 00.
            // For example, A1101 gives 1100 and A4401 gives 4400, and the rule holds for each A
            // entry down to A8801.
            this.Add("A1101", "1100");
            this.Add("A1201", "1200");
            this.Add("A1301", "1300");
            this.Add("A1901", "1900");
            // Anser照会
            this.Add("A2001", "2000");
            this.Add("A2101", "2100");
            this.Add("A2201", "2200");
            this.Add("A2301", "2300");
            this.Add("A2401", "2400");
            this.Add("A2501", "2500");
            this.Add("A2601", "2600");
            this.Add("A2701", "2700");
            this.Add("A2801", "2800");
            this.Add("A2901", "2900");
            // Anser振込
            this.Add("A4401", "4400");
            this.Add("A4701", "4700");
            // Anser (総合9000を1001に検査対応した仕様変更)
            this.Add("A3101", "3100");
            // These entries are not in numeric order: A3401 follows A5301 and A7301 follows A8601.
            // Check for a new code by search rather than by position, since a duplicate key throws
            // ArgumentException.
            this.Add("A3201", "3200");
            this.Add("A3301", "3300");
            this.Add("A4101", "4100");
            this.Add("A4201", "4200");
            this.Add("A4301", "4300");
            this.Add("A5101", "5100");
            this.Add("A5201", "5200");
            this.Add("A5301", "5300");
            this.Add("A3401", "3400");
            this.Add("A3501", "3500");
            this.Add("A3601", "3600");
            this.Add("A3701", "3700");
            this.Add("A3801", "3800");
            this.Add("A3901", "3900");
            this.Add("A7101", "7100");
            this.Add("A7401", "7400");
            this.Add("A7501", "7500");
            this.Add("A7601", "7600");
            this.Add("A7701", "7700");
            this.Add("A7801", "7800");
            this.Add("A8601", "8600");
            this.Add("A7301", "7300");
            this.Add("A7901", "7900");
            this.Add("A8301", "8300");
            this.Add("A8701", "8700");
            this.Add("A8801", "8800");
            // Zengin照会
            this.Add("B3010", "Z110");
            // B codes follow no single formula: B3010 gives Z110, B5010 gives Z510 and B4110 gives
            // Z211. Each pairing must therefore be entered explicitly.
            this.Add("B5010", "Z510");
            this.Add("B3020", "Z120");
            this.Add("B5020", "Z520");
            this.Add("B3030", "Z130");
            this.Add("B3990", "Z199");
            this.Add("B4010", "Z210");
            this.Add("B4110", "Z211");
            this.Add("B6010", "Z610");
            this.Add("B6110", "Z611");
            this.Add("B4020", "Z220");
            this.Add("B4120", "Z221");
            this.Add("B4030", "Z230");
            this.Add("B4130", "Z231");
            this.Add("B4040", "Z240");
            this.Add("B4140", "Z241");
            this.Add("B4050", "Z250");
            this.Add("B4990", "Z299");
            // Zengin振込、決済
            this.Add("C1010", "RZ110");
            // Each C value is R followed by a Z value from the B group. For example, C1010 gives
            // RZ110 where B3010 gives Z110, and C1990 gives RZ199 where B3990 gives Z199.
            this.Add("C5010", "RZ510");
            this.Add("C1020", "RZ120");
            this.Add("C5020", "RZ520");
            this.Add("C1030", "RZ130");
            this.Add("C1990", "RZ199");
            // This entry and the next four store a string array, so code that casts the value
            // straight to string throws InvalidCastException for them.
            this.Add("C2010", new string[] { "RZ210", "RZ211" });
            this.Add("C6010", new string[] { "RZ610", "RZ611" });
            this.Add("C2020", new string[] { "RZ220", "RZ221" });
            this.Add("C2030", new string[] { "RZ230", "RZ231" });
            this.Add("C2040", new string[] { "RZ240", "RZ241" });
            this.Add("C2050", "RZ250");
            this.Add("C2990", "RZ299");
            // Common問い合わせ
            this.Add("D0100", "DL01");
            this.Add("D0200", "DL02");
        }
    }
}
