/*
 * Shows an in-app popup modally in a view context over a test game and ends it in two ways: a
 * touch down and up inside the image rectangle, and a call to Cancel. ShowModal returns a task
 * whose result wraps the popup's InAppPopupResult. The tap's result compares equal to Action while
 * also carrying the touch point and the touched rectangle.
 */
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Shared.InApp.Views;
using Evtero;
using Evtero.Events;
using Evtero.Input;
using Evtero.Scene.V3;
using SYDENOR.Common;
using Xunit;
using ViewContext = SYDENOR.Common.UI.ViewContext.ViewContext;

namespace Renvatra.Tests.Shared
{
    // An in-app popup shown in a view context: a tap on its image closes it with the action result carrying the touch,
    // the back button (a plain close) with Closed.
    public class InAppPopupResultTests
    {
        /// <summary>
        /// The 300 by 200 image rectangle at the origin is also the touchable area, so a touch
        /// anywhere inside it lands on the image.
        /// </summary>
        private sealed class ImageInApp : InAppPopupBase
        {
            public ImageInApp(Game game) : base(new ContainerNode(game), null, isCloseOnTap: true)
            {
                InAppImageRect = new Rectangle(0, 0, 300, 200);
                TouchableArea = InAppImageRect;
            }
        }

        private static Touch At(int x, int y) => new Touch(TouchDeviceType.Finger, true, 1, new Point(x, y), 0);

        [Fact]
        public async Task A_tap_on_the_image_gives_the_action_with_its_point_and_a_plain_close_gives_Closed()
        {
            var game = new Renvatra.Tests.EvteroNodes.NodeTestGame().Game;
            var view = new ContainerNode(game);
            var context = new ViewContext(view, new NavigationStack(), "Lobby");
            var noScale = SYDENOR.Common.UI.ViewContext.ShowingBehaviors<AbstractNode>.NoScaleShowingBehavior();

            var tapped = context.ShowModal(new ImageInApp(game), CancellationToken.None, noScale);
            // A tap is a touch event followed by an up event at the same point, both sent to the
            // view the context shows in. The point (120, 80) lies inside the 300 by 200 rectangle.
            view.SendEvent(new TouchEvent(At(120, 80)));
            view.SendEvent(new UpEvent(At(120, 80), At(120, 80)));
            var tap = (await tapped).Result;

            Assert.Equal(InAppPopupResult.Action, tap);
            Assert.Equal(new Point(120, 80), tap.TouchPoint);
            Assert.Equal(new Rectangle(0, 0, 300, 200), tap.TouchZoneRectangle);

            var popup = new ImageInApp(game);
            var closed = context.ShowModal(popup, CancellationToken.None, noScale);
            // ShowModal can return before the popup is attached, so Cancel waits up to 5000 ms for
            // a parent; if the wait runs out, the assertion fails first.
            Assert.True(SpinWait.SpinUntil(() => popup.Parent != null, 5000));
            popup.Cancel();

            Assert.Equal(InAppPopupResult.Closed, (await closed).Result);
        }
    }
}
