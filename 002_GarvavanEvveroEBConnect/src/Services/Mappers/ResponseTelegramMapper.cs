/*
 * Builds a Hashtable that maps each six-digit request telegram code to a string array of response
 * codes. Callers get back an object that must be cast to string[], even for the single-element
 * entry under 000100. Apart from the shared 100xxx codes in the 1xxxxx groups and the 300xxx codes
 * under 301110, every listed response shares the first three digits of its key.
 */
namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
    /// <summary>
    /// 依頼電文種別から返却電文種別判別のためのマッピング定義を格納するクラスです。
    /// </summary>
    class ResponseTelegramMapper : System.Collections.Hashtable
    {
        /// <summary>
        /// 本クラスのインスタンスを初期化します。
        /// </summary>
        public ResponseTelegramMapper()
        {
            // 依頼返却
            this.Add("101110", new string[] { "101210", "101211", "100290", "100291" });
            // Neighbouring entries differ in detail: 101120 lists 100200 where 101110 lists
            // 100291. Each array is kept as written rather than derived from its key.
            this.Add("101120", new string[] { "101210", "101211", "100200", "100290" });
            // 振込返却
            this.Add("102110", new string[] { "102210", "102211", "100290", "100291" });
            this.Add("102120", new string[] { "102210", "102211", "100200", "100290" });
            // 他行口座名確認返却
            this.Add("103110", new string[] { "103210", "100290", "100291" });
            this.Add("103120", new string[] { "103220", "100290", "100291", "100292" });
            // 103130 lists only shared 100xxx codes and no 103xxx response, as 105130 does.
            this.Add("103130", new string[] { "100200", "100290" });
            // 照会返却
            this.Add("104110", new string[] { "104210", "104211", "100290", "100291" });
            this.Add("104120", new string[] { "104210", "104211", "100200", "100290" });
            // 依頼データ受信返却
            this.Add("105110", new string[] { "105210", "100290", "100291" });
            this.Add("105120", new string[] { "105220", "100290", "100291" });
            this.Add("105130", new string[] { "100200", "100290" });
            // 依頼データ識別コード付与電文
            this.Add("106110", new string[] { "106210", "106211", "100290", "100291" });
            this.Add("106120", new string[] { "106210", "106211", "100200", "100290" });
            // 総合振込
            this.Add("201110", new string[] { "201210", "201290" });
            this.Add("201120", new string[] { "201220", "201230", "201290" });
            this.Add("201130", new string[] { "201220", "201290", "201291" });
            // Keys are matched as whole strings, so 201100 and 201110 are unrelated entries
            // despite their shared prefix.
            this.Add("201100", new string[] { "201200", "201290" });
            // 文書スタイル可変伝送
            this.Add("202110", new string[] { "202210", "202211", "202200", "202290" });
            this.Add("202100", new string[] { "202200", "202290" });
            // 全銀伝送1次
            this.Add("300110", new string[] { "300210", "300290" });
            this.Add("301110", new string[] { "300210", "300290" });
            // 全銀伝送2次
            this.Add("300120", new string[] { "300220", "300290" });
            this.Add("000100", new string[] { "000200" });
        }
    }
}
