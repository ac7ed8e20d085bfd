/*
 * Returns translated UI strings from per-language tables keyed by a lowercase language name. The
 * static constructor registers the built-in tables and sets IsInit. The first GetMsg call then
 * runs AddLanguageList, which reads the saved language choice, merges language files from the
 * language directory into the tables, and writes the zh_cn table out as a file. Lookups fall back
 * to the zh_cn table, and a key found in no table yields an empty string.
 */
using Common.lang;
using Common.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace Common
{
    public static class Language
    {
        private static Dictionary<string, string> Zh_cn;
        private static Dictionary<string, string> En_us;
        private static Dictionary<string, string> Zh_hk;
        private static Dictionary<string, string> Ja_jp;
        private static Dictionary<string, string> Zh_tw;
        private static Dictionary<string, Dictionary<string, string>> Tables;
        private static bool IsInit;

        /// <summary>
        /// Get the translated string
        /// </summary>
        /// <param name="Key">
        /// Key Of Languages Wants To Show
        /// <para>if isn't key,return empty string.</para>
        /// </param>
        /// <returns>The Translated String</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMsg(string Key)
        {
            try
            {
                // IsInit is cleared at the start of AddLanguageList, so loading runs once even if
                // it fails part way.
                if (IsInit) AddLanguageList();
                // An unknown configured language falls back to zh_cn for every key.
                if (!Tables.ContainsKey(PublicConfig.Language))
                {
                    return Tables[Resources.lang__zh_cn][Key].Replace(Resources.Backslash_n, Environment.NewLine);
                }
                if (Tables[PublicConfig.Language].ContainsKey(Key)) return Tables[PublicConfig.Language][Key].Replace(Resources.Backslash_n, Environment.NewLine);
                // If the key is also missing from zh_cn, the indexer throws and the catch below
                // returns String.Empty.
                return Tables[Resources.lang__zh_cn][Key].Replace(Resources.Backslash_n, Environment.NewLine);
            }
            catch
            {
            }
            return String.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddLanguageList()
        {
            try
            {
                IsInit = false;
                // The saved choice overrides PublicConfig.Language before any lookup uses it.
                if (System.IO.File.Exists(PublicConfig.LanguageSaveFile)) PublicConfig.Language = System.IO.File.ReadAllText(PublicConfig.LanguageSaveFile, Encoding.UTF8);
                DirectoryInfo directoryInfo = new DirectoryInfo(PublicConfig.LanguageDir);
                // A newly created directory has no files, so on that run nothing is merged and no
                // zh_cn file is written.
                if (directoryInfo.Exists == false)
                {
                    directoryInfo.Create();
                }
                else
                {
                    foreach (var item in directoryInfo.GetFiles())
                    {
                        if (item.Extension.ToLower() != Resources.lang) continue;
                        // The file named by Resources.lang__en_us__txt is skipped, so the en_us
                        // table is never changed from disk.
                        if (item.Name == Resources.lang__en_us__txt) continue;
                        try
                        {
                            string Name = item.Name.Replace(item.Extension, String.Empty).ToLower();
                            string Json = System.IO.File.ReadAllText(item.FullName, Encoding.UTF8);
                            // For a built-in language, only keys the table already has are
                            // overwritten, and new keys in the file are ignored. A file for an
                            // unknown language adds its whole table, which GetMsg can use once
                            // PublicConfig.Language names it.
                            if (Tables.ContainsKey(Name))
                            {
                                Dictionary<string, string> userTable = JsonToDictionary.JsonToObject<Dictionary<string, string>>(Json);
                                foreach (var v in userTable.Keys)
                                {
                                    if (!Tables[Name].ContainsKey(v)) continue;
                                    Tables[Name][v] = userTable[v];
                                }
                            }
                            else Tables.Add(Name, JsonToDictionary.JsonToObject<Dictionary<string, string>>(Json));
                        }
                        catch
                        {
                        }
                    }
                    // Only the zh_cn table is written. It goes to the language directory as zh_cn
                    // plus the Resources.lang extension, with NewLine replaced by the
                    // Resources.Backslash_n_Backslash_r_Backslash_n token.
                    foreach (var item in Tables.Keys)
                    {
                        if (item != Resources.lang__zh_cn) continue;
                        string Json = JsonToDictionary.ObjectToJson(Tables[item]);
                        Json = Json.Replace(Environment.NewLine, Resources.Backslash_n_Backslash_r_Backslash_n);
                        System.IO.File.WriteAllText(PublicConfig.LanguageDir + Resources.Slash + item + Resources.lang, Json, Encoding.UTF8);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Setting IsInit true here defers disk loading until the first GetMsg call rather than
        /// doing it at type initialization.
        /// </summary>
        static Language()
        {
            Zh_cn = Common.lang.Zh_cn.Default;
            En_us = Common.lang.En_us.Default;
            Zh_hk = Common.lang.Zh_hk.Default;
            Ja_jp = Common.lang.Ja_jp.Default;
            Zh_tw = Common.lang.Zh_tw.Default;
            Tables = new Dictionary<string, Dictionary<string, string>>
            {
                {Resources.lang__zh_cn    ,Zh_cn  } ,
                {Resources.lang__zh_hk    ,Zh_hk  } ,
                {Resources.lang__zh_tw    ,Zh_tw  } ,
                {Resources.lang__en_us    ,En_us  } ,
                {Resources.lang__ja_jp    ,Ja_jp }
            };
            IsInit = true;
        }
    }
}
