/*
 * Writes a formatted bet value onto icon text for selected reels. The supplied predicate, given
 * the reel index list from the rule data, picks which reels are handled. On each picked reel, the
 * first symbol whose id is in the correction source decides which icon gets text. The text is the
 * template filled with the bet as formatted by the range container, and it is set on both the
 * animated and the static icon for that reel and id. Nothing changes when the rule data has no
 * icon model.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using SM.TextValueFormatter.Implementation.Container;

using Evtero.Ext.Utils;

using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
    public class ReplaceIconTextOnSpecifiedReels : AbstractRulesChainHandler<IFakeReelSet>
    {
        private readonly RangeFormatContainer _rangeFormatContainer;
        private readonly string _formatTemplate;
        private readonly string _reelIndexesDataKey;
        private readonly IReadOnlyList<int> _correctionIdSource;
        /// <summary>
        /// Receives the reel index list read from the rule data, which may be null, and the current
        /// reel index; it alone decides which reels are touched.
        /// </summary>
        private readonly Func<IReadOnlyList<int>, int, bool> _shouldCorrectReelFunc;

        public ReplaceIconTextOnSpecifiedReels(
            IReadOnlyList<int> correctionIdSource,
            Func<IReadOnlyList<int>, int, bool> shouldCorrectReelFunc,
            string reelIndexesDataKey,
            RangeFormatContainer rangeFormatContainer,
            string formatTemplate)
        {
            _rangeFormatContainer = rangeFormatContainer;
            _formatTemplate = formatTemplate;
            _reelIndexesDataKey = reelIndexesDataKey;
            _correctionIdSource = correctionIdSource;
            _shouldCorrectReelFunc = shouldCorrectReelFunc;
        }

        public override void Process(IFakeReelSet model, IRuleData data)
        {
            PatchReels(model, data);
        }

        private void PatchReels(IFakeReelSet model, IRuleData data)
        {
            var indexes = ParseReelIndexes(data);
            var iconModel = ParseIconModel(data);
            // The bet is read before the icon model check, so BetValue must be present in the data
            // even when no icon model is.
            var bet = ParseBetValues(data);
            if (iconModel != null)
            {
                for (var i = 0; i < model.Count; i++)
                {
                    if (_shouldCorrectReelFunc(indexes, i))
                    {
                        var reel = model[i];
                        for (var j = 0; j < reel.Count; j++)
                        {
                            if (IsIdInCorrectionSource(reel[j].Id))
                            {
                                SetIconText(iconModel, i, reel[j].Id, bet);
                                // Only the first matching symbol on a reel is used.
                                break;
                            }
                        }
                    }
                }
            }
        }

        private IReadOnlyList<int> ParseReelIndexes(IRuleData data)
        {
            return data.GetDataValue(_reelIndexesDataKey) as IReadOnlyList<int>;
        }

        private static IIconModel ParseIconModel(IRuleData data)
        {
            return data.GetDataValue("IconModel") as IIconModel;
        }

        private static double ParseBetValues(IRuleData data)
        {
            // Unboxing cast: the stored value must be a boxed double, not another numeric type, or
            // this throws.
            return (double)data.GetDataValue("BetValue");
        }

        private bool IsIdInCorrectionSource(int id)
        {
            return _correctionIdSource.Contains(id);
        }

        private void SetIconText(IIconModel iconModel, int reel, int fastCashIconIndex, double value)
        {
            var text = string.Format(_formatTemplate, _rangeFormatContainer.Format(value));
            SetIconText(iconModel, reel, fastCashIconIndex, text, true);
            SetIconText(iconModel, reel, fastCashIconIndex, text, false);
        }

        private static void SetIconText(
            IIconModel iconModel,
            int reel,
            int iconIndex,
            string value,
            bool isAnim)
        {
            var model = iconModel.Icon(reel, iconIndex, isAnim);
            // A missing icon for either variant is skipped.
            if (model != null)
            {
                model.ChangeText(value);
            }
        }
    }
}
