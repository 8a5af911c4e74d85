/*
 * Supplies the replacement animation for the draw-id change feature. The base class looks up the
 * "Replace Set" entry by name and runs the function stored there. That function turns the view DTO
 * built by the data builder into one event that reel listeners use to swap icon graphics.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Events;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsDrawIdChangeFeature
{
    internal class IconsDrawIdChangeFeatureActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// Assigned in OnInitialize, so the feature must be initialized before the "Replace Set"
        /// action is built, or the dispatch action gets a null dispatcher.
        /// </summary>
        private ISlotEventDispatcher _slotEventDispatcher;

        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Replace Set", ChangeReelIconsDrawIdByPositions}
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            _slotEventDispatcher = featureInitializeContext.EventDispatcher;
        }

        private AbstractIntervalAction ChangeReelIconsDrawIdByPositions(
            IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionInitializeContext)
        {
            // The cast assumes the view DTO is the model DTO, which holds because the data builder
            // returns the model DTO itself as the view DTO.
            var dto = (IconsDrawIdChangeFeatureModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            return new DispatchEventAction(_slotEventDispatcher,
                new IconReplacementEvent(dto.ReplaceIconsDtos), true);
        }
    }
}
