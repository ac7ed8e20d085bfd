/*
 * Keeps a most-recent-first history of values in two shared stores: a key-to-value dictionary and
 * an ordered list of keys. AddHistory and both delete methods change the two stores together and
 * then call SaveHistory, so both JSON files on disk match memory after each change. AddHistory and
 * SaveHistory swallow every exception, so failures there are silent.
 */
using Common.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Common
{
    public static class History
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddHistory(int av, string type, string value)
        {
            try
            {
                // The key combines type and av, so adding the same pair again overwrites the
                // stored value instead of creating a second entry.
                string key = String.Format(Resources.HistoryKeyFormat, type, av);
                if (PublicVar.Histroy.ContainsKey(key))
                {
                    PublicVar.Histroy[key] = value;
                }
                else
                {
                    PublicVar.Histroy.Add(key, value);
                }
                // Removing every copy before inserting at index 0 keeps each key at most once in
                // the list, with the newest first.
                while (PublicVar.HistoryList.Remove(key))
                {
                }
                PublicVar.HistoryList.Insert(0, key);
                if (PublicVar.HistoryList.Contains(value)) PublicVar.HistoryList.Remove(value);
                // Only one entry is trimmed per call, so the cap holds only while each call adds
                // at most one new key; the oldest key, at the end, is dropped from both stores.
                if (PublicVar.HistoryList.Count > 100)
                {
                    string Last = PublicVar.HistoryList[PublicVar.HistoryList.Count - 1];
                    PublicVar.HistoryList.Remove(Last);
                    PublicVar.Histroy.Remove(Last);
                }
                History.SaveHistory();
            }
            catch (Exception)
            {
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteAllHistory()
        {
            PublicVar.Histroy.Clear();
            PublicVar.HistoryList.Clear();
            History.SaveHistory();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteHistory(string Key)
        {
            PublicVar.Histroy.Remove(Key);
            PublicVar.HistoryList.Remove(Key);
            History.SaveHistory();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveHistory()
        {
            try
            {
                // If the first write throws, the list file is not written either, and the catch
                // leaves the two files out of step.
                string json = JsonToDictionary.ObjectToJson(PublicVar.Histroy);
                System.IO.File.WriteAllText(PublicConfig.HistoryPath, json, Encoding.UTF8);
                json = JsonToDictionary.ObjectToJson(PublicVar.HistoryList);
                System.IO.File.WriteAllText(PublicConfig.HistoryListPath, json, Encoding.UTF8);
            }
            catch (Exception)
            {
            }
        }
    }
}
