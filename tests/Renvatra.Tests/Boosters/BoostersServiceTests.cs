/*
 * Tests BoostersService's local booster state. AddBooster makes a booster active with its
 * multiplier, and a second purchase of the same type extends the booster already held. A booster
 * whose time has run out stops being active until ShowExpired removes it. SetBoosters replaces
 * what is held with the server's entries and leaves out the ones that carry an error code. Each
 * test makes its own service, and the game timer's default pulser is set once per process, before
 * the first service is made.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Payments;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Models;
using Evtero;
using Xunit;

namespace Renvatra.Tests.Boosters
{
    public class BoostersServiceTests
    {
        /// <summary>
        /// A pulser that raises nothing; it only gives GameTimer the default pulser it needs, so
        /// booster times are read as they stand.
        /// </summary>
        private sealed class Pulse : IFramePulse
        {
            public event Action<float> FramePulsate = delegate { };
        }

        private static BoostersService NewService()
        {
            // The default pulser is static and outlives a test, so it is set only when no earlier
            // test has set it.
            if (GameTimer.DefaultPulser == null)
                GameTimer.SetDefaultPulser(new Pulse());
            return new BoostersService();
        }

        /// <summary>
        /// One server entry for a booster, as SetBoosters takes it; every entry made here has 3 as
        /// its level's last digit.
        /// </summary>
        private static BoosterInfo Info(BoosterTypes type, double multiplier, long seconds, int errorCode = 0)
        {
            return new BoosterInfo { skuId = type, errorCode = errorCode, additionalData = new AdditionalData { multiplier = multiplier, timeToFinish = seconds, levelLastDigit = 3 } };
        }

        [Fact]
        public void A_bought_booster_is_active_with_its_multiplier_and_a_second_purchase_adds_its_time()
        {
            var service = NewService();
            int changes = 0;
            service.Boosters.ItemsChanged += () => changes++;
            // The multiplier before any purchase, checked later to differ from the bought
            // booster's 3.
            double offered = service.LevelBlastMultiplier;

            service.AddBooster(BoosterTypes.LevelBlast, 3, 3600, 7);
            var booster = service.Boosters.Get<LevelBlastBooster>();
            // The same type bought again goes into the booster already held rather than a new one.
            service.AddBooster(BoosterTypes.LevelBlast, 3, 3600, 7);

            Assert.True(service.IsLevelBlastActive);
            Assert.False(service.IsBonanzaActive);
            Assert.Equal(3, service.LevelBlastMultiplier);
            Assert.NotEqual(offered, service.LevelBlastMultiplier);
            Assert.Same(booster, service.Boosters.Get<LevelBlastBooster>());
            Assert.Equal(7, booster.LastDigit);
            // Two purchases of 3600 seconds give 7200; the lower bound leaves ten seconds for the
            // time the test itself takes.
            Assert.InRange(booster.LeftTime, 7190, 7200);
            // One ItemsChanged for each AddBooster, the second one included even though it adds no
            // item.
            Assert.Equal(2, changes);
        }

        [Fact]
        public async Task A_booster_expires_at_its_time_and_ShowExpired_drops_it()
        {
            var service = NewService();
            service.AddBooster(BoosterTypes.WhiteWedgeBonanza, 4, 2, 0); // whole seconds left: 1 now, 0 after a second
            Assert.True(service.IsBonanzaActive);
            Assert.Equal(4, service.BonanzaMultiplier);

            // Past the first second, so the whole seconds left reach 0.
            Thread.Sleep(1100);
            Assert.False(service.IsBonanzaActive);
            // Counting starts after the expiry, so only the removal by ShowExpired is counted.
            int changes = 0;
            service.Boosters.ItemsChanged += () => changes++;
            await service.ShowExpired(null);

            Assert.Empty(service.Boosters);
            Assert.Equal(1, changes);
            // With the booster gone, the Bonanza multiplier no longer reads 4.
            Assert.NotEqual(4, service.BonanzaMultiplier);
        }

        [Fact]
        public void What_the_server_sends_replaces_the_state_skipping_failed_entries()
        {
            var service = NewService();
            // A Bonanza held before the server's state arrives, so its absence afterwards shows
            // SetBoosters replaced rather than merged.
            service.AddBooster(BoosterTypes.WhiteWedgeBonanza, 4, 3600, 0);
            var sent = new BoostersDto
            {
                { "27", Info(BoosterTypes.LevelBlast, 5, 600) },
                { "26", Info(BoosterTypes.WhiteWedgeBonanza, 6, 600, errorCode: 1) },
            };

            service.SetBoosters(sent, true);

            Assert.True(service.IsLevelBlastActive);
            Assert.Equal(5, service.LevelBlastMultiplier);
            Assert.False(service.IsBonanzaActive);
            // Neither the Bonanza held before nor the failed entry from the server is left.
            Assert.Null(service.Boosters.Get<BonanzaBooster>());
        }
    }
}
