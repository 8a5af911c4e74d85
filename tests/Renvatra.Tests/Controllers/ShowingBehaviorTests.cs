/*
 * Checks ShowModal on a view context. The popup is opened and its content placed under a FadeNode
 * added to the view. When the popup closes, the task completes with its result and the fade and
 * content leave the view.
 */
using System;
using System.Threading;
using Evtero.Ext.Scene;
using Evtero.Scene.V3;
using Renvatra.Tests.EvteroNodes;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using Xunit;
using ViewContext = SYDENOR.Common.UI.ViewContext.ViewContext;

namespace Renvatra.Tests.Controllers
{
    public class ShowingBehaviorTests
    {
        // A disposed Platform (other tests) leaves ContextMarshaller dropping the game's events: turn it back on.
        public ShowingBehaviorTests() { global::Evtero.ContextMarshaller.Disabled = false; }

        /// <summary>
        /// DoClose raises Closed with an OperationResult holding the given string, which is what
        /// the test expects to complete the ShowModal task.
        /// </summary>
        private sealed class Popup : IContentViewWithResult<string, AbstractNode>
        {
            public Popup(ContainerNode content) { Content = content; }
            public AbstractNode Content { get; }
            public bool Open;
            public event Action<OperationResult<string>> Closed = delegate { };
            public event Action Opened = delegate { };
            public void DoOpen() { Open = true; Opened(); }
            public void DoClose(string result) { Closed(new OperationResult<string>(result)); }
            public void Cancel() { }
            public void Dispose() { }
        }

        [Fact]
        public void A_popup_shown_with_the_default_behaviour_is_faded_in_over_the_view_and_removed_when_closed()
        {
            var game = new NodeTestGame().Game;
            var view = new ContainerNode(game);
            var popup = new Popup(new ContainerNode(game));
            var context = new ViewContext(view, new NavigationStack(), "Lobby");

            var shown = context.ShowModal(popup, CancellationToken.None);

            Assert.True(popup.Open);
            var fade = Assert.IsType<FadeNode>(Assert.Single(view.Children));
            // The content's grandparent is the fade node, so one node lies between them.
            Assert.Same(fade, popup.Content.Parent.Parent);

            popup.DoClose("ok");

            Assert.True(shown.IsCompleted);
            // The task's result is the OperationResult, and its Result is the string passed to
            // DoClose.
            Assert.Equal("ok", shown.Result.Result);
            Assert.Empty(view.Children);
            Assert.Null(popup.Content.Parent);
        }
    }
}
