/*
 * Tests a navigation stack that keeps registered cancellables in order. CancelLast acts on the
 * most recently registered entry. An empty stack gives false and null.
 */
using SYDENOR.Common.Navigation;
using Xunit;

namespace Renvatra.Tests.Common
{
    public class NavigationStackTests
    {
        /// <summary>
        /// Records whether the stack called Cancel, so the test can tell which popup was cancelled.
        /// </summary>
        private class Popup : ICancellable
        {
            public bool Cancelled;

            public void Cancel()
            {
                Cancelled = true;
            }
        }

        [Fact]
        public void BackCancelsTheLastOpenedPopup()
        {
            var stack = new SYDENOR.Common.NavigationStack();
            var lobbyPopup = new Popup();
            var bonusPopup = new Popup();
            stack.Register(lobbyPopup);
            stack.Register(bonusPopup);

            Assert.True(stack.CancelLast());
            Assert.True(bonusPopup.Cancelled);
            Assert.False(lobbyPopup.Cancelled);

            // Once the cancelled popup is unregistered, the earlier one becomes Last again.
            stack.Unregister(bonusPopup);
            Assert.Same(lobbyPopup, stack.Last());
        }

        [Fact]
        public void BackOnEmptyStackDoesNothing()
        {
            var stack = new SYDENOR.Common.NavigationStack();

            Assert.False(stack.CancelLast());
            Assert.Null(stack.Last());
        }
    }
}
