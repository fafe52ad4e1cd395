/*
 * Checks that a first start writes the default saves at once and loads scene 1 only after time
 * passes.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LoadingTests
    {
        [Fact]
        public void FirstStartWritesTheDefaultsAndLoadsTheGame()
        {
            // A German system language saves Language 2; the defaults are present before any wait,
            // while the "[scene 1 loaded]" line appears only after one second.
            using var game = GameRun.Fresh(SystemLanguage.German);
            Assert.Equal(1, PlayerPrefs.GetInt("IsFirstPlay"));
            Assert.Equal(1, PlayerPrefs.GetInt("Level"));
            Assert.Equal(new[] { 0 }, PlayerPrefsX.GetIntArray("BowUnlocked"));
            Assert.Equal(-1, PlayerPrefs.GetInt("CurOutfit"));
            Assert.Equal(0, ObscuredPrefs.GetInt("Gold"));
            Assert.Equal(2, PlayerPrefs.GetInt("Language"));
            Assert.DoesNotContain("[scene 1 loaded]", game.Output);

            game.Do("wait 1");

            Assert.Contains("[scene 1 loaded]", game.Output);
        }
    }
}
