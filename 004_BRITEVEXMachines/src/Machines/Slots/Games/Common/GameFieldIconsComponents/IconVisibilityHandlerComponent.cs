/*
 * Reacts to IconInfosEvent by showing or hiding reel icons. Each location in the event becomes a
 * ChangeReelIconVisibilityAction, and all of them are grouped into one parallel action that plays
 * in a temporary channel of the animation player. The base class uses the single game reel engine,
 * while the multi-engine subclass picks an engine per game field.
 */
using Core.Controllers.Infra.Events;
using ReelsEngine;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.GameFieldIconsComponents
{
    public class IconVisibilityHandlerComponent : SlotComponentBase
    {
        readonly IChannelControllable _animationPlayer;
        public IconVisibilityHandlerComponent(AnimationPlayerComponent animationPlayerComponent)
        {
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
        }

        protected override bool HandleEvent(IEvent e)
        {
            var iconInfosEvent = e as IconInfosEvent;
            if (iconInfosEvent != null)
                HandleIconVisibility(iconInfosEvent);
            // Every event, whether handled here or not, is still passed on to the base handler.
            return base.HandleEvent(e);
        }

        /// <summary>
        /// Ignores the index; the single-engine setup always uses GameEnvironment.ReelEngine.
        /// </summary>
        protected virtual ReelEngine GetReelEngine(int gameFieldIndex)
        {
            return GameEnvironment.ReelEngine;
        }

        void HandleIconVisibility(IconInfosEvent iconInfosEvent)
        {
            var parallelActionBuilder = ParallelActionBuilder.CreateActionBuilder();
            foreach (IIconLocation t in iconInfosEvent.Data)
            {
                // Only the id "ShowIconOnReelEventId" shows icons; any other id hides them.
                var showIcons = iconInfosEvent.Id == "ShowIconOnReelEventId";
                var reelEngine = GetReelEngine(t.GameFieldIndex);
                parallelActionBuilder.Add(new ChangeReelIconVisibilityAction(reelEngine, t.ReelIndex, t.LineIndex, showIcons));
            }
            // The whole batch plays as one action, so all listed icons change together.
            _animationPlayer.PlayInTemporaryChannel(parallelActionBuilder.Build());
        }
    }

    class MultiEngineIconVisibilityHandlerComponent : IconVisibilityHandlerComponent
    {
        readonly global::BRITEVEX.Machines.Slots.Components.DefaultReelsEngine.DefaultMultiEngineReelEngineComponent _multiEngineReelEngineComponent;

        public MultiEngineIconVisibilityHandlerComponent(global::BRITEVEX.Machines.Slots.Components.DefaultReelsEngine.DefaultMultiEngineReelEngineComponent multiEngineReelEngineComponent, AnimationPlayerComponent animationPlayerComponent) : base(animationPlayerComponent)
        {
            _multiEngineReelEngineComponent = multiEngineReelEngineComponent;
        }

        protected override ReelEngine GetReelEngine(int gameFieldIndex)
        {
            // The game field index selects the engine directly, so it must be a valid index into
            // ReelEngines.
            return _multiEngineReelEngineComponent.ReelEngines[gameFieldIndex];
        }
    }
}
