/*
 * Checks that PinYinConverter.Get gives each Chinese character as a capitalised syllable and
 * GetFirst gives its first letter, that punctuation, spaces, Latin letters and digits pass through
 * unchanged, that a level-two character converts only when listed, and that null or empty input
 * gives an empty string.
 */
using Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class PinYinConverterTests
    {
        [Fact]
        public void GetGivesSyllablesOfChineseAndKeepsOtherText()
        {
            Assert.Equal("ZhongGuo", PinYinConverter.Get("中国"));
            Assert.Equal("ZG", PinYinConverter.GetFirst("中国"));
            // 啊 and 昨 open the first and last syllables; 炒 ends the first row of quwei and 车 opens the second.
            Assert.Equal("A, Zuo ChaoChe-x1", PinYinConverter.Get("啊, 昨 炒车-x1"));
            Assert.Equal("AZCC-x1", PinYinConverter.GetFirst("啊昨炒车-x1"));
        }

        [Fact]
        public void LevelTwoCharactersComeFromTheListOnly()
        {
            Assert.Equal("BoQu", PinYinConverter.Get("亳衢"));
            // 丌 has no entry, so it is dropped rather than kept as other text is.
            Assert.Equal("", PinYinConverter.Get("丌"));
            Assert.Equal("", PinYinConverter.GetFirst("丌"));
        }

        [Fact]
        public void NullAndEmptyGiveEmpty()
        {
            Assert.Equal("", PinYinConverter.Get((string)null));
            Assert.Equal("", PinYinConverter.Get(""));
            Assert.Equal("", PinYinConverter.GetFirst((string)null));
        }
    }
}
