/*
 * Wraps game field model operations and icon movements as interval actions that can be sequenced
 * or run in parallel. Show, ShowReset, Hide, HideAll and PlayAll each capture their arguments in a
 * FuncIntervalAction, so the model is only touched when the action runs, not when the method is
 * called. The straight-line moves hand a factory lambda to GCFriendlyLazyAction, which puts off
 * the icon lookup and the move construction. BezierMoveAction instead reads positions at once.
 * Move targets are expressed in the coordinate space of Holder.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions;
using SM.AnimationActions.Bezier;
using BRITEVEX.Machines.Utils.Bezier;
using SM.AnimationActions.Common.ReferenceSource;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.ReferenceObject;

namespace BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter
{
    public class GameFieldActionSource
    {
        /// <summary>
        /// Container whose local space every move is computed in: it is passed to the MoveReference
        /// actions and used to invert-transform the Bezier destination.
        /// </summary>
        protected readonly ContainerNode Holder;
        protected readonly GameFieldModel GameFieldModel;

        public GameFieldActionSource(GameFieldModel gameFieldModel, ContainerNode holder)
        {
            GameFieldModel = gameFieldModel;
            Holder = holder;
        }

        public AbstractIntervalAction Show(string key, IIconLocation iconLocation)
        {
            // The lambda captures key and iconLocation, so the model call happens each time the
            // action is run rather than here.
            return new FuncIntervalAction(() => { GameFieldModel.Show(key, iconLocation); }, true);
        }

        public AbstractIntervalAction ShowReset(string key, IIconLocation iconLocation)
        {
            return new FuncIntervalAction(() => { GameFieldModel.ShowReset(key, iconLocation); }, true);
        }

        public AbstractIntervalAction Hide(IIconLocation iconLocation)
        {
            return new FuncIntervalAction(() => { GameFieldModel.Hide(iconLocation); }, true);
        }

        public AbstractIntervalAction HideAll()
        {
            return new FuncIntervalAction(() => { GameFieldModel.HideAll(); }, true);
        }

        public AbstractIntervalAction PlayAll(string key, string stateName)
        {
            return new FuncIntervalAction(() => { GameFieldModel.PlayAll(key, stateName); }, true);
        }

        public AbstractIntervalAction MoveToPinCenter(string key, IIconLocation iconLocation, ContainerNode destinationObject,
            int duration)
        {
            // The lambda runs only when the lazy action builds its inner action, so the icon
            // reference is resolved at that moment. The interpolation is linear: start 0, end 100
            // and time 0.25 give 0 + 100 * 0.25 = 25.
            return new GCFriendlyLazyAction(() => 
               new MoveReferenceToObject(
                        GameFieldModel.GetIconReferenceSource(key, iconLocation), 
                        destinationObject, Holder)
                    .WithInterpolateFunction((startValue, endValue, time) =>
                        startValue + (endValue - startValue) * time)
                .WithDuration(duration));
        }
        
        public AbstractIntervalAction MoveToPosition(string key, IIconLocation iconLocation, Vector2D destinationPosition ,int duration)
        {
            // Same deferred, linear scheme as MoveToPinCenter, but the target is a fixed position
            // rather than a node.
            return new GCFriendlyLazyAction(() => 
                new MoveReferenceToPosition(
                        GameFieldModel.GetIconReferenceSource(key, iconLocation), 
                        destinationPosition, Holder)
                    .WithInterpolateFunction((startValue, endValue, time) =>
                        startValue + (endValue - startValue) * time)
                    .WithDuration(duration));
        }

        public AbstractIntervalAction BezierMoveAction(string key, IIconLocation iconLocation,
            AbstractNode destinationObject,
            int duration, Vector2D firstPointParams, Vector2D secondPointParams)
        {
            // Unlike the straight-line moves, the lookup and both endpoints are fixed when this
            // method is called, so later movement of the icon or the destination is not followed.
            var referenceSource = GameFieldModel.GetIconReferenceSource(key, iconLocation);
            // Converts the destination's world position into Holder's space so that it matches the
            // space of referenceSource.Position.
            var globalPosition = Holder.TransformModel.InvertTransformVector(
                destinationObject.TransformModel.WorldTransform.Position);

            var bezierMoveAction = new BezierReferenceMoveActionBuilder(referenceSource,
                referenceSource.Position, globalPosition, duration);

            // The two parameter vectors are handed to the builder unchanged before Build.
            bezierMoveAction.WithParams(firstPointParams, secondPointParams);

            return bezierMoveAction.Build();
        }
        
        public AbstractIntervalAction PlayAndWaitAll(string key, string stateName)
        {
            IActionBuilder playAnimationBuilder = ParallelActionBuilder.CreateActionBuilder();
            // Adds one WaitStateAction for each resource source under the key to a single parallel
            // builder.
            foreach (var resourceSource in GameFieldModel.GetAllResourceSources(key))
            {
                // The control is found once, at build time, but the StateMachineSource lambda
                // reads control.StateMachine only when it is invoked.
                var control = resourceSource.FindByControl();
                var playAnimationAction = new WaitStateAction(stateName,
                    new StateMachineSource(() => control.StateMachine));
                playAnimationBuilder.Add(playAnimationAction);
            }

            return playAnimationBuilder.Build();
        }
    }
}
