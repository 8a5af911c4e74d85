/*
 * Runs scene objects inside a real game loop on a test platform, whose frame window the tests tick
 * by hand. The tests cover world positions of nested objects and interpolating actions driven by a
 * scene object's frame pulse. They also cover touch routing from a parent to the touchable child
 * under the point, and an event filter that takes an event before the object handles it. Each test
 * adds its root to the game and runs the game before ticking frames, so the objects take part in
 * the frame loop.
 */
using System.Collections.Generic;
using System.Threading;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Events.Filters;
using Evtero.Input;
using Evtero.Scene;
using Xunit;

namespace Renvatra.Tests.EvteroScene
{
    public class SceneObjectTests
    {
        /// <summary>
        /// Builds a single finger touch at a point; the touch tests wrap it in the events they send
        /// to the root.
        /// </summary>
        private static Touch TouchAt(int x, int y)
        {
            return new Touch(TouchDeviceType.Finger, true, 1, new Point(x, y), 0);
        }

        [Fact]
        public void A_child_is_placed_in_its_parent_and_an_action_on_the_scene_pulse_runs_to_its_end()
        {
            var platform = new TestPlatform();
            var game = new Game(platform);
            var root = new SceneObject(game, null);
            var child = new SceneObject(game, null);
            root.AddChild(child);
            // The child's world position is the sum of both offsets: (10,5) plus (1,2) gives
            // (11,7).
            root.Model.Position = new Vector2D(10, 5);
            child.Model.Position = new Vector2D(1, 2);
            game.AddComponent(root);
            game.Run();

            var values = new List<float>();
            // A linear float interpolation from 0 to 1 with duration 30; the lambda a + (b - a) *
            // t gives 0.5 at t = 0.5.
            var fade = new InterpolateAction<float>().WithParameters(30, 0f, 1f, (a, b, t) => a + (b - a) * t);
            fade.ValueChange += values.Add;
            // The activator feeds the action from the root's frame pulse once started.
            var activator = new ActionActivator(root.FramePulse, fade);
            activator.Start();
            // Ticks frames with short sleeps until the action finishes, capped at two seconds so a
            // stalled action fails the assertions instead of hanging the test.
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!fade.IsDone && clock.ElapsedMilliseconds < 2000)
            {
                platform.FrameWindow.Frame();
                Thread.Sleep(5);
            }

            Assert.Equal(new Vector2D(11, 7), child.Model.WorldPosition);
            Assert.True(fade.IsDone);
            // Once the action is done, the activator reports itself as no longer started.
            Assert.False(activator.Started);
            // The first and last reported values are the start value 0 and the end value 1.
            Assert.Equal(0f, values[0]);
            Assert.Equal(1f, values[values.Count - 1]);
        }

        [Fact]
        public void An_action_of_no_duration_ends_on_its_end_value()
        {
            var platform = new TestPlatform();
            var game = new Game(platform);
            var root = new SceneObject(game, null);
            game.AddComponent(root);
            game.Run();

            var values = new List<float>();
            // A zero duration must not leave the action unfinished: one frame is enough for it to
            // report the end value 1 and for the activator to stop.
            var jump = new InterpolateAction<float>().WithParameters(0, 0f, 1f, (a, b, t) => a + (b - a) * t);
            jump.ValueChange += values.Add;
            var activator = new ActionActivator(root.FramePulse, jump);
            activator.Start();
            platform.FrameWindow.Frame();

            Assert.False(activator.Started);
            Assert.Equal(1f, values[values.Count - 1]);
        }

        [Fact]
        public void A_touch_reaches_the_touchable_child_under_it_and_stops_there()
        {
            var platform = new TestPlatform();
            var game = new Game(platform);
            var root = new SceneObject(game, null) { IsTouchable = true, TouchableArea = new Rectangle(0, 0, 100, 100) };
            var child = new SceneObject(game, null) { IsTouchable = true, TouchableArea = new Rectangle(0, 0, 10, 10) };
            root.AddChild(child);
            child.Model.Position = new Vector2D(20, 20);
            game.AddComponent(root);
            game.Run();
            platform.FrameWindow.Frame();
            var touched = new List<SceneObject>();
            root.Touch += (o, t) => touched.Add(o);
            child.Touch += (o, t) => touched.Add(o);

            // The child's 10 by 10 area moved to (20,20) spans (20,20) to (30,30), so (25,25) is
            // handled by the child, stops there and is accepted.
            var onChild = new TouchEvent(TouchAt(25, 25));
            root.SendEvent(onChild);
            // (50,50) misses the child but lies inside the root's 100 by 100 area, so only the
            // root's handler fires.
            var beside = new TouchEvent(TouchAt(50, 50));
            root.SendEvent(beside);

            // The order child then root shows one handler per touch: the first touch never reached
            // the root.
            Assert.Equal(new[] { child, root }, touched);
            Assert.True(onChild.IsAccepted);
        }

        /// <summary>
        /// Records every event it sees and returns true, which takes each event away from its
        /// listener.
        /// </summary>
        private sealed class TakeAll : AbstractEventFilter
        {
            public readonly List<Event> Taken = new List<Event>();
            public override bool FilterEvent(IEventListener listener, Event e) { Taken.Add(e); return true; }
        }

        [Fact]
        public void An_event_filter_that_takes_the_event_keeps_it_from_the_scene_object()
        {
            var platform = new TestPlatform();
            var game = new Game(platform);
            var root = new SceneObject(game, null) { IsTouchable = true, TouchableArea = new Rectangle(0, 0, 100, 100) };
            game.AddComponent(root);
            game.Run();
            platform.FrameWindow.Frame();
            int touches = 0;
            root.Touch += (o, t) => touches++;
            var filter = new TakeAll();
            root.EventFilters.Add(filter);

            var e = new TouchEvent(TouchAt(5, 5));
            root.SendEvent(e);

            Assert.Single(filter.Taken);
            Assert.Equal(0, touches);
            // The taken event reaches no Touch handler, and being taken by this filter leaves it
            // unaccepted.
            Assert.False(e.IsAccepted);
        }
    }
}
