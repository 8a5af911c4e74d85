/*
 * Connects slot code that addresses icons by game field, reel and line to the per-field reel
 * engines of the multi-engine component, where ReelEngines is indexed by the game field index.
 * Visibility and draw-id changes act on the entity that the engine reports as stopped at the given
 * reel and line. Icon animations are queued on a temporary channel of the animation player, and
 * the caller learns they have finished through an execution token. World positions come from a
 * position DTO that is set only when a SlotStateInitEvent is handled, so position queries depend
 * on that event having arrived first.
 */
using Core.Controllers.Infra.Events;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Entities;
using Evtero.Ext;
using SM.AnimationBuilder.Contracts;
using BRITEVEX.AnimationBuilder.Contracts;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using Evtero;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.Components
{
    public class ReelEngineBridgeComponent : SlotComponentBase, IPositionOnReelsProvider, IReelEngine
    {
        private readonly DefaultMultiEngineReelEngineComponent _multiEngineReelEngineComponent;
        private readonly BRITEVEX.AnimationPlayer.Contracts.IChannelControllable _animationPlayer;
        /// <summary>
        /// Set from SlotStateInitEvent in HandleEvent. It yields one position table per game field
        /// index, and GetWorldPosition looks up the cell inside that table.
        /// </summary>
        private PositionOnReelsDto _positionOnReelsDto;

        public ReelEngineBridgeComponent(AnimationPlayerComponent animationPlayerComponent, DefaultMultiEngineReelEngineComponent multiEngineReelEngineComponent)
        {
            _multiEngineReelEngineComponent = multiEngineReelEngineComponent;
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
        }

        public Vector2D GetWorldPosition(int gameFieldIndex, int reelIndex, int lineIndex)
        {
            return _positionOnReelsDto.GetPositionOnReelsEngineDto( gameFieldIndex )
                                      .GetWorldPositionOnReels( reelIndex, lineIndex );
        }

        public void SetIconVisibility(int gameFieldIndex, int reelIndex, int lineIndex, bool isVisible)
        {
            Entity entity = _multiEngineReelEngineComponent.ReelEngines[gameFieldIndex].GetStopedEntity( reelIndex, lineIndex );
            _multiEngineReelEngineComponent.ReelEngines[gameFieldIndex].SetVisible( entity, isVisible );
        }

        public void SetIconDrawId(int gameFieldIndex, int reelIndex, int lineIndex, int iconDrawId)
        {
            // The drawable component slot is looked up by name on each call. TrySetEntityIndex
            // then writes the new draw id into that slot of the stopped entity.
            var drawableIndex = _multiEngineReelEngineComponent.ReelEngines[gameFieldIndex].EntitiesEngine.GetComponentIndex( ComponentNames.DrawableIndex );
            _multiEngineReelEngineComponent.ReelEngines[gameFieldIndex].GetStopedEntity( reelIndex, lineIndex ).TrySetEntityIndex( drawableIndex, iconDrawId );
        }

        public IExecutionToken PlayIconAnimation(int gameFieldIndex, int reelIndex, int lineIndex, string animationName = "")
        {
            var drawableIndex = _multiEngineReelEngineComponent.ReelEngines[gameFieldIndex].EntitiesEngine.GetComponentIndex( ComponentNames.DrawableIndex );
            var entity = _multiEngineReelEngineComponent.ReelEngines[gameFieldIndex].GetStopedEntity( reelIndex, lineIndex );
            var executionToken = new ExecutionToken();

            // The series runs the icon animation first and only then the function action that
            // marks the token ready. A caller waiting on IsReady therefore resumes once the
            // animation has finished. The icon's current draw id is read now, at call time, and
            // passed into the animation action.
            _animationPlayer.PlayInTemporaryChannel( new SeriesAction(
                                                    new PlayIconAnimationAction( _multiEngineReelEngineComponent.ReelEngines[gameFieldIndex],
                                                                                 new IconLocation( gameFieldIndex, reelIndex, lineIndex ),
                                                                                 entity.Get<int>( drawableIndex ),
                                                                                 animationName ),
                                                    new FuncIntervalAction( () => { executionToken.IsReady = true; }, true ) ) );

            return executionToken;
        }

        protected override bool HandleEvent(IEvent e)
        {
            if ( e is SlotStateInitEvent slotStateInitEvent )
            {
                _positionOnReelsDto = slotStateInitEvent.PositionOnReelsDto;
            }
            // The init event is not consumed. After the DTO is captured, the base handler still
            // receives the event and its result is returned.
            return base.HandleEvent(e);
        }
    }
}
