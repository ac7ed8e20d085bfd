/*
 * Exercises static application state. History keeps a newest-first key list and a key-to-value
 * map, writing both to the JSON files named in PublicConfig. DownListInfo tracks download tasks by
 * Pinfo and records changes only while Start is true. Desktop adds and removes a desktop shortcut,
 * and PublicVar collections work without setup. Each test points PublicConfig at files in a
 * temporary folder, and because all this state is static, parallel test runs are disabled for the
 * assembly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Mode;
using Xunit;

namespace Tests
{
    public class StateTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder.
        /// </summary>
        private readonly string dir = TempDir.Create();

        [Fact]
        public void AddHistoryKeepsEachKeyOnceNewestFirstAndWritesBothFiles()
        {
            PublicConfig.HistoryPath = Path.Combine(dir, "h.json");
            PublicConfig.HistoryListPath = Path.Combine(dir, "hl.json");
            // History lives in static fields, so it is cleared first to drop entries from earlier
            // tests.
            History.DeleteAllHistory();
            History.AddHistory(1, "a", "x");
            History.AddHistory(2, "a", "y");
            // The key is the text followed by the number, so re-adding 1/"a" moves "a1" back to
            // the front and replaces "x" with "z".
            History.AddHistory(1, "a", "z");
            Assert.Equal(new[] { "a1", "a2" }, PublicVar.HistoryList);
            Assert.Equal("z", PublicVar.Histroy["a1"]);
            Assert.Equal(PublicVar.HistoryList, JsonToDictionary.JsonToObject<List<string>>(File.ReadAllText(PublicConfig.HistoryListPath)));
            Assert.Equal("z", JsonToDictionary.JsonToObject<Dictionary<string, string>>(File.ReadAllText(PublicConfig.HistoryPath))["a1"]);

            History.DeleteHistory("a1");
            Assert.Equal(new[] { "a2" }, JsonToDictionary.JsonToObject<List<string>>(File.ReadAllText(PublicConfig.HistoryListPath)));
            History.DeleteAllHistory();
            Assert.Equal("{}", File.ReadAllText(PublicConfig.HistoryPath));
        }

        [Fact]
        public void AddHistoryDropsTheOldestPastOneHundred()
        {
            PublicConfig.HistoryPath = Path.Combine(dir, "h.json");
            PublicConfig.HistoryListPath = Path.Combine(dir, "hl.json");
            History.DeleteAllHistory();
            // This adds 101 entries, "t0" through "t100", and "t0" is the one dropped.
            for (int av = 0; av <= 100; av++) History.AddHistory(av, "t", "v");
            Assert.Equal(100, PublicVar.HistoryList.Count);
            Assert.Equal("t100", PublicVar.HistoryList[0]);
            Assert.False(PublicVar.Histroy.ContainsKey("t0"));
            History.DeleteAllHistory();
        }

        private static JJDownInfo Task(int av)
        {
            // Two calls with the same av build separate objects, which DownListInfo still treats
            // as one task.
            return new JJDownInfo { Pinfo = new BiliPInfo { Av = av, Cid = av * 10, P = 1, Name = "n", PName = "p", Type = DownType.Mp4 } };
        }

        [Fact]
        public void DownListInfoKeepsTasksByPinfoAndWritesEachChange()
        {
            PublicConfig.DownInfoPath = Path.Combine(dir, "down.json");
            // While Start is false, Set neither records the task nor writes the file.
            DownListInfo.Start = false;
            DownListInfo.Set(Task(1));
            Assert.Empty(DownListInfo.DownListInfoList);
            Assert.False(File.Exists(PublicConfig.DownInfoPath));

            DownListInfo.Start = true;
            DownListInfo.Set(Task(1));
            DownListInfo.Set(Task(2));
            JJDownInfo again = Task(1);
            // A task with a matching Pinfo replaces the stored one and keeps its place at index 0.
            DownListInfo.Set(again);
            Assert.Equal(2, DownListInfo.DownListInfoList.Count);
            Assert.Same(again, DownListInfo.DownListInfoList[0]);

            DownListInfo.Del(Task(1));
            List<JJDownInfo> saved = JsonToDictionary.JsonToObject<List<JJDownInfo>>(File.ReadAllText(PublicConfig.DownInfoPath));
            Assert.Equal(2, saved.Single().Pinfo.Av);

            DownListInfo.Start = false;
            // Del is ignored while Start is false, so task 2 stays.
            DownListInfo.Del(Task(2));
            Assert.Single(DownListInfo.DownListInfoList);
            DownListInfo.Start = true;
            DownListInfo.Del(Task(2));
            // The list is empty now, so reading it loads the file again.
            File.WriteAllText(PublicConfig.DownInfoPath, JsonToDictionary.ObjectToJson(new[] { Task(3) }));
            Assert.Equal(3, DownListInfo.DownListInfoList.Single().Pinfo.Av);
            DownListInfo.Start = false;
        }

        [Fact]
        public void DesktopShortcutIsCreatedAndRemoved()
        {
            string desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            Directory.CreateDirectory(desktop);
            int before = Directory.GetFiles(desktop, "*.lnk").Length;
            new Desktop().CreateShortCut();
            string[] shortcuts = Directory.GetFiles(desktop, "*.lnk");
            Assert.Equal(before + 1, shortcuts.Length);
            // The new shortcut's file text must contain WindowStyle=1.
            Assert.Contains(shortcuts, s => File.ReadAllText(s).Contains("WindowStyle=1"));
            new Desktop().RemoveShortCut();
            Assert.Equal(before, Directory.GetFiles(desktop, "*.lnk").Length);
        }

        [Fact]
        public void PublicVarCollectionsAreReadyOnFirstUse()
        {
            // Each collection is used with no setup, which shows it is created on first access.
            // TaskList is cleared afterwards so later tests see it empty.
            PublicVar.TaskList.Add(Task(1));
            PublicVar.DownloadingTaskProgress["k"] = 1;
            Assert.NotNull(PublicVar.UserInfo);
            Assert.Empty(PublicVar.ADList);
            PublicVar.TaskList.Clear();
        }
    }
}
