/*
 * Checks a rectangular touch filter attached to a button that sits inside an offset panel. A touch
 * inside the button's world rectangle passes through unfiltered. A touch outside it is taken,
 * marked accepted and reported once through the outside-area event.
 */
using Evtero;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using XLog;
using Xunit;
using TouchFilter = SYDENOR.Common.RectangularTouchFilter;

namespace Renvatra.Tests.EvteroNodes
{
    public class TouchAreaTests
    {
        public TouchAreaTests()
        {
            // Every test class instance runs this constructor, so the check keeps the log manager
            // from being initialized again once a config already exists.
            if (LogManager.Default.Config == null)
                LogManager.Init(new LogConfig(null));
        }

        /// <summary>
        /// Wraps a single finger touch at the given screen point in a touch event; the other touch
        /// arguments are the same for every touch in this test.
        /// </summary>
        private static TouchEvent At(int x, int y)
        {
            return new TouchEvent(new Touch(TouchDeviceType.Finger, true, 1, new Point(x, y), 0));
        }

        [Fact]
        public void A_touch_filter_allows_the_widgets_world_area_and_takes_touches_outside_it()
        {
            var game = new NodeTestGame().Game;
            var panel = new ContainerNode(game);
            panel.TransformModel.Position = new Vector2D(100, 50);
            // The button's world rectangle adds its offset (10,20) and the panel's (100,50) to its
            // 30 by 40 bounds: x from 0+10+100=110 to 140, y from 0+20+50=70 to 110.
            var button = new WidgetNode(game) { BoundingRect = new Rectangle(0, 0, 30, 40) };
            button.TransformModel.Position = new Vector2D(10, 20);
            panel.AddChild(button);
            var outside = 0;
            var filter = new TouchFilter(TouchFilter.Mode.Size, "test", ExclusivityState.Exclusive, button);
            filter.TouchOutsideAllowedAreas += () => outside++;

            // the button covers (110,70)-(140,110) on screen
            Assert.False(filter.FilterEvent(button, At(120, 100)));
            Assert.Equal(0, outside);

            // (60,100) lies left of x=110, so the filter returns true to take the event, raises
            // the outside event once and marks the event accepted.
            var taken = At(60, 100);
            Assert.True(filter.FilterEvent(button, taken));
            Assert.Equal(1, outside);
            Assert.True(taken.IsAccepted);
        }
    }
}
