/*
 * Checks GesturesTranslator fed by a TouchPanel subclass that raises down, move and up touches by
 * hand. Translated carries a touch event, then an up event, then any gesture that recognized the
 * sequence. Gestures listen only while retained, and a disabled panel produces no events.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Events;
using Evtero.Input;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class GesturesTests
    {
        private sealed class ScreenTouches : TouchPanel
        {
            /// <summary>
            /// The boolean argument is true only for id 0; x and y form the location, and time is
            /// passed through unchanged.
            /// </summary>
            public void Press(int id, int x, int y, long time) { OnDown(new Touch(TouchDeviceType.Finger, id == 0, id, new Point(x, y), time)); }
            public void Drag(int id, int x, int y, long time) { OnMove(new Touch(TouchDeviceType.Finger, id == 0, id, new Point(x, y), time)); }
            public void Lift(int id, int x, int y, long time) { OnUp(new Touch(TouchDeviceType.Finger, id == 0, id, new Point(x, y), time)); }
        }

        [Fact]
        public void A_quick_touch_becomes_touch_up_and_tap_events_in_game_coordinates()
        {
            var panel = new ScreenTouches();
            // With both constructor arguments null, the locations asserted below equal the raw
            // screen points.
            var translator = new GesturesTranslator(null, null) { TouchPanel = panel };
            // Retain turns Tap on; without it no TapEvent is raised, as the last test shows.
            translator.GesturesGroup.Tap.Retain();
            var events = new List<Event>();
            translator.Translated += events.Add;

            panel.Press(0, 100, 200, 1000);
            panel.Lift(0, 104, 203, 1100);

            Assert.IsType<TouchEvent>(events[0]);
            // Touch keeps the press point and UpTouch keeps the lift point, 4 and 3 pixels apart.
            var up = Assert.IsType<UpEvent>(events[1]);
            Assert.Equal(new Point(100, 200), up.Touch.Location);
            Assert.Equal(new Point(104, 203), up.UpTouch.Location);
            Assert.IsType<TapEvent>(events[2]);
            Assert.Equal(3, events.Count);
        }

        [Fact]
        public void A_fast_long_move_is_a_swipe_along_its_main_axis_and_not_a_tap()
        {
            var panel = new ScreenTouches();
            var translator = new GesturesTranslator(null, null) { TouchPanel = panel };
            translator.GesturesGroup.Tap.Retain();
            translator.GesturesGroup.Swipe.Retain();
            var events = new List<Event>();
            translator.Translated += events.Add;

            panel.Press(0, 300, 500, 0);
            // Over 120 ms the finger moves 150 left and 20 down, so the horizontal axis dominates
            // and the swipe is Left.
            panel.Drag(0, 250, 510, 50);
            panel.Lift(0, 150, 520, 120);

            var swipe = Assert.IsType<SwipeEvent>(events[events.Count - 1]);
            Assert.Equal(SwipeDirection.Left, swipe.Direction);
            Assert.DoesNotContain(events, e => e is TapEvent);
        }

        [Fact]
        public void Released_gestures_stop_listening_and_a_disabled_panel_reports_nothing()
        {
            var panel = new ScreenTouches();
            var translator = new GesturesTranslator(null, null) { TouchPanel = panel };
            translator.GesturesGroup.Tap.Retain();
            // A Release that matches the Retain turns Tap off again, which leaves only the touch
            // and up events.
            translator.GesturesGroup.Tap.Release();
            var events = new List<Event>();
            translator.Translated += events.Add;

            panel.Press(0, 10, 10, 0);
            panel.Lift(0, 10, 10, 10);
            Assert.Equal(2, events.Count);

            panel.IsEnabled = false;
            panel.Press(0, 10, 10, 20);
            panel.Lift(0, 10, 10, 30);
            Assert.Equal(2, events.Count);
        }
    }
}
