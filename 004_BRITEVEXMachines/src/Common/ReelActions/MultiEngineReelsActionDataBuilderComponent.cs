/*
 * Builds the start and stop reel animation data for a slot that runs several reel engines at once.
 * It produces one entry per element of ActiveEnginesFromResponse and leaves null where that
 * element is false. Each active engine gets its own ReelsActionsContext, built from per-engine
 * configs, reel engines and anticipator activators that share the same index. When
 * IsNeedToHandleReelsAccelerationByAnticipationParams is set, incoming events are scanned for the
 * anticipation feature model, and stop acceleration is then taken from that model instead of the
 * base rules. InitData sets that flag, and an optional IIconReplacer can alter the stop-reel icons
 * before the stop data is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Controllers.Infra.Events;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Configs;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.CustomBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using static BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel.ReelStopAnimationInfo;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;
using Evtero.Ext;
using Evtero.Ext.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions
{
    /// <summary>
    /// Билдер данных о состоянии барабанов для мультиАБ
    /// </summary>
    internal class MultiEngineReelsActionDataBuilderComponent : ReelsActionDataBuilderComponent, IFeatureCore
    {
        /// <summary>
        /// Switches acceleration handling to the anticipation model. It is written by InitData and
        /// read on every event and on every stop acceleration request.
        /// </summary>
        public bool IsNeedToHandleReelsAccelerationByAnticipationParams;
        protected readonly MultiEngineReelEngineComponent MultiEngineReelEngineComponent;
        private readonly MultiEngineResponseHolderComponent _multiEngineResponseHolderComponent;
        private readonly MultiEngineReelConfigComponent _multiEngineReelConfigComponent;
        private readonly MultiEngineAnticipatorActivatorComponentBase _multiEngineAnticipatorActivatorComponentBase;
        /// <summary>
        /// Last feature DTO taken from events. It is passed back into GetFeatureDtoFromEventCommand
        /// each time, so the command receives the previous value together with the new event.
        /// </summary>
        private FeaturesEventDto _featureEventDto;
        /// <summary>
        /// Read from the "AnticipationFeature" entry. It is only assigned once a non-null feature
        /// DTO arrives while the flag is on.
        /// </summary>
        private AnticipationModelDto _anticipationModelDto;

        /// <summary>
        /// Optional; when it is null, the stop data uses the response reels unchanged.
        /// </summary>
        public IIconReplacer IconReplacer { get; set; }

        public MultiEngineReelsActionDataBuilderComponent(
            MultiEngineResponseHolderComponent multiEngineResponseHolderComponent,
            MultiEngineReelEngineComponent multiEngineReelEngineComponent,
            MultiEngineReelConfigComponent multiEngineReelConfigComponent,
            MultiEngineAnticipatorActivatorComponentBase multiEngineAnticipatorActivatorComponentBase)
        {
            _multiEngineResponseHolderComponent = multiEngineResponseHolderComponent;
            MultiEngineReelEngineComponent = multiEngineReelEngineComponent;
            _multiEngineReelConfigComponent = multiEngineReelConfigComponent;
            _multiEngineAnticipatorActivatorComponentBase = multiEngineAnticipatorActivatorComponentBase;
        }

        protected override bool HandleEvent(IEvent e)
        {
            // The model is refreshed before the base handler runs. With the flag off, no feature
            // lookup happens at all.
            if (IsNeedToHandleReelsAccelerationByAnticipationParams)
            {
                CreateAnticipationModelDto(e);
            }

            return base.HandleEvent(e);
        }

        protected override ReelsStartAnimationDto CalculateReelsStartAnimationDto(SpinResponseEx currentResponse,
            SpinResponseEx previousResponse)
        {
            // Computed once per call and handed to every engine's context, where it selects the
            // regular spin config and the sound model.
            bool isFreeSpinsInterupted = FreeSpinWasNotInterrupted(currentResponse, previousResponse);
            var engineReelsStartAnimationDtos = new List<EngineReelsStartAnimationDto>();

            // The loop covers every engine slot, not only active ones, so index i of the result
            // always belongs to engine i; e.g. flags [true, false, true] give [dto, null, dto].
            for (int subSlotIndex = 0;
                subSlotIndex < _multiEngineResponseHolderComponent.ActiveEnginesFromResponse.Length;
                subSlotIndex++)
            {
                EngineReelsStartAnimationDto engineReelsStartAnimationDto = null;
                if (_multiEngineResponseHolderComponent.ActiveEnginesFromResponse[subSlotIndex])
                {
                    ReelsActionsContext context = GetReelsActionsContext(subSlotIndex, isFreeSpinsInterupted);

                    engineReelsStartAnimationDto =
                        CreateReelsStartAnimationDto(
                            BuildEngineReelStartAnimationInfos(_multiEngineResponseHolderComponent.SubViewReels[subSlotIndex],
                                context, currentResponse.FreeSpinModeId),
                            context
                        );
                    }

                engineReelsStartAnimationDtos.Add(engineReelsStartAnimationDto);
            }

            return new ReelsStartAnimationDto(
                engineReelsStartAnimationDtos.ToArrayOrSelf()
            );
        }

        protected override ReelsStopAnimationDto CalculateReelsStopAnimationDto(SpinResponseEx currentResponse,
            SpinResponseEx previousResponse)
        {
            bool isFreeSpinsInterupted = FreeSpinWasNotInterrupted(currentResponse, previousResponse);
            var engineReelsStopAnimationDtos = new List<EngineReelsStopAnimationDto>();

            for (int subSlotIndex = 0;
                subSlotIndex < _multiEngineResponseHolderComponent.ActiveEnginesFromResponse.Length;
                subSlotIndex++)
            {
                EngineReelsStopAnimationDto engineReelsStopAnimationDto = null;
                if (_multiEngineResponseHolderComponent.ActiveEnginesFromResponse[subSlotIndex])
                {
                    ReelsActionsContext context = GetReelsActionsContext(subSlotIndex, isFreeSpinsInterupted);

                    List<List<int>> reelList;

                    // The replacer works on a copy: ToList makes a new outer list whose column
                    // lists are the same objects as in SubViewReels.
                    if (IconReplacer != null)
                    {
                        var listWithReplacedElements = _multiEngineResponseHolderComponent.SubViewReels[subSlotIndex].ToList();

                        var isReplacedSuccess = IconReplacer.TryReplaceIcons(
                            new IconReplaceContext(listWithReplacedElements, currentResponse,
                                MultiEngineReelEngineComponent));

                        // If TryReplaceIcons returns false, the copy is dropped and the response
                        // reels are used as they are.
                        reelList = isReplacedSuccess
                            ? listWithReplacedElements
                            : _multiEngineResponseHolderComponent.SubViewReels[subSlotIndex];
                    }
                    else
                    {
                        reelList = _multiEngineResponseHolderComponent.SubViewReels[subSlotIndex];
                    }

                    engineReelsStopAnimationDto = CreateReelsStopAnimationDto(
                        BuildEngineReelStopAnimationInfos(
                            reelList,
                            context),
                        context
                    );
                }

                engineReelsStopAnimationDtos.Add(engineReelsStopAnimationDto);
            }

            return new ReelsStopAnimationDto(
                engineReelsStopAnimationDtos.ToArrayOrSelf()
            );
        }

        protected override AccelerationInfo CreateStopReelAccelerationInfo(
            IReadOnlyList<ReelStopAnimationInfo> reelStopAnimationInfos, ReelInfo reelInfo,
            TriggerIconInfo triggerIconInfo,
            HighlightInfo highlightInfo, ReelsActionsContext context)
        {
            // With the flag off, the base acceleration rules apply. With it on, acceleration comes
            // from the static helper of AnticipatingReelsActionDataBuilderComponent, using the
            // model captured from events.
            if (!IsNeedToHandleReelsAccelerationByAnticipationParams)
            {
                return base.CreateStopReelAccelerationInfo(reelStopAnimationInfos,
                    reelInfo, triggerIconInfo, highlightInfo, context);
            }

            return AnticipatingReelsActionDataBuilderComponent.GetStopReelAccelerationInfo(
                _anticipationModelDto,
                reelInfo,
                context);
        }

        /// <summary>
        /// Config, reel engine and anticipator activator are all looked up by engineIndex, so their
        /// collections must cover every active engine index. The sound model depends only on slot
        /// state and the interruption flag, so every engine gets the same one.
        /// </summary>
        ReelsActionsContext GetReelsActionsContext(int engineIndex, bool isFreeSpinsInterupted)
        {
            return new ReelsActionsContext
            (
                anticipationConfig:
                _multiEngineReelConfigComponent.GameConfigs[engineIndex].AnticipationConfig,
                reelComp:
                MultiEngineReelEngineComponent.ReelEngines[engineIndex],
                anticipationReelsAnimActivator:
                _multiEngineAnticipatorActivatorComponentBase.AnticipatorActivators[engineIndex],
                regularSpinconfig:
                GetRegularSpinConfig(GameEnvironment.SlotState,
                    isFreeSpinsInterupted,
                    _multiEngineReelConfigComponent.GameConfigs[engineIndex]),
                regularSoundModel:
                GetRegularSoundModel(GameEnvironment.SlotState,
                    isFreeSpinsInterupted,
                    GameEnvironment.FreeSpinSoundModel,
                    GameEnvironment.RegularSpinSoundModel
                )
            );
        }

        private void CreateAnticipationModelDto(IEvent e)
        {
            _featureEventDto =
                new GetFeatureDtoFromEventCommand(e, _featureEventDto).GetCommandResult<FeaturesEventDto>();
            if (_featureEventDto != null)
            {
                // The builder info is found by the name "AnticipationFeature" and its model is
                // cast directly, so a model of another type throws InvalidCastException.
                var featureBuilderInfo = _featureEventDto.GetFeatureBuilderInfo("AnticipationFeature");
                _anticipationModelDto = (AnticipationModelDto)featureBuilderInfo.FeatureModelDto;
            }
        }

        public void InitData(Dictionary<string, object> data)
        {
            // The key is the field name taken through nameof. A missing key throws
            // KeyNotFoundException, and Convert.ToBoolean accepts bool values or strings such as
            // "True" and "false".
            var isNeedToHandleReelsAccelerationByAnticipationParams =
                Convert.ToBoolean(data[nameof(IsNeedToHandleReelsAccelerationByAnticipationParams)]);
            IsNeedToHandleReelsAccelerationByAnticipationParams = isNeedToHandleReelsAccelerationByAnticipationParams;
        }
    }
}
