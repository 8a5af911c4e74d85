/*
 * Checks that a stacked layout shows only the component mapped to its current state. This holds
 * even when that component joins the holder after the mapping was set and after Initialize ran.
 */
using Evtero;
using Evtero.Components;
using Evtero.Scene.Widgets;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class StackedLayoutTests
    {
        private sealed class Holder : ComplexGameComponent
        {
            public Holder() : base(null) { }
            /// <summary>
            /// Lets the test add children to the protected components list after the holder is
            /// initialized.
            /// </summary>
            public void Add(GameComponent c) { components.Add(c); }
        }

        [Fact]
        public void ShowsOnlyTheCurrentStatesComponentIncludingOneAddedAfterTheStateWasSet()
        {
            var holder = new Holder();
            var enabled = new ComplexGameComponent(null) { Id = "enabled" };
            var pressed = new ComplexGameComponent(null) { Id = "pressed" };
            holder.Add(enabled);
            var layout = new StackedLayout(holder);
            string shownAction = null;
            layout.CurrentComponentChanged += (c, action) => shownAction = action;
            layout.SetComponentForState(0, "enabled");
            // State 1 maps to pressed with the action name press, which CurrentComponentChanged
            // passes to its handler.
            layout.SetComponentForState(1, "pressed", "press");
            holder.Initialize();

            // pressed is added after Initialize, yet setting state 1 must still find and show it.
            holder.Add(pressed);
            layout.CurrentState = 1;

            Assert.Same(pressed, layout.Current);
            Assert.True(pressed.Visible);
            Assert.False(enabled.Visible);
            Assert.Equal("press", shownAction);
        }
    }
}
