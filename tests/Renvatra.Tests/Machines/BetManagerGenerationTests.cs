/*
 * Builds NreUpdatebleBetManager from stub session, user info, trigger source and response tracker
 * plus a real event bus, then drives it through the tracker's events the way server answers would
 * arrive. Initialize seeds the bets from the start game's features. Later feature and bet updates
 * narrow the offered bets, set the current bet and can change the lines. The bus is shared: the
 * manager answers TotalBetRequest on it with TotalBetChanged until it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Contracts.Session;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using EventBus;
using EventBus.Extensions;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // The bet manager's newer generation as the machine makes it (NreUpdatebleBetManager over the session's interface,
    // the user's info, the response tracker and the event bus).
    public class BetManagerGenerationTests
    {
        private sealed class Session : IGameSession
        {
            public string UserId => "42";
            public string UserSnId => "";
            public string SessionId => "s1";
            public bool IsReady => true;
            public string SessionToken => "";
            public SYDENOR.Common.Model.ClientType ClientType => default(SYDENOR.Common.Model.ClientType);
            public LoginMode LoginMode => LoginMode.Standalone;
            public bool IsPwaClient => false;
            public DateTime LocalCreateTime => DateTime.Now;
        }

        /// <summary>
        /// Level 5 lies between the start features' bet levels 3 and 9, and equals the level of the
        /// extra line in the second test.
        /// </summary>
        private sealed class UserInfo : BRITEVEX.Contracts.UserInfo.IUserInfoProvider
        {
            public int UserLevel => 5;
            public string Experience => "";
            public string XpToNextLevel => "";
            public float Progress => 0;
            public string NextLevelReward => "";
            public event Action ProgressChanged = () => { };
        }

        /// <summary>
        /// Features and Bet raise the tracker's events directly. Both events start with an empty
        /// handler, so raising them never invokes a null delegate.
        /// </summary>
        private sealed class Tracker : IResponseTrackerEvent
        {
            public event Action<IReadOnlyCollection<NreGameFeature>> GameFeaturesUpdate = _ => { };
            public event Action<BetInfoDto> GameBetDataUpdate = _ => { };
            public void Features(params NreGameFeature[] features) => GameFeaturesUpdate(features);
            public void Bet(BetInfoDto info) => GameBetDataUpdate(info);
        }

        private sealed class Triggers : IEventTriggerSource<IReadOnlyCollection<NreGameFeature>>
        {
            public void Execute(IReadOnlyCollection<NreGameFeature> param) { }
        }

        /// <summary>
        /// Builds one server feature of the given type, id and value; levelId defaults to 0 when
        /// not given.
        /// </summary>
        private static NreGameFeature F(string type, int id, double value, int level = 0) =>
            new NreGameFeature { type = type, id = id, value = value, levelId = level };

        [Fact]
        public void OffersTheServersAvailableBetsOnceSent_AllBefore_AndAnswersTheBusTotalBetRequest()
        {
            var tracker = new Tracker();
            var bus = new EventBusService(null);
            var manager = new NreUpdatebleBetManager(new Session(), new UserInfo(), new Triggers(), tracker, bus);
            // Start features: 20 lines under id 30, bets 1 to 4 worth 1, 2, 5 and 10 at levels 0,
            // 0, 3 and 9, and multipliers 11 and 12.
            var start = new StartGameResponseEx
            {
                RawResponse = new NreStartGameResponse
                {
                    gameFeatures = new[]
                    {
                        F("LINE", 30, 20), F("BET", 1, 1), F("BET", 2, 2), F("BET", 3, 5, 3), F("BET", 4, 10, 9),
                        F("MULTIPLIER", 11, 1), F("MULTIPLIER", 12, 2, 9)
                    }
                },
                Bet = new BRITEVEX.Machines.Networking.Model.Bet { Lines = 20 }
            };

            manager.Initialize(start, 7);
            // Right after Initialize all four bets are offered, including the level-9 bet, before
            // any server update narrows them.
            Assert.Equal(new[] { 1, 2, 3, 4 }, manager.BetsFeatures.Select(b => b.Id));

            tracker.Bet(new BetInfoDto { Bet = new NreBet { id = 2, value = 2 }, Multiplier = new NreBet { id = 11, value = 1 } });
            // This update leaves out bet 4 and multiplier 12. The offered list shrinks to match
            // it, while BetsFeaturesAll keeps every bet from the start, and the current bet
            // follows the id from the Bet update.
            tracker.Features(F("LINE", 30, 20), F("BET", 1, 1), F("BET", 2, 2), F("BET", 3, 5, 3), F("MULTIPLIER", 11, 1));
            Assert.Equal(new[] { 1, 2, 3 }, manager.BetsFeatures.Select(b => b.Id));
            Assert.Equal(new[] { 1, 2, 3, 4 }, manager.BetsFeaturesAll.Select(b => b.Id));
            Assert.Equal(2, manager.CurrentBet.Id);

            double? answered = null;
            // The subscription comes before the request, because the answer arrives before
            // PublishSimple returns; 40 is bet value 2 × 20 lines × multiplier 1.
            bus.Subscribe<double>("BRITEVEX.Machines:MachinesActivity", EventBusEvents.TotalBetChanged, v => answered = v);
            bus.PublishSimple("BRITEVEX.Machines:MachinesActivity", EventBusEvents.TotalBetRequest);
            Assert.Equal(40d, answered);

            // After Dispose the manager no longer answers the request, so answered stays null.
            manager.Dispose();
            answered = null;
            bus.PublishSimple("BRITEVEX.Machines:MachinesActivity", EventBusEvents.TotalBetRequest);
            Assert.Null(answered);
        }

        [Fact]
        public void TellsTheLinesChangeWhenAFeatureUpdateAddsALine()
        {
            var tracker = new Tracker();
            var manager = new NreUpdatebleBetManager(new Session(), new UserInfo(), new Triggers(), tracker, new EventBusService(null));
            var start = new StartGameResponseEx
            {
                RawResponse = new NreStartGameResponse
                {
                    gameFeatures = new[] { F("LINE", 30, 20), F("BET", 1, 1), F("MULTIPLIER", 11, 1) }
                },
                Bet = new BRITEVEX.Machines.Networking.Model.Bet { Lines = 20 }
            };
            // Start with 20 lines and set the current bet before subscribing, so only the later
            // feature update can raise LinesChanged.
            manager.Initialize(start, 7);
            tracker.Bet(new BetInfoDto { Bet = new NreBet { id = 1, value = 1 }, Multiplier = new NreBet { id = 11, value = 1 } });
            var changes = new List<int>();
            manager.LinesChanged += (lines, silent) => changes.Add(lines);

            // The update adds line feature 31 worth 25 at level 5, the user's level. The event
            // reports 25 exactly once; the silent flag is not checked.
            tracker.Features(F("LINE", 30, 20), F("LINE", 31, 25, 5), F("BET", 1, 1), F("MULTIPLIER", 11, 1));

            Assert.Equal(new[] { 25 }, changes);
        }
    }
}
