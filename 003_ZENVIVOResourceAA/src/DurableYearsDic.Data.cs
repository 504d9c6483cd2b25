/*
 * Builds the statutory useful-life table as a flat list of DurableYearsDicItem rows, one per
 * category, kind, structure and detail. GetDurableYearsDic fills a new list on every call through
 * a local Add helper. Add stamps each (Details, Years) pair with the category, kind and structure
 * it was called with. The list order is therefore exactly the order of the Add calls, and of the
 * pairs within each call. Nothing is cached or shared between calls, and no row is checked for
 * duplicates or range; the years are taken as written.
 */
using System.Collections.Generic;

namespace ZENVIVO.Resource.AA
{
    /// <summary>
    /// 法定耐用年数表（減価償却資産の耐用年数等に関する省令 別表第一～第四の主な行）
    /// </summary>
    partial class DurableYearsDic
    {
        /// <summary>
        /// 耐用年数表を取得する（呼び出しごとに新しいリストを返す）
        /// </summary>
        public List<DurableYearsDicItem> GetDurableYearsDic()
        {
            // Rows of one Kind, and within it of one Structure, stand together, because the
            // helper's narrowing keeps the first row of each run.
            var dic = new List<DurableYearsDicItem>();
            // Add closes over dic, so it can only be declared after dic and only appends to it.
            // Through params, one call gives any number of detail rows for a structure, and a call
            // with no pairs would add nothing.
            void Add(KindCategory category, string kind, string structure, params (string Details, int Years)[] rows)
            {
                foreach (var row in rows)
                {
                    // Every item repeats its call's category, kind and structure strings. For
                    // example, the Add for 木造又は合成樹脂造のもの with five pairs yields five items that
                    // differ only in Details and DurableYears.
                    dic.Add(new DurableYearsDicItem { KindCategory = category, Kind = kind, Structure = structure, Details = row.Details, DurableYears = row.Years });
                }
            }

            // 別表第一
            Add(KindCategory.Buildings, "建物", "鉄骨鉄筋コンクリート造又は鉄筋コンクリート造のもの",
                ("事務所用のもの", 50), ("住宅用のもの", 47), ("飲食店用のもの（木造内装部分の面積が三割を超えるもの）", 34),
                ("飲食店用のもの（その他のもの）", 41), ("旅館用又はホテル用のもの（木造内装部分の面積が三割を超えるもの）", 31),
                ("旅館用又はホテル用のもの（その他のもの）", 39), ("店舗用のもの", 39), ("病院用のもの", 39),
                ("学校用又は体育館用のもの", 47), ("公衆浴場用のもの", 31), ("工場（作業場を含む。）用又は倉庫用のもの（その他のもの）", 38));
            // These two metal-building structures differ only by the frame thickness written
            // inside the Structure text, so telling them apart needs the full string, not a
            // prefix.
            Add(KindCategory.Buildings, "建物", "金属造のもの（骨格材の肉厚が四ミリメートルを超えるもの）",
                ("事務所用のもの", 38), ("店舗用又は住宅用のもの", 34), ("飲食店用のもの", 31),
                ("旅館用、ホテル用又は病院用のもの", 29), ("工場（作業場を含む。）用又は倉庫用のもの（その他のもの）", 31));
            Add(KindCategory.Buildings, "建物", "金属造のもの（骨格材の肉厚が三ミリメートル以下のもの）",
                ("事務所用のもの", 22), ("店舗用又は住宅用のもの", 19), ("工場（作業場を含む。）用又は倉庫用のもの（その他のもの）", 17));
            Add(KindCategory.Buildings, "建物", "木造又は合成樹脂造のもの",
                ("事務所用のもの", 24), ("店舗用又は住宅用のもの", 22), ("飲食店用のもの", 20),
                ("旅館用、ホテル用又は病院用のもの", 17), ("工場（作業場を含む。）用又は倉庫用のもの（その他のもの）", 15));
            Add(KindCategory.Buildings, "建物", "木骨モルタル造のもの",
                ("事務所用のもの", 22), ("店舗用又は住宅用のもの", 20), ("工場（作業場を含む。）用又は倉庫用のもの（その他のもの）", 14));
            // Here the Details describe build and roofing rather than use, so this run has no 事務所用
            // or 住宅用 row like the structures above it.
            Add(KindCategory.Buildings, "建物", "簡易建物",
                ("木製主要柱が十センチメートル角以下のもので、土居ぶき、杉皮ぶき、ルーフィングぶき又はトタンぶきのもの", 10),
                ("掘立造のもの及び仮設のもの", 7));

            // Many structures from here on end with a その他のもの row for assets not named before it.
            // Only the Details text carries that meaning; nothing in the code gives it priority
            // over the named rows.
            Add(KindCategory.BuildingAccessories, "建物附属設備", "電気設備（照明設備を含む。）", ("蓄電池電源設備", 6), ("その他のもの", 15));
            // An empty Details marks a structure with a single life for everything under it, so
            // there is no sub-division to choose.
            Add(KindCategory.BuildingAccessories, "建物附属設備", "給排水又は衛生設備及びガス設備", ("", 15));
            Add(KindCategory.BuildingAccessories, "建物附属設備", "冷房、暖房、通風又はボイラー設備",
                ("冷暖房設備（冷凍機の出力が二十二キロワット以下のもの）", 13), ("その他のもの", 15));
            Add(KindCategory.BuildingAccessories, "建物附属設備", "昇降機設備", ("エレベーター", 17), ("エスカレーター", 15));
            Add(KindCategory.BuildingAccessories, "建物附属設備", "消火、排煙又は災害報知設備及び格納式避難設備", ("", 8));
            Add(KindCategory.BuildingAccessories, "建物附属設備", "エヤーカーテン又はドアー自動開閉設備", ("", 12));
            Add(KindCategory.BuildingAccessories, "建物附属設備", "アーケード又は日よけ設備", ("主として金属製のもの", 15), ("その他のもの", 8));
            Add(KindCategory.BuildingAccessories, "建物附属設備", "店用簡易装備", ("", 3));
            Add(KindCategory.BuildingAccessories, "建物附属設備", "可動間仕切り", ("簡易なもの", 3), ("その他のもの", 15));
            // The catch-all structure is added after every named structure of its Kind, so it is
            // the last run of 建物附属設備.
            Add(KindCategory.BuildingAccessories, "建物附属設備", "前掲のもの以外のもの及び前掲の区分によらないもの",
                ("主として金属製のもの", 18), ("その他のもの", 10));

            Add(KindCategory.Structures, "構築物", "広告用のもの", ("金属造のもの", 20), ("その他のもの", 10));
            Add(KindCategory.Structures, "構築物", "緑化施設及び庭園", ("工場緑化施設", 7), ("その他の緑化施設及び庭園", 20));
            Add(KindCategory.Structures, "構築物", "舗装道路及び舗装路面",
                ("コンクリート敷、ブロック敷、れんが敷又は石敷のもの", 15), ("アスファルト敷又は木れんが敷のもの", 10), ("ビチューマルス敷のもの", 3));
            // The same structure text appears under 建物 above, so a Structure identifies a run only
            // together with its Kind.
            Add(KindCategory.Structures, "構築物", "鉄骨鉄筋コンクリート造又は鉄筋コンクリート造のもの（前掲のものを除く。）",
                ("水道用ダム", 80), ("トンネル", 75), ("橋", 60),
                ("岸壁、さん橋、防壁（爆発物用のものを除く。）、堤防、防波堤、塔、やぐら、上水道、水そう及び用水用ダム", 50),
                ("下水道、煙突及び焼却炉", 35), ("高架道路、製塩用ちんでん池、飼育場及びへい", 30), ("その他のもの", 60));
            Add(KindCategory.Structures, "構築物", "金属造のもの（前掲のものを除く。）",
                ("橋（はね上げ橋を除く。）", 45), ("露天式立体駐車設備", 15), ("その他のもの", 45));

            // Tonnage limits exist only inside the Details text: 漁船 of 500 tons or more gives 12,
            // and under 500 gives 9. Nothing here parses them, so choosing a row by tonnage is
            // left to the caller.
            Add(KindCategory.Ship, "船舶", "船舶法第四条から第十九条までの適用を受ける鋼船",
                ("漁船（総トン数が五百トン以上のもの）", 12), ("漁船（総トン数が五百トン未満のもの）", 9),
                ("油そう船（総トン数が二千トン以上のもの）", 13), ("油そう船（総トン数が二千トン未満のもの）", 11), ("薬品そう船", 10),
                ("その他のもの（総トン数が二千トン以上のもの）", 15), ("その他のもの（しゅんせつ船及び砂利採取船）", 10),
                ("その他のもの（カーフェリー）", 11), ("その他のもの（その他のもの）", 14));
            Add(KindCategory.Ship, "船舶", "船舶法第四条から第十九条までの適用を受ける木船", ("漁船", 8), ("その他のもの", 10));
            Add(KindCategory.Ship, "船舶", "船舶法第四条から第十九条までの適用を受ける軽合金船（他の項に掲げるものを除く。）", ("", 9));
            Add(KindCategory.Ship, "船舶", "船舶法第四条から第十九条までの適用を受ける強化プラスチック船", ("", 7));
            // その他のもの is a Structure here and again under 航空機, so this string repeats across kinds
            // and means nothing without the Kind.
            Add(KindCategory.Ship, "船舶", "その他のもの",
                ("鋼船（しゅんせつ船及び砂利採取船）", 7), ("鋼船（ひき船）", 10), ("鋼船（その他のもの）", 12),
                ("木船（動力漁船及びひき船）", 6), ("その他のもの（モーターボート及びとう載漁船）", 4), ("その他のもの（その他のもの）", 5));

            Add(KindCategory.Aircraft, "航空機", "飛行機",
                ("主として金属製のもの（最大離陸重量が百三十トンを超えるもの）", 10),
                ("主として金属製のもの（最大離陸重量が百三十トン以下のもので、五・七トンを超えるもの）", 8),
                ("主として金属製のもの（最大離陸重量が五・七トン以下のもの）", 5), ("その他のもの", 5));
            Add(KindCategory.Aircraft, "航空機", "その他のもの", ("ヘリコプター及びグライダー", 5), ("その他のもの", 5));

            Add(KindCategory.Vehicles, "車両及び運搬具", "鉄道用又は軌道用車両（架空索道用搬器を含む。）",
                ("電気又は蒸気機関車", 18), ("電車", 13), ("内燃動車（制御車及び附随車を含む。）", 11));
            Add(KindCategory.Vehicles, "車両及び運搬具", "特殊自動車",
                ("消防車、救急車、レントゲン車、散水車、放送宣伝車、移動無線車及びチップ製造車", 5), ("モータースイーパー及び除雪車", 4),
                ("タンク車、じんかい車、し尿車、寝台車、霊きゅう車、トラックミキサー、レッカーその他特殊車体を架装したもの（小型車）", 3),
                ("タンク車、じんかい車、し尿車、寝台車、霊きゅう車、トラックミキサー、レッカーその他特殊車体を架装したもの（その他のもの）", 4));
            // A 小型車 row appears here with 3 years and again under the next structure with 4. For
            // the same kind of vehicle, the structure decides which value applies.
            Add(KindCategory.Vehicles, "車両及び運搬具", "運送事業用、貸自動車業用又は自動車教習所用の車両及び運搬具",
                ("自動車（小型車）", 3), ("自動車（大型乗用車）", 5), ("自動車（その他のもの）", 4), ("乗合自動車", 5), ("自転車及びリヤカー", 2));
            Add(KindCategory.Vehicles, "車両及び運搬具", "前掲のもの以外のもの",
                ("自動車（小型車（総排気量が〇・六六リットル以下のもの））", 4), ("貨物自動車（ダンプ式のもの）", 4), ("貨物自動車（その他のもの）", 5),
                ("報道通信用のもの", 5), ("その他の自動車", 6), ("二輪又は三輪自動車", 3), ("自転車", 2), ("フォークリフト", 4));

            Add(KindCategory.Tools, "工具", "測定工具及び検査工具（電気又は電子を利用するものを含む。）", ("", 5));
            Add(KindCategory.Tools, "工具", "治具及び取付工具", ("", 3));
            Add(KindCategory.Tools, "工具", "ロール", ("金属圧延用のもの", 4), ("なつ染ロール、粉砕ロール、混練ロールその他のもの", 3));
            Add(KindCategory.Tools, "工具", "型（型枠を含む。）、鍛圧工具及び打抜工具",
                ("プレスその他の金属加工用金型、合成樹脂、ゴム又はガラス成型用金型及び鋳造用型", 2), ("その他のもの", 3));
            Add(KindCategory.Tools, "工具", "切削工具", ("", 2));
            Add(KindCategory.Tools, "工具", "前掲の区分によらないもの", ("その他の主として金属製のもの", 8), ("その他のもの", 4));

            // Rows split by material, such as 主として金属製 or その他, are separate items with their own
            // years. For example, 事務机 gives 15 for metal against 8 for the rest.
            Add(KindCategory.EquipmentAndFixtures, "器具及び備品", "家具、電気機器、ガス機器及び家庭用品（他の項に掲げるものを除く。）",
                ("事務机、事務いす及びキャビネット（主として金属製のもの）", 15), ("事務机、事務いす及びキャビネット（その他のもの）", 8),
                ("応接セット（接客業用のもの）", 5), ("応接セット（その他のもの）", 8), ("ベッド", 8),
                ("ラジオ、テレビジョン、テープレコーダーその他の音響機器", 5), ("冷房用又は暖房用機器", 6),
                ("電気冷蔵庫、電気洗濯機その他これらに類する電気又はガス機器", 6), ("食事又はちゅう房用品（陶磁器製又はガラス製のもの）", 2));
            // A personal computer (non-server) gets 4, while every other 電子計算機 gets 5; the split
            // exists only in the two Details strings.
            Add(KindCategory.EquipmentAndFixtures, "器具及び備品", "事務機器及び通信機器",
                ("電子計算機（パーソナルコンピュータ（サーバー用のものを除く。））", 4), ("電子計算機（その他のもの）", 5),
                ("複写機、計算機（電子計算機を除く。）、金銭登録機、タイムレコーダーその他これらに類するもの", 5),
                ("テレタイプライター及びファクシミリ", 5), ("インターホーン及び放送用設備", 6),
                ("電話設備その他の通信機器（デジタル構内交換設備及びデジタルボタン電話設備）", 6), ("電話設備その他の通信機器（その他のもの）", 10));
            Add(KindCategory.EquipmentAndFixtures, "器具及び備品", "時計、試験機器及び測定機器", ("時計", 10), ("度量衡器", 5), ("試験又は測定機器", 5));
            Add(KindCategory.EquipmentAndFixtures, "器具及び備品", "光学機器及び写真製作機器", ("カメラ、映画撮影機、映写機及び望遠鏡", 5));
            Add(KindCategory.EquipmentAndFixtures, "器具及び備品", "看板及び広告器具", ("看板、ネオンサイン及び気球", 3), ("マネキン人形及び模型", 2));
            Add(KindCategory.EquipmentAndFixtures, "器具及び備品", "容器及び金庫", ("金庫（手さげ金庫）", 5), ("金庫（その他のもの）", 20));
            Add(KindCategory.EquipmentAndFixtures, "器具及び備品", "医療機器",
                ("手術機器", 5), ("歯科診療用ユニット", 7), ("光学検査機器（ファイバースコープ）", 6));
            Add(KindCategory.EquipmentAndFixtures, "器具及び備品", "前掲のもの以外のもの",
                ("楽器", 5), ("自動販売機（手動のものを含む。）", 5), ("無人駐車管理装置", 5));

            // 別表第二
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "食料品製造業用設備", ("", 10));
            // All 別表第二 rows share the single Kind 機械及び装置, with the industry as Structure and the
            // equipment, where split, as Details.
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "印刷業又は印刷関連業用設備",
                ("デジタル印刷システム設備", 4), ("製本業用設備", 7), ("その他の設備", 10));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "金属製品製造業用設備",
                ("金属被覆及び彫刻業又は打はく及び金属製ネームプレート製造業用設備", 6), ("その他の設備", 10));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "生産用機械器具製造業用設備", ("金属加工機械製造設備", 9), ("その他の設備", 12));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "電子部品、デバイス又は電子回路製造業用設備",
                ("フラットパネルディスプレイ、半導体集積回路又は半導体素子製造設備", 5), ("その他の設備", 8));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "輸送用機械器具製造業用設備", ("", 9));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "農業用設備", ("", 7));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "総合工事業用設備", ("", 6));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "道路貨物運送業用設備", ("", 12));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "倉庫業用設備", ("", 12));
            // This structure has one named row and no その他 row, so it yields a single item that
            // covers only that detail.
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "その他の小売業用設備", ("ガソリン又は液化石油ガススタンド設備", 8));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "宿泊業用設備", ("", 10));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "飲食店業用設備", ("", 8));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "洗濯業、理容業、美容業又は浴場業用設備", ("", 13));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "自動車整備業用設備", ("", 15));
            Add(KindCategory.MachineryAndEquipment, "機械及び装置", "前掲の機械及び装置以外のもの並びに前掲の区分によらないもの",
                ("機械式駐車設備", 10), ("ブルドーザー、パワーショベルその他の自走式作業用機械設備", 8),
                ("その他の設備（主として金属製のもの）", 17), ("その他の設備（その他のもの）", 8));

            // 別表第四
            Add(KindCategory.Biological, "生物", "牛", ("繁殖用（役肉用牛）", 6), ("繁殖用（乳用牛）", 4), ("種付用", 4), ("その他用", 6));
            Add(KindCategory.Biological, "生物", "馬", ("繁殖用", 6), ("種付用", 6), ("競走用", 4), ("その他用", 8));
            Add(KindCategory.Biological, "生物", "豚", ("", 3));
            // Within one fruit tree, a named variety and その他 carry different years, e.g. 温州みかん 28
            // against 30 for the rest.
            Add(KindCategory.Biological, "生物", "かんきつ樹", ("温州みかん", 28), ("その他", 30));
            Add(KindCategory.Biological, "生物", "りんご樹", ("わい化りんご", 20), ("その他", 29));
            Add(KindCategory.Biological, "生物", "ぶどう樹", ("温室ぶどう", 12), ("その他", 15));
            Add(KindCategory.Biological, "生物", "なし樹", ("", 26));
            Add(KindCategory.Biological, "生物", "桃樹", ("", 15));
            Add(KindCategory.Biological, "生物", "くり樹", ("", 25));
            Add(KindCategory.Biological, "生物", "かき樹", ("", 36));
            // This is the last 別表第四 row. The intangible rows added next follow it, so the list
            // runs 別表第一, 第二, 第四, 第三 by table number.
            Add(KindCategory.Biological, "生物", "茶樹", ("", 34));

            // 別表第三
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "漁業権", ("", 10));
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "ダム使用権", ("", 55));
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "水利権", ("", 20));
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "特許権", ("", 8));
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "実用新案権", ("", 5));
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "意匠権", ("", 7));
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "商標権", ("", 10));
            // ソフトウエア is the only intangible kind here with two detail rows; every other one
            // carries a single row with an empty Details.
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "ソフトウエア", ("複写して販売するための原本", 3), ("その他のもの", 5));
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "営業権", ("", 5));
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "専用側線利用権", ("", 30));
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "電気ガス供給施設利用権", ("", 15));
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "水道施設利用権", ("", 15));
            Add(KindCategory.IntangibleFixedAsset, "無形固定資産", "電気通信施設利用権", ("", 20));

            return dic;
        }
    }
}
