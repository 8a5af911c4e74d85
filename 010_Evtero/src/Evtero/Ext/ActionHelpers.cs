/*
 * Runs interval actions on a component's game frame pulse and wraps them as tasks, then builds
 * move, scale, number-count and circle-transition animations on top. StartActionAsync is the core:
 * it begins the action, steps it on each FramePulsate with the elapsed milliseconds, and completes
 * the task when the action reports done or cancels it when the token fires. The void variants
 * start the same task and drop it, so callers cannot observe completion.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Actions;
using Evtero.Ext.Scene.Transition;
using Evtero.Scene;

namespace Evtero.Ext
{
    public static class ActionHelpers
    {
        public static Task WaitAsync(this GameComponent component, float milliseconds, CancellationToken token = default(CancellationToken))
        {
            return component.StartActionAsync(new EmptyAction(milliseconds), token);
        }

        public static Task<bool> StartActionAsync(this GameComponent component, AbstractIntervalAction action, CancellationToken token = default(CancellationToken))
        {
            var pulse = component.Game.FramePulse;
            var completion = new TaskCompletionSource<bool>();
            // Declared before assignment so the lambda can remove itself from FramePulsate.
            Action<float> step = null;
            // The lambdas capture this variable, not its value, so the registration assigned at
            // Register is the one disposed on completion.
            CancellationTokenRegistration registration = default(CancellationTokenRegistration);
            step = milliseconds =>
            {
                action.Step(milliseconds);
                // Each pulse advances the action; only once it reports done is the handler
                // removed, the registration released and the task set to true.
                if (!action.IsDone)
                    return;
                pulse.FramePulsate -= step;
                registration.Dispose();
                completion.TrySetResult(true);
            };
            // Begin runs before subscribing, so the first Step sees a started action.
            action.Begin();
            pulse.FramePulsate += step;
            if (token.CanBeCanceled)
            {
                // An already cancelled token runs this at once, before the task is returned;
                // cancellation stops stepping and calls End, and TrySetCanceled has no effect if
                // the task already completed.
                registration = token.Register(() =>
                {
                    pulse.FramePulsate -= step;
                    action.End();
                    completion.TrySetCanceled(token);
                });
            }
            return completion.Task;
        }

        public static Task StartSequenceAsync(this GameComponent component, params AbstractIntervalAction[] actions)
        {
            // Runs the actions one after another as a single SequenceAction; no token is passed,
            // so it cannot be cancelled.
            return component.StartActionAsync(new SequenceAction(actions));
        }

        public static void StartAction(this GameComponent component, AbstractIntervalAction action)
        {
            // The returned task is discarded.
            component.StartActionAsync(action);
        }

        public static AbstractIntervalAction GetMoveAction(this SceneObject obj, SceneObject to, int duration, SceneObject from = null)
        {
            var move = new MoveToObject(obj, to).WithDuration(duration);
            // Without from, the object moves from wherever it is now.
            if (from == null)
                return move;
            // With from, a first step places obj on from's world position, converted into the
            // parent's local space when the parent is a SceneObject, before the move starts.
            var place = new FuncAction(() =>
            {
                var parent = obj.Parent as SceneObject;
                obj.Model.Position = parent != null ? parent.TransformWorldToLocal(from.Model.worldPosition) : from.Model.worldPosition;
            });
            return new SequenceAction(place, move);
        }

        public static AbstractIntervalAction GetMoveAction(this Evtero.Scene.V3.AbstractNode node, Evtero.Scene.V3.AbstractNode to, int duration,
            Evtero.Scene.V3.AbstractNode from = null)
        {
            var move = new MoveToNode(node, to).WithDuration(duration);
            if (from == null)
                return move;
            var place = new FuncAction(() =>
            {
                // from's local origin in world space, converted into node's parent space when
                // there is a parent.
                var world = from.CalculateLocalToWorld(Vector2D.Zero);
                node.TransformModel.Position = node.Parent != null ? node.Parent.CalculateWorldToLocal(world) : world;
            });
            return new SequenceAction(place, move);
        }

        public static Task MoveAsync(this SceneObject obj, SceneObject to, float duration = 0, SceneObject from = null)
        {
            // duration is cast to int, dropping fractions: 250.9 becomes 250.
            return obj.StartActionAsync(obj.GetMoveAction(to, (int)duration, from));
        }

        public static void Move(this SceneObject obj, SceneObject to, float duration = 0, SceneObject from = null)
        {
            obj.StartAction(obj.GetMoveAction(to, (int)duration, from));
        }

        public static Task ScaleToAsync(this SceneObject obj, Vector2D scale, float duration)
        {
            var action = new InterpolateAction<Vector2D>()
                .WithParameters(duration, obj.Model.Scale, scale, (start, end, t) => start + (end - start) * t);
            action.ValueChange += value => obj.Model.Scale = value;
            return obj.StartActionAsync(action);
        }

        public static void ScaleTo(this SceneObject obj, Vector2D scale, float duration)
        {
            obj.ScaleToAsync(scale, duration);
        }

        public static Task AnimateDigitValueAsync(this SceneObject obj, double value, float duration)
        {
            var action = new InterpolateAction<double>()
                .WithParameters(duration, CurrentDigitValue(obj), value, (start, end, t) => start + (end - start) * t);
            action.ValueChange += current => SetDigitText(obj, current.ToCommaSeparatedString());
            return obj.StartActionAsync(action);
        }

        public static void AnimateDigitValue(this SceneObject obj, double value, float duration)
        {
            obj.AnimateDigitValueAsync(value, duration);
        }

        public static async Task<TransitionSceneObject> CenterScreenTransition(SceneObject scene, float duration, bool open)
        {
            var screen = scene.Game.GetCurrentProjection();
            var position = new Vector2D(screen.X, screen.Y);
            // The float projection size is rounded up: 799.2 becomes 800.
            var size = new Size((int)Math.Ceiling(screen.Width), (int)Math.Ceiling(screen.Height));
            // full is half the projection's diagonal: for 800 by 600 it is sqrt(800² + 600²) / 2 =
            // 500.
            var full = (float)Math.Sqrt(screen.Width * screen.Width + screen.Height * screen.Height) / 2;

            // Opening grows the circle from 0 to full; closing shrinks it from full to 0.
            var transition = scene.PrepareCircleTransition(position, size, open ? 0f : full);
            await transition.CircleTransition(open ? full : 0f, duration);
            // Only an opened transition is removed from the scene; a closed one stays as a child
            // and is returned to the caller.
            if (open)
                scene.RemoveChild(transition);
            return transition;
        }

        private static double CurrentDigitValue(SceneObject obj)
        {
            // Reads the first BaseTextLabel found, else the text of the first MultilineTextLabel.
            var label = obj.FindByType<BaseTextLabel>().FirstOrDefault();
            var text = label != null ? label.Text : obj.FindByType<MultilineTextLabel>().Select(m => m.Text).FirstOrDefault();
            // Keeps only digits, points and minus signs: "1,234.5" becomes "1234.5". Text that
            // still fails to parse, such as empty text or "12-3", counts as 0.
            var digits = new string((text ?? string.Empty).Where(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            double current;
            return double.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out current) ? current : 0;
        }

        private static void SetDigitText(SceneObject obj, string text)
        {
            // Every label FindByType returns gets the same text, not only the one
            // CurrentDigitValue read.
            foreach (var label in obj.FindByType<BaseTextLabel>())
                label.Text = text;
            foreach (var label in obj.FindByType<MultilineTextLabel>())
                label.Text = text;
        }
    }
}
