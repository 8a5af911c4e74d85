/*
 * Checks two touch hook modes on a running test game with one touchable object. An outside-only
 * hook lets touches on its object reach the object and, on a touch elsewhere, accepts that touch,
 * raises Canceled and removes itself from the navigation stack and the root's event filters. An
 * exclusive-everywhere hook accepts even a touch on its object, keeping it from the object, and
 * completes.
 */
using BRITEVEX.Shared;
using Evtero;
using Evtero.Components;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene;
using SYDENOR.Common;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class TouchHookTests
    {
        // A disposed Platform (other tests) leaves ContextMarshaller dropping the game's events: turn it back on.
        public TouchHookTests() { global::Evtero.ContextMarshaller.Disabled = false; }

        private sealed class NoSplash : ISplash
        {
            public void Show() { }
            public void Hide(ComponentRemoveMode removeMode) { }
        }

        /// <summary>
        /// A single finger touch at the given point; the other constructor arguments are the same
        /// for every touch here.
        /// </summary>
        private static TouchEvent TouchAt(int x, int y)
        {
            return new TouchEvent(new Touch(TouchDeviceType.Finger, true, 1, new Point(x, y), 0));
        }

        private static Navigator SceneWithButton(out SceneObject button)
        {
            var platform = new TestPlatform();
            var game = new Game(platform);
            var navigator = new Navigator(game, root => new NoSplash());
            // The touchable area is 10 by 10; once the object sits at (20, 20), the test expects a
            // touch at (25, 25) to hit it and one at (80, 80) to miss.
            button = new SceneObject(game, null) { IsTouchable = true, TouchableArea = new Rectangle(0, 0, 10, 10) };
            navigator.Root.AddChild(button);
            button.Model.Position = new Vector2D(20, 20);
            // The game runs and renders one frame before any touch is sent, so the placed object
            // is in the scene for hit testing.
            game.Run();
            platform.FrameWindow.Frame();
            return navigator;
        }

        [Fact]
        public void An_outside_only_hook_lets_a_touch_on_its_object_through_and_cancels_on_a_touch_outside_which_it_takes()
        {
            var navigator = SceneWithButton(out var button);
            var stack = new NavigationStack();
            var hook = new TouchHookLazy("panel", navigator, stack, null);
            int buttonTouches = 0, cancels = 0;
            button.Touch += (o, t) => buttonTouches++;
            hook.Canceled += () => cancels++;
            hook.Add(button);

            navigator.Root.SendEvent(TouchAt(25, 25));
            Assert.Equal(1, buttonTouches);
            Assert.Equal(0, cancels);
            // Adding the object pushes the hook onto the navigation stack, where it stays while
            // touches land on its object.
            Assert.Same(hook, stack.Last());

            var outside = TouchAt(80, 80);
            navigator.Root.SendEvent(outside);
            Assert.Equal(1, cancels);
            Assert.True(outside.IsAccepted);
            Assert.True(stack.IsEmpty);
            // The hook leaves no event filter on the root once it has canceled.
            Assert.Empty(navigator.Root.EventFilters);
        }

        [Fact]
        public void An_everywhere_exclusive_hook_also_takes_a_touch_on_its_object_and_ends()
        {
            var navigator = SceneWithButton(out var button);
            int buttonTouches = 0;
            button.Touch += (o, t) => buttonTouches++;
            // Apply hooks the given object and returns a task that the test expects to complete on
            // the first touch.
            var applied = TouchHook.Apply("popup", navigator, new NavigationStack(), null, ExclusivityState.ExclusiveEverywhere, button);

            var inside = TouchAt(25, 25);
            navigator.Root.SendEvent(inside);

            Assert.True(applied.IsCompleted);
            Assert.True(inside.IsAccepted);
            Assert.Equal(0, buttonTouches);
        }
    }
}
