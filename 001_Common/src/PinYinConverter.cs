/*
 * Converts Chinese characters to romanized syllables by encoding each one with code page 936 and
 * looking up the resulting two-byte code in sorted tables. The static constructor fills four
 * parallel arrays once. Get(char) does the lookup, Get(string) joins the per-character results,
 * and the GetFirst overloads keep only the first letter of each result. Characters outside the
 * handled ranges come back unchanged. Handled characters with no table entry yield an empty
 * string, so the output can be shorter than the input.
 */
using System;
using System.Text;

namespace Common
{
    public static class PinYinConverter
    {
        /// <summary>
        /// Codes in ascending order where each syllable's block begins; entry j pairs with
        /// chars[j], and the lookup depends on this order because it scans backward for the last
        /// start that is not above the code.
        /// </summary>
        private static readonly int[] quwei;
        /// <summary>
        /// Syllable for each quwei position, so it must keep the same length and order as quwei.
        /// </summary>
        private static readonly string[] chars;
        /// <summary>
        /// Matched by exact one-character string; entry k is read as spacepinyin[k], so both arrays
        /// must stay aligned, and Array.IndexOf returns only the first match if a character
        /// repeats.
        /// </summary>
        private static readonly string[] spacechars;
        private static readonly string[] spacepinyin;

        /// <summary>
        /// GB2312 一级汉字按拼音排序：quwei 为每个音节开始处的编码，chars 为同一位置的音节；
        /// spacechars 与 spacepinyin 为地名、姓氏中常见的二级汉字及其拼音
        /// </summary>
        static PinYinConverter()
        {
            // Get(char) reads this table as rows of 33 entries (start = i * 33, last = start + 32)
            // with i running from 11 down to 0, so the table length has to match those loop
            // bounds.
            quwei = new int[]
            {
                -20319, -20317, -20304, -20295, -20292, -20283, -20265, -20257, -20242, -20230, -20051, -20036, -20032, -20026, -20002, -19990, -19986, -19982, -19976, -19805, -19786, -19775, -19774, -19763, -19756, -19751, -19746, -19741, -19739, -19728, -19725, -19715, -19540,
                -19531, -19525, -19515, -19500, -19484, -19479, -19467, -19289, -19288, -19281, -19275, -19270, -19263, -19261, -19249, -19243, -19242, -19238, -19235, -19227, -19224, -19218, -19213, -19038, -19023, -19018, -19006, -19003, -18996, -18977, -18961, -18952, -18783,
                -18774, -18773, -18763, -18756, -18741, -18735, -18731, -18722, -18710, -18697, -18696, -18526, -18518, -18501, -18490, -18478, -18463, -18448, -18447, -18446, -18239, -18237, -18231, -18220, -18211, -18201, -18184, -18183, -18181, -18012, -17997, -17988, -17970,
                -17964, -17961, -17950, -17947, -17931, -17928, -17922, -17759, -17752, -17733, -17730, -17721, -17703, -17701, -17697, -17692, -17683, -17676, -17496, -17487, -17482, -17468, -17454, -17433, -17427, -17417, -17202, -17185, -16983, -16970, -16942, -16915, -16734,
                -16708, -16706, -16689, -16664, -16657, -16647, -16474, -16470, -16465, -16459, -16452, -16448, -16433, -16429, -16427, -16423, -16419, -16412, -16407, -16403, -16401, -16393, -16220, -16216, -16212, -16205, -16202, -16187, -16180, -16171, -16169, -16158, -16155,
                -15959, -15958, -15944, -15933, -15920, -15915, -15903, -15889, -15878, -15707, -15701, -15681, -15667, -15661, -15659, -15652, -15640, -15631, -15625, -15454, -15448, -15436, -15435, -15419, -15416, -15408, -15394, -15385, -15377, -15375, -15369, -15363, -15362,
                -15183, -15180, -15165, -15158, -15153, -15150, -15149, -15144, -15143, -15141, -15140, -15139, -15128, -15121, -15119, -15117, -15110, -15109, -14941, -14937, -14933, -14929, -14928, -14926, -14922, -14921, -14914, -14908, -14902, -14894, -14889, -14882, -14873,
                -14871, -14857, -14678, -14674, -14670, -14668, -14663, -14654, -14646, -14645, -14630, -14594, -14429, -14407, -14399, -14384, -14379, -14368, -14355, -14353, -14345, -14170, -14159, -14151, -14149, -14145, -14140, -14137, -14135, -14125, -14123, -14122, -14112,
                -14109, -14099, -14097, -14094, -14092, -14090, -14087, -14083, -13917, -13914, -13910, -13907, -13906, -13905, -13896, -13894, -13878, -13870, -13859, -13847, -13831, -13658, -13611, -13601, -13406, -13404, -13400, -13398, -13395, -13391, -13387, -13383, -13367,
                -13359, -13355, -13343, -13340, -13329, -13326, -13318, -13147, -13138, -13120, -13107, -13096, -13095, -13091, -13076, -13068, -13063, -13060, -12888, -12875, -12871, -12860, -12858, -12852, -12849, -12838, -12831, -12829, -12812, -12802, -12607, -12597, -12594,
                -12585, -12556, -12359, -12346, -12320, -12300, -12120, -12099, -12089, -12074, -12067, -12058, -12039, -11867, -11861, -11847, -11831, -11798, -11781, -11604, -11589, -11536, -11358, -11340, -11339, -11324, -11304, -11097, -11077, -11067, -11055, -11052, -11045,
                -11041, -11038, -11024, -11020, -11019, -11018, -11014, -10838, -10832, -10815, -10800, -10790, -10780, -10764, -10587, -10544, -10533, -10519, -10331, -10329, -10328, -10322, -10315, -10309, -10307, -10296, -10281, -10274, -10270, -10262, -10260, -10256, -10254,
            };
            chars = new string[]
            {
                "A", "Ai", "An", "Ang", "Ao", "Ba", "Bai", "Ban", "Bang", "Bao", "Bei", "Ben", "Beng", "Bi", "Bian", "Biao", "Bie", "Bin", "Bing", "Bo", "Bu", "Ca", "Cai", "Can", "Cang", "Cao", "Ce", "Ceng", "Cha", "Chai", "Chan", "Chang", "Chao",
                "Che", "Chen", "Cheng", "Chi", "Chong", "Chou", "Chu", "Chuai", "Chuan", "Chuang", "Chui", "Chun", "Chuo", "Ci", "Cong", "Cou", "Cu", "Cuan", "Cui", "Cun", "Cuo", "Da", "Dai", "Dan", "Dang", "Dao", "De", "Deng", "Di", "Dian", "Diao", "Die", "Ding",
                "Diu", "Dong", "Dou", "Du", "Duan", "Dui", "Dun", "Duo", "E", "En", "Er", "Fa", "Fan", "Fang", "Fei", "Fen", "Feng", "Fo", "Fou", "Fu", "Ga", "Gai", "Gan", "Gang", "Gao", "Ge", "Gei", "Gen", "Geng", "Gong", "Gou", "Gu", "Gua",
                "Guai", "Guan", "Guang", "Gui", "Gun", "Guo", "Ha", "Hai", "Han", "Hang", "Hao", "He", "Hei", "Hen", "Heng", "Hong", "Hou", "Hu", "Hua", "Huai", "Huan", "Huang", "Hui", "Hun", "Huo", "Ji", "Jia", "Jian", "Jiang", "Jiao", "Jie", "Jin", "Jing",
                "Jiong", "Jiu", "Ju", "Juan", "Jue", "Jun", "Ka", "Kai", "Kan", "Kang", "Kao", "Ke", "Ken", "Keng", "Kong", "Kou", "Ku", "Kua", "Kuai", "Kuan", "Kuang", "Kui", "Kun", "Kuo", "La", "Lai", "Lan", "Lang", "Lao", "Le", "Lei", "Leng", "Li",
                "Lia", "Lian", "Liang", "Liao", "Lie", "Lin", "Ling", "Liu", "Long", "Lou", "Lu", "Lv", "Luan", "Lve", "Lun", "Luo", "Ma", "Mai", "Man", "Mang", "Mao", "Me", "Mei", "Men", "Meng", "Mi", "Mian", "Miao", "Mie", "Min", "Ming", "Miu", "Mo",
                "Mou", "Mu", "Na", "Nai", "Nan", "Nang", "Nao", "Ne", "Nei", "Nen", "Neng", "Ni", "Nian", "Niang", "Niao", "Nie", "Nin", "Ning", "Niu", "Nong", "Nu", "Nuan", "Nve", "Nuo", "O", "Ou", "Pa", "Pai", "Pan", "Pang", "Pao", "Pei", "Pen",
                "Peng", "Pi", "Pian", "Piao", "Pie", "Pin", "Ping", "Po", "Pou", "Pu", "Qi", "Qia", "Qian", "Qiang", "Qiao", "Qie", "Qin", "Qing", "Qiong", "Qiu", "Qu", "Quan", "Que", "Qun", "Ran", "Rang", "Rao", "Re", "Ren", "Reng", "Ri", "Rong", "Rou",
                "Ru", "Ruan", "Rui", "Run", "Ruo", "Sa", "Sai", "San", "Sang", "Sao", "Se", "Sen", "Seng", "Sha", "Shai", "Shan", "Shang", "Shao", "She", "Shen", "Sheng", "Shi", "Shou", "Shu", "Shua", "Shuai", "Shuan", "Shuang", "Shui", "Shun", "Shuo", "Si", "Song",
                "Sou", "Su", "Suan", "Sui", "Sun", "Suo", "Ta", "Tai", "Tan", "Tang", "Tao", "Te", "Teng", "Ti", "Tian", "Tiao", "Tie", "Ting", "Tong", "Tou", "Tu", "Tuan", "Tui", "Tun", "Tuo", "Wa", "Wai", "Wan", "Wang", "Wei", "Wen", "Weng", "Wo",
                "Wu", "Xi", "Xia", "Xian", "Xiang", "Xiao", "Xie", "Xin", "Xing", "Xiong", "Xiu", "Xu", "Xuan", "Xue", "Xun", "Ya", "Yan", "Yang", "Yao", "Ye", "Yi", "Yin", "Ying", "Yo", "Yong", "You", "Yu", "Yuan", "Yue", "Yun", "Za", "Zai", "Zan",
                "Zang", "Zao", "Ze", "Zei", "Zen", "Zeng", "Zha", "Zhai", "Zhan", "Zhang", "Zhao", "Zhe", "Zhen", "Zheng", "Zhi", "Zhong", "Zhou", "Zhu", "Zhua", "Zhuai", "Zhuan", "Zhuang", "Zhui", "Zhun", "Zhuo", "Zi", "Zong", "Zou", "Zu", "Zuan", "Zui", "Zun", "Zuo",
            };
            spacechars = new string[]
            {
                "亳", "衢", "婺", "泸", "濮", "邳", "鄞", "鄱", "儋", "岢", "崂", "嵊", "浔", "漯", "莒", "邗", "郓", "郯",
                "阆", "黟", "歙", "邕", "佘", "阚", "芮", "邝", "岑", "逯", "郗", "蒯", "谯", "鄢", "昝", "笪", "亓", "仝",
                "邴", "訾", "嵇", "宓", "缪", "郦", "闫", "晏", "臧", "汴", "洮", "沅", "淇", "溧", "邛", "郫", "郏", "荥",
            };
            spacepinyin = new string[]
            {
                "Bo", "Qu", "Wu", "Lu", "Pu", "Pi", "Yin", "Po", "Dan", "Ke", "Lao", "Sheng", "Xun", "Luo", "Ju", "Han", "Yun", "Tan",
                "Lang", "Yi", "She", "Yong", "She", "Kan", "Rui", "Kuang", "Cen", "Lu", "Xi", "Kuai", "Qiao", "Yan", "Zan", "Da", "Qi", "Tong",
                "Bing", "Zi", "Ji", "Mi", "Miao", "Li", "Yan", "Yan", "Zang", "Bian", "Tao", "Yuan", "Qi", "Li", "Qiong", "Pi", "Jia", "Xing",
            };
        }

        /// <summary>Gets first letter of a given string
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public static string GetFirst(char ch)
        {
            string s = Get(ch);
            // Null or empty results pass straight through, because Substring(0, 1) would throw on
            // an empty string.
            if (string.IsNullOrEmpty(s)) return s;
            // For a syllable such as "Zhang" only "Z" is kept; a character returned unchanged is
            // already one character long, so it comes back whole.
            s = s.Substring(0, 1);
            return s;
        }

        /// <summary>
        /// Gets the first pinyin letter of a given string
        /// </summary>
        /// <param name="str"></param>
        /// <returns>String containing the converted first letters</returns>
        public static string GetFirst(string str)
        {
            // Null and empty input both give an empty string, not null.
            if (string.IsNullOrEmpty(str)) return string.Empty;
            // Each slot holds the first letter for the character at the same position; characters
            // whose lookup is empty add nothing when the slots are joined.
            string[] ss = new string[str.Length];
            char[] c = str.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                char cc = c[i];
                ss[i] = GetFirst(cc);
            }
            string s = string.Empty;
            foreach (string hz in ss)
                s += hz;
            return s;
        }

        /// <summary>Gets the pinyin of a given character</summary>
        /// <param name="ch"></param>
        /// <returns></returns>     
        public static string Get(char ch)
        {
            // Codes up to 255 are returned unchanged and never reach the encoder.
            if (ch <= 255)
                return ch.ToString();
            // Punctuation and separators above 255 are also returned unchanged.
            if (char.IsPunctuation(ch) || char.IsSeparator(ch))
                return ch.ToString();
            // Outside this code-point range the character is returned as it is, without any table
            // lookup.
            if (ch < 19968 || ch > 40869)
                return ch.ToString();

            // GetEncoding(936) needs code page support on the running platform; on .NET Core that
            // means registering CodePagesEncodingProvider first, otherwise the call throws.
            byte[] buffer = Encoding.GetEncoding(936)
            .GetBytes(ch.ToString());
            // Combines the two bytes big-endian and subtracts 65536, so a lead byte of 128 or more
            // gives a negative value: for bytes 0xB0 0xA1 the result is 176 * 256 + 161 - 65536 =
            // -20319, which is the first quwei entry.
            int u = buffer[0] * 256 + buffer[1] - 65536;
            if (u > 0 && u < 160)
                return ch.ToString();
            // Codes above -2050 or below the first table entry are returned unchanged.
            if (u > -2050 || u < -20319)
                return ch.ToString();

            // Codes at or below -10247 use the ascending quwei table; codes from there up to -2050
            // fall through to the spacechars list.
            if (u <= -10247)
            {
                // Rows are tried from the last one down, and the first row whose opening code is
                // at or below u holds u's block. For example, u = -20300 skips rows 1 to 11
                // because quwei[33] = -19531 is greater. It matches row 0 since -20319 <= -20300,
                // and the inner scan then stops at j = 2 (-20304 <= -20300, -20295 is not) and
                // returns "An".
                for (int i = 11; i >= 0; i--)
                {
                    int start = i * 33;
                    if (u >= quwei[start])
                    {
                        // Walks the row from its end back to its start and returns the syllable of
                        // the last entry that is not above u.
                        for (int j = start + 32; j >= start; j--)
                        {
                            if (quwei[j] <= u)
                            {
                                return chars[j];
                            }
                        }
                        return string.Empty;
                    }
                }
                return string.Empty;
            }

            // In this range the match is by the character itself rather than by its code, and
            // characters not in the list yield an empty string.
            int index = Array.IndexOf(spacechars, ch.ToString());
            if (index != -1)
            {
                return spacepinyin[index];
            }
            return string.Empty;
        }

        /// <summary>
        /// Appends each character's result in order. The capacity of ten per character only
        /// presizes the builder, and characters whose lookup is empty make the output shorter.
        /// </summary>
        public static string Get(string str)
        {
            if (string.IsNullOrEmpty(str)) return string.Empty;
            char[] c = str.ToCharArray();
            StringBuilder ss = new StringBuilder(c.Length * 10);
            for (int i = 0; i < c.Length; i++)
            {
                char cc = c[i];
                ss.Append(Get(cc));
            }
            return ss.ToString();
        }
    }
}
