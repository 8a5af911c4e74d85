/*
 * Extends both slot-state components to several reel engines by replacing how reel positions are
 * collected. Each override builds one PositionOnReelsEngineDto per entry in ReelEngines, in list
 * order, so engine i's positions are read back with GetPositionOnReelsEngineDto(i). The rest of
 * the init, request and scatter handling is inherited unchanged.
 */
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.AnimationPlayer.Types;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.SlotEventDispatcher;
using Evtero;
using Evtero.Ext;
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Components;
using ReelsEngine.Entities;

namespace BRITEVEX.Machines.Slots.Games.Common.SlotState
{
    internal class MultiEngineDefaultSlotStateComponent : DefaultSlotStateComponent
    {
        private readonly MultiEngineReelEngineComponent _multiEngineReelEngineComponent;
        public MultiEngineDefaultSlotStateComponent(MultiEngineReelEngineComponent multiEngineReelEngineComponent, AnimationPlayerComponent animationPlayerComponent) : base(animationPlayerComponent)
        {
            _multiEngineReelEngineComponent = multiEngineReelEngineComponent;
        }

        /// <summary>
        /// Runs from the base OnInitialize, so ReelEngines must already be filled when the
        /// component initializes. Engine i uses the holder node with id "icons_holder_{i}", so with
        /// two engines the scene needs "icons_holder_0" and "icons_holder_1".
        /// </summary>
        protected override PositionOnReelsDto CollectPositionsOnReels()
        {
            var positionOnReelsEngineDtos = new PositionOnReelsEngineDto[_multiEngineReelEngineComponent.ReelEngines.Count];
            for (int i = 0; i < _multiEngineReelEngineComponent.ReelEngines.Count; i++)
            {
                positionOnReelsEngineDtos[i] = CollectPositionsOnReels(GameEnvironment.RootScene, _multiEngineReelEngineComponent.ReelEngines[i], $"icons_holder_{i}");
            }
            return new PositionOnReelsDto(positionOnReelsEngineDtos);
        }
    }

    internal class MultiEngineSlotStateComponent : SlotStateComponent
    {
        private readonly MultiEngineReelEngineComponent _multiEngineReelEngineComponent;
        public MultiEngineSlotStateComponent(MultiEngineReelEngineComponent multiEngineReelEngineComponent, ExtendedStateMachine.Contracts.IManageableFeatureProvider manageableFeatureProvider) : base(manageableFeatureProvider)
        {
            _multiEngineReelEngineComponent = multiEngineReelEngineComponent;
        }
        /// <summary>
        /// Same per-engine collection as above, feeding SlotStateComponent's init event. The holder
        /// lookup goes through whichever inherited overload matches the static type of
        /// GameEnvironment.RootScene.
        /// </summary>
        protected override PositionOnReelsDto CollectPositionsOnReels()
        {
            var positionOnReelsEngineDtos = new PositionOnReelsEngineDto[_multiEngineReelEngineComponent.ReelEngines.Count];
            for (int i = 0; i < _multiEngineReelEngineComponent.ReelEngines.Count; i++)
            {
                positionOnReelsEngineDtos[i] = CollectPositionsOnReels(GameEnvironment.RootScene, _multiEngineReelEngineComponent.ReelEngines[i], $"icons_holder_{i}");
            }
            return new PositionOnReelsDto(positionOnReelsEngineDtos);
        }
    }
}
