/*
 * Tests Language.GetMsg. Before the first call, the fixture saves en_us as the chosen language and
 * writes two user .lang files, then records the loaded language and two texts. The tests switch
 * PublicConfig.Language and expect several behaviours. Built-in texts are returned, and a missing
 * key or an unknown language falls back to zh_cn. An unknown key gives empty text, and user files
 * replace known keys and add languages. A zh_cn.lang file is also expected to appear in the
 * folder.
 */
using System;
using System.IO;
using System.Text;
using Common;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Language loads once in a process, so the folder, the user files and the saved choice are
    /// arranged here before its first call.
    /// </summary>
    public class LanguageFixture
    {
        /// <summary>
        /// A GUID-named folder keeps runs apart.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "lang-" + Guid.NewGuid().ToString("N"));
        public readonly string FirstLanguage, FirstText, OverlaidText;

        public LanguageFixture()
        {
            Directory.CreateDirectory(Dir);
            PublicConfig.LanguageDir = Dir;
            PublicConfig.LanguageSaveFile = Path.Combine(Dir, "choice.txt");
            File.WriteAllText(PublicConfig.LanguageSaveFile, "en_us", Encoding.UTF8);
            // The file name is upper case, EN_US.lang, yet it is expected to overlay en_us. Its
            // 003_search replaces the built-in text, while its no_such_key still reads as empty.
            File.WriteAllText(Path.Combine(Dir, "EN_US.lang"), "{\"003_search\":\"Find\",\"no_such_key\":\"x\"}", Encoding.UTF8);
            // The JSON text one\\ntwo decodes to a literal backslash followed by n, which GetMsg
            // is expected to turn into Environment.NewLine.
            File.WriteAllText(Path.Combine(Dir, "xx_yy.lang"), "{\"003_search\":\"one\\\\ntwo\"}", Encoding.UTF8);
            // This first call triggers loading, so FirstLanguage shows the language that the saved
            // choice selected.
            FirstText = Language.GetMsg("004_replace");
            FirstLanguage = PublicConfig.Language;
            OverlaidText = Language.GetMsg("003_search");
        }
    }

    public class LanguageTests : IClassFixture<LanguageFixture>
    {
        private readonly LanguageFixture fixture;

        public LanguageTests(LanguageFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void GetMsgGivesTheTextOfTheChosenLanguage()
        {
            PublicConfig.Language = "zh_cn";
            Assert.Equal("查找", Language.GetMsg("003_search"));
        }

        [Fact]
        public void SavedChoiceSelectsABuiltInLanguage()
        {
            Assert.Equal("en_us", fixture.FirstLanguage);
            Assert.Equal("Replace", fixture.FirstText);
        }

        [Fact]
        public void MissingKeyOrUnknownLanguageFallsBackToZhCn()
        {
            // ja_jp is expected to have its own words_ui text, but 004_replace falls back to the
            // zh_cn text. An unknown language such as qq_qq falls back completely.
            PublicConfig.Language = "ja_jp";
            Assert.Equal("ユーザーインターフェース", Language.GetMsg("words_ui"));
            Assert.Equal("替换", Language.GetMsg("004_replace"));
            PublicConfig.Language = "qq_qq";
            Assert.Equal("替换", Language.GetMsg("004_replace"));
            Assert.Equal("", Language.GetMsg("no_such_key"));
        }

        [Fact]
        public void UserFilesReplaceKnownKeysAndAddLanguages()
        {
            Assert.Equal("Find", fixture.OverlaidText);
            PublicConfig.Language = "en_us";
            Assert.Equal("", Language.GetMsg("no_such_key"));
            PublicConfig.Language = "xx_yy";
            Assert.Equal("one" + Environment.NewLine + "two", Language.GetMsg("003_search"));
            Assert.Contains("查找", File.ReadAllText(Path.Combine(fixture.Dir, "zh_cn.lang")));
        }
    }
}
