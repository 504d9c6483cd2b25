/*
 * Builds a Hashtable from eight-digit Zengin result codes to four-digit strings. Each value fits
 * the two-pairs-of-digits pattern in BlockDataUtilities.ConvertClientResultCd, whose first pair
 * becomes the error code and second pair the processing result code, so 1902 splits into 19 and
 * 02. Several keys share a value, so the table can't be inverted. A code not listed, such as
 * 17020402, is simply absent; it is not mapped to a default.
 */
namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
    /// <summary>
    /// 全銀返却コードのマッピングを格納するクラスです。
    /// </summary>
    class ZenginResultCdMapper : System.Collections.Hashtable
    {
        /// <summary>
        /// 本クラスのインスタンスを初期化します。
        /// </summary>
        public ZenginResultCdMapper()
        {
            this.Add("00000000", "0000");
            this.Add("10000013", "0001");
            // 13207002 maps to 1104, which the pattern split turns into error code 11 and result
            // code 04.
            this.Add("13207002", "1104");

            // Values are a fixed list rather than computed from the key, as 14000000 giving 1102
            // and 14000001 giving 1101 show.
            this.Add("14000000", "1102");
            this.Add("14000001", "1101");
            this.Add("14000002", "1103");
            this.Add("14000003", "1902");
            this.Add("14000004", "1901");
            this.Add("14000005", "1905");
            this.Add("14000006", "1906");
            this.Add("14000007", "1907");
            this.Add("14002001", "1201");

            // Values may repeat while keys may not. 1201 here matches 14002001, 1102 appears for
            // three keys, and 1304, 1306, 1308, 1998 and 1202 appear for two keys each.
            this.Add("14003001", "1201");
            // Keys ending in 999 map to values ending in 99: 14000999 gives 1999, 17009999 gives
            // 1599, 17019999 gives 1699, 17029999 gives 1799 and 17039999 gives 1899.
            this.Add("14000999", "1999");
            this.Add("16000001", "1240");
            this.Add("16000002", "1304");
            this.Add("16000003", "1310");
            this.Add("16000004", "1301");
            this.Add("16000005", "1303");
            this.Add("16000006", "1305");
            this.Add("16000007", "1307");
            this.Add("16000008", "1309");
            this.Add("16000009", "1306");
            this.Add("16000010", "1308");
            this.Add("16000011", "1998");
            this.Add("16000012", "1102");
            this.Add("16001002", "1202");
            this.Add("16001003", "1207");
            this.Add("16002001", "1209");
            this.Add("16002002", "1210");
            this.Add("16002003", "1211");
            this.Add("16002004", "1212");
            this.Add("16002005", "1213");
            this.Add("16002006", "1214");
            
            this.Add("16003001", "1216");
            this.Add("16003002", "1217");
            this.Add("16003003", "1218");
            this.Add("16003004", "1219");
            this.Add("16003005", "1220");
            this.Add("16003006", "1221");
            this.Add("16003007", "1222");
            this.Add("16003008", "1223");
            this.Add("16003009", "1224");
            this.Add("16003010", "1225");
            this.Add("16003011", "1226");
            this.Add("16003012", "1227");
            this.Add("16003013", "1230");
            this.Add("16003014", "1231");
            this.Add("16003015", "1232");
            this.Add("16003016", "1233");
            this.Add("16003017", "1234");
            this.Add("16003018", "1235");
            this.Add("16003019", "1236");
            this.Add("16003020", "1237");
            this.Add("16003021", "1239");
            
            // This group reuses several values of the 160 group; for example, 16700009 and
            // 16000009 both give 1306.
            this.Add("16700001", "1102");
            this.Add("16700005", "1304");
            this.Add("16700006", "1908");
            this.Add("16700009", "1306");
            this.Add("16700010", "1308");
            this.Add("16700011", "1998");
            this.Add("16701001", "1202");
            this.Add("16701002", "1203");
            this.Add("17000001", "1501");
            this.Add("17000002", "1502");
            this.Add("17009999", "1599");
            // From 17010101 the values climb by one per entry, from 1601 up to 1624 at 17010322.
            // The keys jump from 0101 to 0201 to 0301 before counting up, so an added key in this
            // run needs its value chosen by hand.
            this.Add("17010101", "1601");
            this.Add("17010201", "1602");
            this.Add("17010301", "1603");
            this.Add("17010302", "1604");
            this.Add("17010303", "1605");
            this.Add("17010304", "1606");
            this.Add("17010305", "1607");
            this.Add("17010306", "1608");
            this.Add("17010307", "1609");
            this.Add("17010308", "1610");
            this.Add("17010309", "1611");
            this.Add("17010310", "1612");
            this.Add("17010311", "1613");
            this.Add("17010312", "1614");
            this.Add("17010313", "1615");
            this.Add("17010314", "1616");
            this.Add("17010315", "1617");
            this.Add("17010316", "1618");
            this.Add("17010317", "1619");
            this.Add("17010318", "1620");
            this.Add("17010319", "1621");
            this.Add("17010320", "1622");
            this.Add("17010321", "1623");
            this.Add("17010322", "1624");
            this.Add("17019999", "1699");
            // Values run from 1701 to 1731 in entry order, but the keys skip 17020402, 17020419 to
            // 17020421, 17020425 and 17020508 to 17020509. The value can't be worked out from the
            // key's last digits.
            this.Add("17020400", "1701");
            this.Add("17020401", "1702");
            this.Add("17020403", "1703");
            this.Add("17020404", "1704");
            this.Add("17020405", "1705");
            this.Add("17020406", "1706");
            this.Add("17020407", "1707");
            this.Add("17020408", "1708");
            this.Add("17020409", "1709");
            this.Add("17020410", "1710");
            this.Add("17020411", "1711");
            this.Add("17020412", "1712");
            this.Add("17020413", "1713");
            this.Add("17020414", "1714");
            this.Add("17020415", "1715");
            this.Add("17020416", "1716");
            this.Add("17020417", "1717");
            this.Add("17020418", "1718");
            this.Add("17020422", "1719");
            this.Add("17020423", "1720");
            this.Add("17020424", "1721");
            this.Add("17020426", "1722");
            this.Add("17020500", "1723");
            this.Add("17020501", "1724");
            this.Add("17020502", "1725");
            this.Add("17020503", "1726");
            this.Add("17020504", "1727");
            this.Add("17020505", "1728");
            this.Add("17020506", "1729");
            this.Add("17020507", "1730");
            this.Add("17020510", "1731");
            this.Add("17029999", "1799");
            // This last group starts at 17030002 with 1802; there is no entry for 17030001.
            this.Add("17030002", "1802");
            this.Add("17030003", "1803");
            this.Add("17030004", "1804");
            this.Add("17030005", "1805");
            this.Add("17030006", "1806");
            this.Add("17039999", "1899");
        }
    }
}
