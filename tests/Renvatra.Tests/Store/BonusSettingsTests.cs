using Autofac;
using BRITEVEX.Shared.API.Bonus;
using Renvatra.Stubs.Server;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Store
{
    // The bonuses' settings as a machine's level-up popup asks for them (LevelUpPopupComponent: the mega bonus's top
    // prize), read from the game server's plain answer.
    [Collection("Android device")]
    public class BonusSettingsTests : LobbyShell
    {
        [Fact]
        public void The_mega_bonus_settings_give_the_top_prize_of_the_players_level()
        {
            LoadTheLobby();
            _host.Server.PlayerOf(UserId).Level = 4;

            var settings = Run(() => _lobby.Resolve<BonusApi>().GetBonusSettings(BonusType.MegaBonus));

            Assert.Equal(GameServer.MaxMegaBonus(4), settings[BonusType.MegaBonus].totalMaxMegaBonusValue);
        }
    }
}
