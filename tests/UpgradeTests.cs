using Xunit;

namespace Tests
{
    public class UpgradeTests
    {
        [Fact]
        public void LevelStopsAtSixAndSurvivesANewStart()
        {
            using var game = GameRun.Fresh();
            game.Do("wait 1");
            for (int i = 0; i < 8; i++) UpgradeManager.instance.UpgradeBow(2);
            UpgradeManager.instance.UpgradeOutfit(4);
            Assert.Equal(6, UpgradeManager.instance.bowLevel[2]);

            game.Restart();
            game.Do("wait 1");

            Assert.Equal(6, UpgradeManager.instance.bowLevel[2]);
            Assert.Equal(1, UpgradeManager.instance.outfitLevel[4]);
            Assert.Equal(0, UpgradeManager.instance.bowLevel[3]);
        }
    }
}
