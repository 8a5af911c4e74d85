/*
 * Fills in the base roaming-wild hooks with visuals and sound. The holder is found by a configured
 * id. Each wild is moved from its start cell to its destination's world position after a delay.
 * While it moves, the wild switches to a roaming state, with multiplier text when the multiplier
 * is above 1, and the action waits for the render target's "show" state. Destinations with a reel
 * index below 0 are aimed at a point left of reel 0. Reset puts the wild and render target back
 * into "default". Sounds are started and stopped through state changes on sound nodes, and the
 * stop sound is optional.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.AnimationActions.Transform;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.RoamingWild;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.RoamingWild;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.RoamingWildWithMultipliers
{
    public class RoamingWildWithMultipliersActionSource : RoamingWildActionSource
    {
        /// <summary>
        /// Passed as the MoveAction duration for each wild; it defaults to 1650.
        /// </summary>
        private readonly int _iconMovingDuration;
        /// <summary>
        /// Delay before a wild starts moving; the show-state actions are not delayed.
        /// </summary>
        private readonly int _delayBeforeIconMove;
        /// <summary>
        /// Horizontal offset subtracted from reel 0's X to get the target for wilds that leave the
        /// reels.
        /// </summary>
        private readonly int _lastDestinationDeltaPosition;
        private readonly string _roamingFeatureHolder;
        /// <summary>
        /// Id of the stop-sound node; an empty string turns the stop sound off.
        /// </summary>
        private readonly string _roamingWildStopSoundId;

        public RoamingWildWithMultipliersActionSource(
            string roamingFeatureHolder,
            int iconMovingDuration = 1650,
            int delayBeforeIconMove = 200,
            int lastDestinationDeltaPosition = 300,
            string roamingWildStopSoundId = "")
        {
            _iconMovingDuration = iconMovingDuration;
            _delayBeforeIconMove = delayBeforeIconMove;
            _roamingFeatureHolder = roamingFeatureHolder;
            _roamingWildStopSoundId = roamingWildStopSoundId;
            _lastDestinationDeltaPosition = lastDestinationDeltaPosition;
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            // Looks up the holder by the configured id instead of the base's fixed id.
            FeatureHolder = featureInitializeContext.RootScene.FindById<ContainerNode>(_roamingFeatureHolder);
        }

        protected override AbstractIntervalAction SetIconToInitialPositionAction(AbstractNode iconSo, IIconLocation position, PositionOnReelsEngineDto positionOnReelsEngineDto)
        {
            return new ChangePositionOnReelAction(positionOnReelsEngineDto, position.ReelIndex, position.LineIndex, () => iconSo, true);
        }

        protected override AbstractIntervalAction GetWildMovingAnimation(AbstractNode root, PositionOnReelsEngineDto positionOnReelsEngineDto, IIconLocation fromPosition,
            IIconLocation toPosition, int multiplier)
        {
            var clonedWild = GetRoamingWildSceneObject(fromPosition, root);
            // The effect node is the child "render" of the render target with
            // RtWildRoamingEffectId; the cast below requires it to be a ControlNode.
            var renderTarget = root.FindById<RenderTargetNode>(RoamingWildWithMultipliersConstants.RtWildRoamingEffectId).FindById("render");
            var destitnation = GetDestinationSceneObject(positionOnReelsEngineDto, toPosition);
            // The show effect starts at once while the move branch waits first. With the defaults
            // the move branch lasts 200 plus 1650, which is 1850.
            return new ParallelInterval(ShowRoamingWild(clonedWild, (ControlNode)renderTarget, multiplier), new SeriesAction(new DelayAction(_delayBeforeIconMove), new MoveAction(clonedWild, destitnation, _iconMovingDuration)));
        }

        protected override AbstractIntervalAction ResetRoamingWildsAnimation(AbstractNode root, IIconLocation fromPosition)
        {
            var clonedWild = GetRoamingWildSceneObject(fromPosition, root);
            var renderTarget = root.FindById<RenderTargetNode>(RoamingWildWithMultipliersConstants.RtWildRoamingEffectId).FindById("render");

            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();
            // Returns the wild and the render target to "default" at the same time.
            actionBuilder.Add(HideRoamingWild(clonedWild, (ControlNode)renderTarget));

            return actionBuilder.Build();

        }

        protected override AbstractIntervalAction GetPlaySoundWildMoving(AbstractNode root)
        {
            // Starts the moving sound by driving the sound node's state machine with the "play"
            // and "default" states.
            var soundShipMoving = root.FindById<ControlNode>(RoamingWildWithMultipliersConstants.SoundShipMoving);
            return new PlaySoundViaStatesAction(
                "play", "default", 
                () => soundShipMoving, false, false, "0");
        }

        protected override AbstractIntervalAction GetStopSoundWildMoving(AbstractNode root)
        {
            var soundShipMoving = root.FindById<ControlNode>(RoamingWildWithMultipliersConstants.SoundShipMoving);
            // Stops the moving sound by putting the node's state machine back into "default".
            return new ChangeStateAction(
                "default",
                () => soundShipMoving.StateMachine, false);
        }

        protected override AbstractIntervalAction GetPlaySoundWildStop(AbstractNode root)
        {
            // With no configured id the stop sound is a zero-length action, and no node lookup
            // happens.
            if (_roamingWildStopSoundId == string.Empty)
            {
                return new EmptyIntervalAction(0);
            }
            var soundShipStop = root.FindById<ControlNode>(_roamingWildStopSoundId);
            return new PlaySoundViaStatesAction(
                "play", "default",
                () => soundShipStop, false, false, "0");
        }

        private Vector2D GetDestinationSceneObject(PositionOnReelsEngineDto positionOnReelsEngineDto, IIconLocation destPosition)
        {
            Vector2D sceneObject;
            // The exit marker -1 from the data builder lands here. For example, with the default
            // delta the target is reel 0's position on the same line, with X reduced by 300.
            if (destPosition.ReelIndex < RoamingWildWithMultipliersConstants.LastValidReelPosition)
            {
                sceneObject = positionOnReelsEngineDto.GetWorldPositionOnReels(RoamingWildWithMultipliersConstants.LastValidReelPosition, destPosition.LineIndex);
                sceneObject.X -= _lastDestinationDeltaPosition;
            }
            else
            {
                sceneObject = positionOnReelsEngineDto.GetWorldPositionOnReels(destPosition.ReelIndex, destPosition.LineIndex);
            }
            return sceneObject;
        }

        private AbstractIntervalAction ShowRoamingWild(ControlNode roamingWild, ControlNode renderTarget, int multiplier)
        {
            // A multiplier of 3 writes "3" to the wild and uses the multiplier state. A multiplier
            // of 1 or less uses the plain roaming state with no text.
            if (multiplier > 1)
            {
                return new ParallelInterval(
                    new ChangeTextAction(multiplier.ToString(), () => roamingWild, false),
                    new ChangeStateAction(RoamingWildWithMultipliersConstants.WildIconRoamingEffectMultiplierStateId, () => roamingWild.StateMachine, false),
                    new WaitStateAction("show", new StateMachineSource(() => renderTarget.StateMachine))
                    );
            }

            return new ParallelInterval(
                new ChangeStateAction(RoamingWildWithMultipliersConstants.WildIconRoamingEffectStateId, () => roamingWild.StateMachine, false),
                new WaitStateAction("show", new StateMachineSource(() => renderTarget.StateMachine))
                );
        }

        private AbstractIntervalAction HideRoamingWild(ControlNode roamingWild, ControlNode renderTarget)
        {
            return new ParallelInterval(
                new ChangeStateAction("default", () => roamingWild.StateMachine, false),
                new ChangeStateAction("default", () => renderTarget.StateMachine, false));
        }

        protected override AbstractIntervalAction SetDrawOrderAction(AbstractNode iconSo, MoveIconInfo iconInfo)
        {
            // Wrapping SetDrawOrder in an action sets the draw order when the action runs during
            // the start phase, not when the set is built.
            return new FuncIntervalAction(() => SetDrawOrder(iconSo, iconInfo), true);
        }



    }
}
