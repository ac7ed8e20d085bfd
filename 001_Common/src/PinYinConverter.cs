using System;
using System.Text;

namespace Common
{
    public static class PinYinConverter
    {
        private static readonly int[] quwei;
        private static readonly string[] chars;
        private static readonly string[] spacechars;
        private static readonly string[] spacepinyin;

        /// <summary>Gets first letter of a given string
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public static string GetFirst(char ch)
        {
            string s = Get(ch);
            // A null or empty result is returned as it is, so Substring never runs on an empty
            // string.
            if (string.IsNullOrEmpty(s)) return s;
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
            // Characters that have no pinyin add nothing, so the result can be shorter than the
            // input.
            if (string.IsNullOrEmpty(str)) return string.Empty;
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
            // Latin-1 characters, punctuation, separators and characters outside the CJK block
            // 4E00..9FA5 come back unchanged.
            if (ch <= 255)
                return ch.ToString();
            if (char.IsPunctuation(ch) || char.IsSeparator(ch))
                return ch.ToString();
            if (ch < 19968 || ch > 40869)
                return ch.ToString();

            // Code page 936 gives a two-byte code for a CJK ideograph; the two bytes are packed
            // into a negative int that the range checks and tables below compare against.
            byte[] buffer = Encoding.GetEncoding(936)
            .GetBytes(ch.ToString());
            // For example, bytes 0xB0 and 0xA1 give 176*256+161-65536 = -20319, the lowest code
            // this method converts.
            int u = buffer[0] * 256 + buffer[1] - 65536;
            if (u > 0 && u < 160)
                return ch.ToString();
            // Codes outside -20319..-2050 have no pinyin here, so the character comes back
            // unchanged.
            if (u > -2050 || u < -20319)
                return ch.ToString();

            // Codes up to -10247 are looked up in quwei, which is read as 12 rows of 33 ascending
            // start codes, each paired with a syllable in chars at the same index.
            if (u <= -10247)
            {
                // Rows are scanned from the highest down, so the first row whose start is not
                // above u holds the syllable, and its entries are then scanned from the top down.
                for (int i = 11; i >= 0; i--)
                {
                    int start = i * 33;
                    if (u >= quwei[start])
                    {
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

            // Codes above -10247 are found only by exact match in spacechars; a character not
            // listed there gives an empty string rather than itself.
            int index = Array.IndexOf(spacechars, ch.ToString());
            if (index != -1)
            {
                return spacepinyin[index];
            }
            return string.Empty;
        }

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
