/*
 * Chooses the icon that mystery symbols become and returns it as a map from the Mystery symbol
 * type. It uses the server's MYSTERY_ICON trigger when the response has one and a random
 * configured icon otherwise. It returns null without rule data or without a SpinResponseEx under
 * CurrentResponse.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
    public class SimpleMysteryReplaceByTypeBuilder : AbstractRuleParamsBuilder
    {
        #region Fields
        private readonly int[] _mysteryIds;
        private readonly int[] _randomReplacingSource;
        private readonly Random _random;
        #endregion
        #region  Constructors
        public SimpleMysteryReplaceByTypeBuilder(int[] mysteryIds, int[] randomReplacingSource, Random random)
        {
            _mysteryIds = mysteryIds;
            _randomReplacingSource = randomReplacingSource;
            _random = random;
        }

        #endregion
        public override object Build(IRuleData source)
        {
            if (source == null)
            {
                return null;
            }
            var response = source.GetDataValue("CurrentResponse") as SpinResponseEx;
            if (response == null)
            {
                return null;
            }
            return CreateTypeBySymbolDto(response);
        }
        private TypeBySymbolDto CreateTypeBySymbolDto(SpinResponseEx response)
        {
            // Takes the first change from the MYSTERY_ICON triggers whose fromIcon is one of the
            // configured mystery ids; other changes are ignored.
            var winData = response.FeaturesTrigger.ByTriggerType("MYSTERY_ICON")
                .GetChangeIconValues().ToArray()
                .FirstOrDefault(value => _mysteryIds.Contains(value.fromIcon));
            // Without a matching change, the icon is drawn from the random source, so it can
            // differ on every Build call.
            var iconId = winData != null ? winData.toIcon : GetRandomIconId();
            return new TypeBySymbolDto
            {
                OldToNewIdsMap = { [SymbolTypes.Mystery] = iconId }
            };
        }

        private int GetRandomIconId()
        {
            // Next(0, Length) picks each entry with equal chance; an empty source array makes the
            // lookup throw.
            return _randomReplacingSource[_random.Next(0, _randomReplacingSource.Length)];
        }
    }
}
