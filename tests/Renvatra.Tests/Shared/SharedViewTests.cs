using System.Threading;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using Xunit;
using ViewContext = SYDENOR.Common.UI.ViewContext.ViewContext;

namespace Renvatra.Tests.Shared
{
    public class SharedViewTests
    {
        private sealed class Popup : PopupV3<string>
        {
            public bool Shown;
            public Popup() : base(new ContainerNode(null), null) { }
            public override void OnShow() { Shown = true; }
        }

        [Fact]
        public void A_second_modal_popup_waits_until_the_first_is_closed()
        {
            var view = new ContainerNode(null);
            var context = new ViewContext(view, new NavigationStack(), "Lobby");
            var first = new Popup();
            var second = new Popup();

            var firstShown = context.ShowModal(first, CancellationToken.None);
            var secondShown = context.ShowModal(second, CancellationToken.None);

            Assert.True(first.Shown);
            Assert.False(second.Shown);
            Assert.Same(first, Assert.Single(view.Children));

            first.DoClose("collect");

            Assert.Equal("collect", firstShown.Result.Result);
            // the lock is handed on through the task scheduler: wait for it up to a bound
            Assert.True(SpinWait.SpinUntil(() => second.Shown, 5000));
            Assert.Same(second, Assert.Single(view.Children));

            second.Cancel();

            Assert.True(secondShown.Wait(5000));
            Assert.False(secondShown.Result.IsCompleted);
            Assert.Empty(view.Children);
        }
    }
}
