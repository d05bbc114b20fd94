/*
 * Checks a started game's language service. Before a language is chosen, strings come back
 * untranslated. Switching raises OnLanguageChange and translates plain, context-keyed and
 * formatted strings from the shipped catalog. The chosen language is still in effect after a
 * second startGame.
 */
using Xunit;

namespace Game.Tests
{
    public class LangTests : TestWorld
    {
        [Fact]
        public void changingLanguageTranslatesFromShippedCatalog()
        {
            var lang = startGame().game.lang;
            bool changed = false;
            lang.OnLanguageChange += () => changed = true;
            // Before any setLanguage call, a key comes back as it was given.
            Assert.Equal(StringTable.CONFIRM, lang._(StringTable.CONFIRM));

            lang.setLanguage("en-US");

            Assert.True(changed);
            Assert.Equal("Confirm", lang._(StringTable.CONFIRM));
            Assert.Equal("Attack", lang._p("游戏日志名", "攻击"));
            Assert.Equal("Ann's room", lang._("{0}的房间", "Ann"));
            // A string with no catalog entry falls back to itself.
            Assert.Equal("没有译文", lang._("没有译文"));
        }

        [Fact]
        public void chosenLanguageOutlivesRestartAndSourceComesFirst()
        {
            // The second startGame must pick up the language saved by the first one.
            startGame().game.lang.setLanguage("en-US");
            var lang = startGame().game.lang;
            Assert.Equal("en-US", lang.getLanguage());
            Assert.Equal(new[] { "SOURCE", "zh-CN", "en-US" }, lang.getLanguagesWithSource());
            Assert.Equal("en", lang.getLanguageShortCode("en-US"));
            lang.setLanguage("zh-CN");
            Assert.Equal("{0}的房间", lang._("{0}的房间"));
            Assert.Equal("Ann的房间", lang._("{0}的房间", "Ann"));
        }
    }
}
