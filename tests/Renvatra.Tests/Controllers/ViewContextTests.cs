using System;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using Xunit;
using ViewContext = SYDENOR.Common.UI.ViewContext.ViewContext;

namespace Renvatra.Tests.Controllers
{
    public class ViewContextTests
    {
        [Fact]
        public void Disposing_a_view_context_cancels_its_token_and_its_childrens()
        {
            var context = new ViewContext(new ContainerNode(null), new NavigationStack(), "Root");
            var child = (ViewContext)context.CreateChild();

            context.Dispose();

            Assert.True(context.DisposeToken.IsCancellationRequested);
            Assert.False(context.IsAlive);
            Assert.False(child.IsAlive);
            Assert.Throws<ObjectDisposedException>(() => context.CreateChild());
        }

        [Fact]
        public async Task A_locked_context_holds_back_the_next_lock_until_it_is_disposed()
        {
            var view = new ContainerNode(null);
            IViewContext context = new ViewContext(view, new NavigationStack(), "Lobby");

            var first = await context.Lock();
            Assert.True(context.IsLocked);
            Assert.Same(view, first.View);
            Assert.Equal("Lobby", first.Id);

            var second = context.Lock();
            await Task.Delay(50);
            Assert.False(second.IsCompleted);

            first.Dispose();
            var secondLock = await second.WaitAsync(TimeSpan.FromSeconds(5));
            Assert.True(secondLock.IsAlive);
            Assert.False(first.IsAlive);

            secondLock.Dispose();
            Assert.False(context.IsLocked);
        }
    }
}
