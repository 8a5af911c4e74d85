/*
 * Collects the stopped positions of reel icons once, during initialization. On the first entry
 * into the InitGame state it announces those positions with the spin responses, then holds the
 * game state machine until the "InitChannel" animation channel is done. After start it also relays
 * each exit from the MakeRequest state as a "MakeRequestExitedEvent" diving event through Parent,
 * and it stops doing so on stop.
 */
using System.Collections.Generic;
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
using Evtero.Components;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Components;
using ReelsEngine.Entities;

namespace BRITEVEX.Machines.Slots.Games.Common.SlotState
{
    public class DefaultSlotStateComponent : SlotComponentBase
    {
        protected readonly IChannelControllable AnimationPlayer;
        private PositionOnReelsDto _positionOnReelsDto;

        public DefaultSlotStateComponent(AnimationPlayerComponent animationPlayerComponent)
        {
            AnimationPlayer = animationPlayerComponent.AnimationPlayer;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            GameEnvironment.GameStateMachine.InitGame.ParamedEntered += InitGameOnParamedEntered;
            // Positions are read here, during initialization, so they reflect where the reel
            // engine's stopped entities sit at that moment. The same DTO is sent later with the
            // init event.
            _positionOnReelsDto = CollectPositionsOnReels();
        }

        protected override void OnStart()
        {
            base.OnStart();

            GameEnvironment.GameStateMachine.MakeRequest.ParamedExited += MakeRequestOnParamedExited;
        }

        protected override void OnStop()
        {
            GameEnvironment.GameStateMachine.MakeRequest.ParamedExited -= MakeRequestOnParamedExited;
            base.OnStop();
        }

        private void MakeRequestOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            Parent.DispatchDivingEvent(new SlotStateBaseEvent("MakeRequestExitedEvent", current, previous));
        }

        private void InitGameOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            Scenes.ReelScene.Update(GameTime.Zero);
            // The handler removes itself, so only the first InitGame entry dispatches the init
            // events and resumes the state machine.
            GameEnvironment.GameStateMachine.InitGame.ParamedEntered -= InitGameOnParamedEntered;
            Parent.DispatchDivingEvent(new SlotStateInitEvent(_positionOnReelsDto, current, previous));
            Parent.DispatchDivingEvent(new SimpleEventWithId("AddInitAnimationsEvent"));

            // If InitChannel already reports Finished, the machine resumes at once. Otherwise
            // resumption waits for the channel's finished callback, which is registered before
            // PlayChannel so that it is in place before the channel can finish.
            if (AnimationPlayer.GetChannelState("InitChannel").Status == ChannelStatus.Finished)
            {
                GameEnvironment.GameStateMachine.Resume();
            }
            else
            {
                AnimationPlayer.RegisterOnChannelFinished("InitChannel", _ => GameEnvironment.GameStateMachine.Resume());
                AnimationPlayer.PlayChannel("InitChannel");
            }
        }

        protected virtual PositionOnReelsDto CollectPositionsOnReels()
        {
            return new PositionOnReelsDto(
                CollectPositionsOnReels(GameEnvironment.RootScene, GameEnvironment.ReelEngine, "icons_holder"));
        }

        protected virtual PositionOnReelsEngineDto CollectPositionsOnReels(ContainerNode node, ReelEngine reelEngine, string iconsHolderId)
        {
            var goldenHolder = node.FindById<ContainerNode>(iconsHolderId);

            return new PositionOnReelsEngineDto(GetPositionOnReelsInfos(reelEngine), goldenHolder);
        }

        private static List<PositionOnReelsInfo> GetPositionOnReelsInfos(ReelEngine reelEngine)
        {
            var componentIndex = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
            var list = new List<PositionOnReelsInfo>();
            for (int reelIndex = 0; reelIndex < reelEngine.ReelConfig.ReelCount; reelIndex++)
            {
                for (int lineIndex = 0; lineIndex < reelEngine.ReelConfig.LineCount; lineIndex++)
                {
                    var stopedEntity = reelEngine.GetStopedEntity(reelIndex, lineIndex);
                    if (stopedEntity == null)
                        continue;
                    var position = stopedEntity.Get<Vector2D>(componentIndex);
                    // The stored Vector2D is built from the X and Y read now, so it keeps the
                    // position at collection time.
                    var positionToAdd = new Vector2D(position.X, position.Y);
                    list.Add(new PositionOnReelsInfo(reelIndex, lineIndex, positionToAdd));
                }
            }
            
            return list;
        }
    }
}
