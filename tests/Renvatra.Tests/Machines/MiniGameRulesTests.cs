/*
 * Checks how CommonResponse.GetState picks a bonus state in the new and the old response formats.
 * Also checks how ChainHandlerUnit turns source data into named rule parameters through its
 * builders. The ReelBuilder stub gives a traceable value.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Shared.API.Model.GameNRE;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class MiniGameRulesTests
    {
        [Fact]
        public void A_new_format_bonus_response_is_restored_by_its_flag_before_its_state_string_is_read()
        {
            // The restored flag in additionalValues outweighs the "CLOSED" string.
            var restored = new CommonResponse
            {
                bonusState = "CLOSED",
                additionalValues = new Dictionary<string, object> { { "IS_BONUS_GAME_RESTORED", true } }
            };

            Assert.Equal(BonusState.Restored, restored.GetState());
            Assert.Equal(BonusState.Closed, new CommonResponse { bonusState = "CLOSED" }.GetState());
            Assert.Equal(BonusState.Open, new CommonResponse { bonusState = "OPEN" }.GetState());
            // With no state string at all, the response reads as Open.
            Assert.Equal(BonusState.Open, new CommonResponse().GetState());
        }

        [Fact]
        public void An_old_format_bonus_response_reads_its_step_history_and_state_number_not_the_state_string()
        {
            // In the old format the string is ignored: bonusStateInt 1 reads as Closed even though
            // the string says "OPEN".
            var closed = new CommonResponse { IsOld = true, bonusState = "OPEN", bonusStateInt = 1 };
            var restored = new CommonResponse
            {
                IsOld = true, bonusStateInt = 1, bonus_step_history = new[] { new CommonResponse() }
            };

            Assert.Equal(BonusState.Closed, closed.GetState());
            Assert.Equal(BonusState.Restored, restored.GetState());
            // With no steps in the history and no state number set, the old format reads as Open.
            Assert.Equal(BonusState.Open, new CommonResponse { IsOld = true, bonus_step_history = new CommonResponse[0] }.GetState());
        }

        private sealed class ReelBuilder : IRuleParamsBuilder
        {
            /// <summary>
            /// Reads "reel" and adds one: a source reel of 2 builds 3.
            /// </summary>
            public object Build(IRuleData source) => (int)source.GetDataValue("reel") + 1;
        }

        [Fact]
        public void A_chain_unit_builds_each_named_rule_parameter_from_the_source_data_and_skips_empty_builders()
        {
            // A name mapped to a null builder is skipped, so "unused" never reaches the built
            // data.
            var unit = new ChainHandlerUnit<int>(null, new Dictionary<string, IRuleParamsBuilder>
            {
                { "nextReel", new ReelBuilder() },
                { "unused", null }
            });

            var data = unit.BuildRuleData(new RuleData(new Dictionary<string, object> { { "reel", 2 } }));

            Assert.Equal(3, data.GetCustomData<int>("nextReel"));
            Assert.False(data.Contains("unused"));
            // A null source builds nothing, and so does a unit given no builders, even for valid
            // data.
            Assert.Null(unit.BuildRuleData(null));
            Assert.Null(new ChainHandlerUnit<int>(null).BuildRuleData(data));
        }
    }
}
