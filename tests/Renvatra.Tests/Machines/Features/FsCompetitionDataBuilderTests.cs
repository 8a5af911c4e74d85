/*
 * Feeds FsCompetitionDataBuilder one free spin with two progressive fields, ids 1 and 2, and reads
 * each field's status from the dto it returns. A field's points, prize and steps come from its
 * progressive state and step trigger. Its multiplier comes from the multiplier features that the
 * collection feature links to.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Features.FsCompetition;
using ReelsEngine.BaseGame.ReelNetAPI;
using Xunit;

namespace Renvatra.Tests.Machines.Features
{
    // The free spins competition: each free-spins field's points grow by its scatter icons (one step an icon); the field
    // the free-spin mode chose plays, the others only once a chosen field leads the points.
    public class FsCompetitionDataBuilderTests
    {
        /// <summary>
        /// A feature state with no related features unless they are set later.
        /// </summary>
        private static NreFeatureState State(string type, int id, params NreNameValueItem[] values)
        {
            return new NreFeatureState { FeatureType = type, FeatureId = id, Values = values, RelatedFeatures = new NreRelatedFeature[0] };
        }

        private static NreNameValueItem Value(string name, object value)
        {
            return new NreNameValueItem { name = name, value = value };
        }

        /// <summary>
        /// A progress step trigger on one progressive; its single value is the points gained in the
        /// spin.
        /// </summary>
        private static NreFeaturesTrigger Step(int progressiveId, int points)
        {
            return new NreFeaturesTrigger { TargetType = "PROGRESSIVE_FEATURE", TargetId = progressiveId, WinType = FeaturesType.ProgressStep, Values = new object[] { points } };
        }

        [Fact]
        public void The_chosen_field_plays_with_a_step_per_scatter_while_an_unchosen_field_leads()
        {
            var collection = State("COLLECTION_FEATURE", 0);
            // The collection links multipliers 0 and 1 in that order. The test expects field 1 to
            // get multiplier 2 and field 2 to get 3, the values of those features in that order.
            collection.RelatedFeatures = new[]
            {
                new NreRelatedFeature { featureType = "MULTIPLIER_FEATURE", featureId = 0 },
                new NreRelatedFeature { featureType = "MULTIPLIER_FEATURE", featureId = 1 }
            };
            // Free spin mode 2 chooses field 2. Field 1 has more points, 6 against 5, so the
            // unchosen field leads.
            var spin = new SpinResponseEx
            {
                FreeSpinModeId = 2,
                FreeSpins = new FreeSpin { Count = 5 },
                FeatureStates = new[]
                {
                    State("PROGRESSIVE_FEATURE", 1, Value("PROGRESS", 6), Value("PRIZE_POOL", 600.0)),
                    State("PROGRESSIVE_FEATURE", 2, Value("PROGRESS", 5), Value("PRIZE_POOL", 500.0)),
                    collection,
                    State("MULTIPLIER_FEATURE", 0, Value("MULTIPLIER", 2)),
                    State("MULTIPLIER_FEATURE", 1, Value("MULTIPLIER", 3))
                },
                FeaturesTrigger = new[] { Step(1, 1), Step(2, 2) },
                Icons = new[]
                {
                    new ReelLinePositionIconInfo(0, 0, 0, 17, 1),
                    new ReelLinePositionIconInfo(1, 2, 11, 17, 2),
                    new ReelLinePositionIconInfo(3, 1, 8, 17, 2),
                    new ReelLinePositionIconInfo(2, 2, 12, 4, 2)
                }
            };
            spin.InitializateSpinResponse(null);

            var dto = (FsCompetitionDto)new FsCompetitionDataBuilder(new[] { 1, 2 })
                .CustomCalculateModelDto(new FeatureContext(spin));

            // With the unchosen field ahead, neither all-fields mode nor alternate mode is on, and
            // field 1 stays inactive.
            Assert.False(dto.AllGameFieldsWasActive);
            Assert.False(dto.IsAlternateMode);
            var first = dto.GameFieldsStatuses.Single(s => s.GameFieldId == 1);
            var chosen = dto.GameFieldsStatuses.Single(s => s.GameFieldId == 2);
            Assert.False(first.Chosen);
            Assert.False(first.Active);
            Assert.True(chosen.Chosen);
            Assert.True(chosen.Active);
            // A step of 2 on progress 5 gives old points of 3, then one step per point: 4 and 5.
            Assert.Equal(5, chosen.Points);
            Assert.Equal(new[] { 4, 5 }, chosen.Steps.Select(s => s.Points).ToArray());
            Assert.Equal(3, chosen.Steps[0].OldPoints);
            // The prize is field 2's PRIZE_POOL.
            Assert.Equal(500.0, chosen.Prize);
            Assert.Equal(3, chosen.Multiplier);
            Assert.Equal(2, first.Multiplier);
        }
    }
}
