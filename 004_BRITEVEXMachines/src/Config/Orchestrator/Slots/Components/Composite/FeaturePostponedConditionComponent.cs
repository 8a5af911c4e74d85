/*
 * A postponed-condition component that holds back state-machine handling while any of its
 * configured feature sets is available. Every incoming event refreshes a cached FeaturesEventDto,
 * and ShouldHandleStateMachineEvent tests that cache against the feature set ids. Custom handling
 * is limited to ShowPopupInCustomOrderEvent. The ids must be set through SetFeatureSetIds or
 * InitData before initialization, or OnInitialize throws.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using Core.Controllers.Infra.Events;
using Evtero.Ext;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.SlotState;
using BRITEVEX.Machines.SlotEngine;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    public class FeaturePostponedConditionComponent : PostponedConditionComponent, IFeatureCore
    {
        public void SetFeatureSetIds(params string[] featureSetIds)
        {
            _featureSetIds = featureSetIds;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            if (_featureSetIds.IsNullOrEmpty())
            {
                throw new InvalidOperationException("'_featureSetIds' can't be null");
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            // The previous DTO is passed into the command, so the cache is rebuilt from both the
            // new event and its last value before the base handler runs.
            _featuresEventDto =
                new GetFeatureDtoFromEventCommand(e, _featuresEventDto).GetCommandResult<FeaturesEventDto>();
            return base.HandleEvent(e);
        }

        public override bool ShouldHandleCustomEvent(IEvent e)
        {
            return e is ShowPopupInCustomOrderEvent;
        }

        /// <summary>
        /// The spin responses are ignored; the answer depends only on the cached feature state from
        /// the latest event.
        /// </summary>
        public override bool ShouldHandleStateMachineEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            return _featuresEventDto.IsAnyFeatureAvailable(_featureSetIds) == false;
        }

        public void InitData(Dictionary<string, object> data)
        {
            // Reads the "Features" entry as a string array; an empty array makes OnInitialize
            // throw.
            string[] fIds = data["Features"].GetStringArr();
            SetFeatureSetIds(fIds);
        }

        private string[] _featureSetIds;
        private FeaturesEventDto _featuresEventDto;
    }
}
