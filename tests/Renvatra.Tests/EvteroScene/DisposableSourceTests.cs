/*
 * Checks that showing a child through the null showing behaviour adds it to the view's components
 * at once, and that disposing the returned handle removes it again.
 */
using Evtero.Scene;
using SYDENOR.Common.UI.ViewContext;
using Xunit;

namespace Renvatra.Tests.EvteroScene
{
    public class DisposableSourceTests
    {
        [Fact]
        public void A_shown_child_stays_in_its_view_until_the_returned_disposable_is_disposed()
        {
            var view = new SceneObject(null, null);
            var child = new SceneObject(null, null);

            var shown = new NullShowingBeahaviour().Show(view, child);
            Assert.True(view.Components.Contains(child));

            shown.Dispose();
            Assert.False(view.Components.Contains(child));
        }
    }
}
