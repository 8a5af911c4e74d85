using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Shared.API.UserInfo;
using Xunit;

namespace Renvatra.Tests.SharedApi
{
    // The user's level as the slots' balance components move it: a spin's answer sets it (level 5, 150 of 100..200 xp),
    // the experience a spin adds moves the progress the top panel's experience bar reads, and the bar is told.
    public class UserInfoServiceTests
    {
        [Fact]
        public void AddExperience_AfterSpinAnswer_MovesProgressAndRaisesProgressChanged()
        {
            IUserInfoService userInfo = new UserInfoService(null, null, null);
            userInfo.UpdateStateFromSpinResponse(new UserStatus
            {
                Level = 5, Experience = 150, PrevLevelExperience = 100, NextLevelExperience = 200, NextLevelReward = 700
            });
            var changes = 0;
            userInfo.ProgressChanged += () => changes++;

            userInfo.AddExperience(25);

            Assert.Equal(5, userInfo.UserLevel);
            Assert.Equal(0.75f, userInfo.Progress, 3);
            Assert.Equal("25", userInfo.XpToNextLevel);
            Assert.Equal("175", userInfo.Experience);
            Assert.Equal(1, changes);
        }
    }
}
