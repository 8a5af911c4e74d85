/*
 * Tracks game-state transitions and rebroadcasts them as diving events through Parent: the first
 * InitGame entry, each MakeRequest exit, and each Scatter entry and exit as minigame start and
 * end. Reel icon positions are collected once during OnInitialize and sent with the init event.
 * Unlike DefaultSlotStateComponent, it plays no init animation and does not resume the state
 * machine. OnStop removes the three handlers added in OnStart, while the init handler removes
 * itself when it runs.
 */
using System.Collections.Generic;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.AnimationPlayer.Types;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Components;
using ReelsEngine.Entities;

namespace BRITEVEX.Machines.Slots.Games.Common.SlotState
{
    /// <summary>
    /// Holds information about current state of the game
    /// </summary>
    public class SlotStateComponent : SlotComponentBase
    {
        /// <summary>
        /// Looked up once in the constructor under FeatureKey.MinigameManagerId. Its GetNextFeature
        /// id is attached to each minigame-start event.
        /// </summary>
        private readonly IManageableFeature _manageableFeature;

        public SlotStateComponent(IManageableFeatureProvider manageableFeatureProvider)
        {
            _manageableFeature = manageableFeatureProvider.GetFeatureById(FeatureKey.MinigameManagerId);
        }

        /// <summary>
        /// Assigned in OnInitialize and read only by the InitGame handler, so the init event
        /// carries the positions taken at initialization.
        /// </summary>
        private PositionOnReelsDto _positionOnReelsDto;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            GameEnvironment.GameStateMachine.InitGame.ParamedEntered += InitGameOnParamedEntered;
            _positionOnReelsDto = CollectPositionsOnReels();
        }

        protected override void OnStart()
        {
            base.OnStart();

            GameEnvironment.GameStateMachine.MakeRequest.ParamedExited += MakeRequestOnParamedExited;
            GameEnvironment.GameStateMachine.Scatter.ParamedEntered += ScatterOnParamedEntered;
            GameEnvironment.GameStateMachine.Scatter.ParamedExited += ScatterOnParamedExited;
        }

        protected override void OnStop()
        {
            GameEnvironment.GameStateMachine.MakeRequest.ParamedExited -= MakeRequestOnParamedExited;
            GameEnvironment.GameStateMachine.Scatter.ParamedEntered -= ScatterOnParamedEntered;
            GameEnvironment.GameStateMachine.Scatter.ParamedExited -= ScatterOnParamedExited;
            base.OnStop();
        }

        protected virtual PositionOnReelsDto CollectPositionsOnReels()
        {
            return new PositionOnReelsDto(
                CollectPositionsOnReels(GameEnvironment.RootScene, GameEnvironment.ReelEngine, "icons_holder"));
        }

        /// <summary>
        /// Looks up the holder by id under the given node. The ContainerNode found becomes the
        /// parent whose transform converts the stored positions.
        /// </summary>
        protected virtual PositionOnReelsEngineDto CollectPositionsOnReels(AbstractNode node, ReelEngine reelEngine, string iconsHolderId)
        {
            var goldenHolder = node.FindById<ContainerNode>(iconsHolderId);

            return new PositionOnReelsEngineDto(GetPositionOnReelsInfos(reelEngine), goldenHolder);
        }

        protected PositionOnReelsEngineDto CollectPositionsOnReels(Evtero.Scene.SceneObject scene, ReelEngine reelEngine, string iconsHolderId)
        {
            // Runs a breadth-first search for a ContainerNode first, then for any SceneObject with
            // that id cast to ContainerNode. A found object of another type makes the cast throw
            // InvalidCastException, and if nothing is found the holder stays null.
            var holder = scene.BfSearch<ContainerNode>(iconsHolderId) ?? (ContainerNode)scene.BfSearch<Evtero.Scene.SceneObject>(iconsHolderId);

            return new PositionOnReelsEngineDto(GetPositionOnReelsInfos(reelEngine), holder);
        }

        private void ScatterOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // Reads the next feature id at the moment Scatter is entered and sends it as
            // IntEventData with "MinigameStartedEvent".
            Parent.DispatchDivingEvent(new SlotStateBaseEvent("MinigameStartedEvent", current, previous, new IntEventData(_manageableFeature.GetNextFeature.Id)));
        }

        private void ScatterOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            Parent.DispatchDivingEvent(new SlotStateBaseEvent("MinigameEndedEvent", current, previous));
        }

        private void MakeRequestOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            Parent.DispatchDivingEvent(new SlotStateBaseEvent("MakeRequestExitedEvent", current, previous));
        }

        private void InitGameOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // Removing the handler first means only the first InitGame entry sends
            // "SlotInitEvent", followed by "AddInitAnimationsEvent".
            GameEnvironment.GameStateMachine.InitGame.ParamedEntered -= InitGameOnParamedEntered;
            Parent.DispatchDivingEvent(new SlotStateInitEvent(_positionOnReelsDto, current, previous));
            Parent.DispatchDivingEvent(new SimpleEventWithId("AddInitAnimationsEvent"));
        }

        private static List<PositionOnReelsInfo> GetPositionOnReelsInfos(ReelEngine reelEngine)
        {
            // Walks every reel and line of the reel config and skips cells with no stopped entity.
            // Each entity's Position component is stored as a fresh Vector2D together with its
            // reel and line indexes.
            var componentIndex = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
            var list = new List<PositionOnReelsInfo>();
            for (int reelIndex = 0; reelIndex < reelEngine.ReelConfig.ReelCount; reelIndex++)
            {
                for (int lineIndex = 0; lineIndex < reelEngine.ReelConfig.LineCount; lineIndex++)
                {
                    var stopedEntity = reelEngine.GetStopedEntity(reelIndex, lineIndex);
                    if (stopedEntity == null) continue;
                    var position = stopedEntity.Get<Vector2D>(componentIndex);
                    var positionToAdd = new Vector2D(position.X, position.Y);
                    list.Add(new PositionOnReelsInfo(reelIndex, lineIndex, positionToAdd));
                }
            }
        
            return list;
        }
    }
}
