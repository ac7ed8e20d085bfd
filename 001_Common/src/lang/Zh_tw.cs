/*
 * Holds one lookup table from string keys to Traditional Chinese display text. The table is built
 * once, when the class is first touched, and is then read by key. The class has no methods, so
 * callers index the shared dictionary directly.
 */
using System.Collections.Generic;

namespace Common.lang
{
    /// <summary>
    /// Because the class is static, the table exists once per application domain and there is no
    /// instance state. Nothing in the class changes the table after the initializer has run.
    /// </summary>
    public static class Zh_tw
    {
        /// <summary>
        /// The collection initializer calls Add for each pair, so every key must stay unique.
        /// Adding a second "fish.big" would throw ArgumentException during type initialization, and
        /// any first access would then fail with TypeInitializationException. Keys use the default
        /// ordinal, case-sensitive comparer, so Default["fish.start"] returns "開始" but "Fish.start"
        /// finds nothing. Reading a missing key through the indexer throws KeyNotFoundException,
        /// while TryGetValue returns false. Dotted prefixes such as "fish." and "index." are only
        /// part of the key text, and undotted keys such as "goldPig777" or "鳥" are matched the same
        /// way.
        /// </summary>
        public static Dictionary<string, string> Default = new Dictionary<string, string>() {{"fish.big", "大魚"},
                {"fish.rebate", "元寶"},
                {"fish.title", "魚機"},
                {"fish.extra", "匯豐"},
                {"fish.gifts", "禮金"},
                {"fish.small", "小魚"},
                {"fish.newcard", "新領"},
                {"fish.rebate2", "其它"},
                {"fish.start", "開始"},
                {"fish.download", "Flash下載"},
                {"fish.bankinfo", "匯款資料"},
                {"fish.rewards", "派彩異常"},
                {"fish.balance", "餘額查詢"},
                {"fish.upbank", "線上存款"},
                {"fish.withrub", "線上取款"},
                {"fish.hisway", "線上查帳"},
                {"fish.test", "試玩"},
                {"fish.download2", "FLASH下載"},
                {"fish.bank", "銀行資訊"},
                {"fish.bet", "遊戲規則"},
                {"fish.reward", "娛樂城規則"},
                {"fish.privacy", "免責條款"},
                {"fish.use", "會員條款"},
                {"fish.news", "最新訊息"},
                {"fish.video", "線上直播"},
                {"fish.readnews", "最新消息"},
                {"fish.g28", "捕魚遊戲"},
                {"fish.chg", "幸運色蝶"},
                {"fish.got", "打到金蟾"},
                {"fish.fruit", "Fruit X"},
                {"fish.maha", "神偷劫寶"},
                {"fish.jjmj", "金將軍"},
                {"fish.hash", "BINGO"},
                {"fish.chgp", "餘額轉換"},
                {"fish.slot", "金豬水果機"},
                {"fish.pac", "貪食蛇"},
                {"fish.arpw", "龍舟4"},
                {"fish.arkw", "大力水手"},
                {"fish.arfk", "狂野叢林"},
                {"fish.ardk", "雷神"},
                {"fish.gcm", "捉青蛙"},
                {"fish.hmtw", "聚寶盆"},
                {"fish.four", "財神捕魚4"},
                {"fish.rule3", "醫者仁心"},
                {"fish.rule4", "如何參予娛樂城"},
                {"fish.rule5", "娛樂城相關名詞解釋"},
                {"fish.mhky", "金鴨查加奈"},
                {"fish.spin", "牛牛派對"},
                {"fish.titan", "Titan"},
                {"index.AviaBoxMutedMsg", "你的瀏覽器目前處於靜音狀態"},
                {"index.joinBtn", "立即體驗"},
                {"index.serviceLink", "在線客服"},
                {"index.watchAll", "所有遊戲 >>"},
                {"index.bannerKeyword", "所有遊戲"},
                {"index.winTotalUnit", "元"},
                {"index.programEvent", "娛樂城優惠"},
                {"index.achievement", "成就殿堂"},
                {"error.global", "哎呀！出事啦！"},
                {"error.back", "回到首頁"},
                {"fish.chghxai4d", "獎多金多瑞士六合彩"},
                {"fish.ardf88", "馬到功成"},
                {"fish.hgolem", "龍諾葛魯姆"},
                {"fish.n7pp", "888派派對"},
                {"fish.tgbf", "金鴨查奇拉"},
                {"鳥", "鳥"},
                {"index.adviceForSlotPlayer", "反應時間很快的玩家才適合玩此遊戲."},
                {"index.adviceForFishPlayer", "想要贏取彩金的玩家才適合玩此遊戲."},
                {"goldPig777", "金豬777"},
                {"jackelpotFruit777", "傑克776老虎機"},
                {"fish.gcm70", "抓蛙話你知"},
                {"fish.crm", "紅毛丹"},
                {"fish.spmj2", "三國捕魚"},
                {"fish.newgame", "新遊戲"},
                {"fish.spmj", "神將捕魚"},
                {"fish.rtmj", "紅太陽捕魚"},
                {"highlight", "突顯字體"},
                {"fish.jmh2", "金魚捕魚2"},
                {"fish.ffod", "森林舞會"},
                {"index.videoNoSupport", "您的瀏覽器目前不能使用視訊遊戲功能，敬請見諒！"},
                {"gfCrazy777", "瘋狂777"},
                {"gfGoldWillImmortal", "黃金永存"},
                {"fish.tarw", "聚寶盆水鬼"},
                {"error.phoneAD", "很抱歉，目前手機端不支持該廣告，請通過在線客服告知IP和廣告，以後不再出現！"},
                {"bingo75IQuery.msg1", "下注金額錯誤，下注區域不存在。"},
                {"gfCrazy7772", "狂野777"},
                {"luckyWheelOfFortune", "命運的輪盤"},
                {"blockBusterTikets", "神奇刮刮樂"},
                {"fish.hvm", "神奇佛珠"},
                {"tigerGenData", "兩岸賭王"},
                {"threeDimensionsOfTikets", "金錢樹"},
                {"jackelpotFruit777NoHistory", "傑克776"},
                {"zbkal", "大力士KINGKALI"},
                {"xyjk", "西遊捕魚"},
                {"gift.submit", "提交"},
                {"index.aboutUs", "關於我們"}};
    }
}
