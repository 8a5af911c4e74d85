/*
 * Gives every symbol typed Stacked the same replacement id. The id is the first source id, in
 * source order, that forms a stacked run of at least two on the earliest view reel that has such a
 * run in the current spin response. When there is no such run, or no response, one id is drawn at
 * random from the source instead.
 */
using System;
using System.Linq;

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelSegmentation;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
    public class ReplaceStackRule : AbstractRuleReplaceUseRandom
    {
        /// <summary>
        /// Refilled from rule data on each Replace call and read by GetReplacingIconId, so it must
        /// be set before that lookup.
        /// </summary>
        private int[] _replacingSource;

        public ReplaceStackRule(Random random) : base(random)
        {
        }

        public override void Process(IFakeReelSet model, IRuleData data)
        {
            Replace(model, data);
        }

        private void Replace(IFakeReelSet model, IRuleData data)
        {
            // Explicit cast: ReplaceIconsSource must hold an int array.
            _replacingSource = (int[])data.GetDataValue("ReplaceIconsSource");

            var replacingIconId = GetReplacingIconId(data);

            if (replacingIconId == -1)
            {
                replacingIconId = GetRandomIdFromSource(_replacingSource);
            }

            for (var i = 0; i < model.Count; i++)
            {
                var reel = model[i];
                foreach (var symbol in reel)
                {
                    if (symbol.HasType(SymbolTypes.Stacked))
                    {
                        // All stacked symbols on all reels receive the single id chosen above.
                        symbol.Id = replacingIconId;
                    }
                }
            }
        }

        private int GetReplacingIconId(IRuleData data)
        {
            var replacingIconIndex = -1;
            var currentResponse = (SpinResponseEx)data.GetDataValue("CurrentResponse");

            if (currentResponse?.ViewReels == null)
            {
                return -1;
            }

            for (var i = 0; i < currentResponse.ViewReels.Count; i++)
            {
                for (var j = 0; j < _replacingSource.Length; j++)
                {
                    var stackedInfo = SegmentExaminator.FindMaxStackedSequence(
                        currentResponse.ViewReels[i].ToList(),
                        _replacingSource[j]);

                    // A length above one means a run of stacked cells rather than a single cell.
                    if (stackedInfo.IsValid && stackedInfo.Length > 1)
                    {
                        replacingIconIndex = _replacingSource[j];
                        break;
                    }
                }

                if (replacingIconIndex > -1)
                {
                    break;
                }
            }

            return replacingIconIndex;
        }
    }
}
