/*
 * Reel-stop data builder for multi-engine slots. It picks up the anticipation model from feature
 * events and uses it to build each reel's acceleration data, delegating everything else to the
 * multi-engine base.
 */
using System.Collections.Generic;
using Core.Controllers.Infra.Events;
using Evtero;

using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;

using FeaturesEventDto = BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.FeaturesEventDto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Interfaces;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.CustomBehavior
{
	internal class MultiEngineAnticipatingReelsActionDataBuilderComponent : MultiEngineReelsActionDataBuilderComponent
	{
		private FeaturesEventDto _featuresEventDto;
		private AnticipationModelDto _modelDto;

		public MultiEngineAnticipatingReelsActionDataBuilderComponent(
			MultiEngineResponseHolderComponent multiEngineResponseHolderComponent,
			MultiEngineReelEngineComponent multiEngineReelEngineComponent,
			MultiEngineReelConfigComponent multiEngineReelConfigComponent,
			MultiEngineAnticipatorActivatorComponentBase multiEngineAnticipatorActivatorComponentBase)
			: base(
				multiEngineResponseHolderComponent,
				multiEngineReelEngineComponent,
				multiEngineReelConfigComponent,
				multiEngineAnticipatorActivatorComponentBase)
		{
		}

		protected override bool HandleEvent(IEvent e)
		{
			// Every event passes through the command together with the previously held DTO, and
			// the command's result becomes the new held value.
			_featuresEventDto = new GetFeatureDtoFromEventCommand(e, _featuresEventDto).GetCommandResult();

			if (_featuresEventDto != null)
			{
				var featureBuilderInfo = _featuresEventDto.GetFeatureBuilderInfo("AnticipationFeature");
				// The AnticipationFeature entry's model is cast to AnticipationModelDto, and the
				// cast throws if another type is stored. The model persists across later events
				// until a new feature DTO replaces it.
				_modelDto = (AnticipationModelDto)featureBuilderInfo.FeatureModelDto;
			}

			return base.HandleEvent(e);
		}
		
        protected override ReelStopAnimationInfo.AccelerationInfo CreateStopReelAccelerationInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimationInfos, ReelStopAnimationInfo.ReelInfo reelInfo, 
            ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelStopAnimationInfo.HighlightInfo highlightInfo, ReelsActionsContext context)
        {
            // Only the reel info, the context and the latest model are used; the other stop infos,
            // the trigger and the highlight are ignored. Before any feature event has arrived, the
            // model passed on is null.
            return AnticipatingReelsActionDataBuilderComponent.GetStopReelAccelerationInfo(_modelDto, reelInfo, context);
        }
	}
}
