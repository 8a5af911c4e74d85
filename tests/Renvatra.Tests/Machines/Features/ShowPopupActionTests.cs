/*
 * Tests ShowPopupAction as an animation step. On Begin and Step it sends one event carrying a wait
 * action, and it stays busy until that wait action is skipped.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using Core.Controllers.Infra.Events;
using Xunit;

namespace Renvatra.Tests.Machines.Features
{
    public class ShowPopupActionTests
    {
        /// <summary>
        /// Keeps every dispatched or bubbled event so the test can count them.
        /// </summary>
        private class RecordingDispatcher : ISlotEventDispatcher
        {
            public readonly List<IEvent> Sent = new List<IEvent>();
            public void Dispatch(IEvent e) => Sent.Add(e);
            public void Bubble(IEvent e) => Sent.Add(e);
        }

        [Fact]
        public void ShowPopupAction_SendsItsEventOnce_AndWaitsUntilThePopupHandlerSkipsIt()
        {
            var dispatcher = new RecordingDispatcher();
            var info = new object();
            var action = new ShowPopupAction("ReelsJackpotShowPopupEvent", dispatcher, info);

            action.Begin();
            action.Step(0.1f);
            // Two steps still send only one event.
            action.Step(0.1f);

            var sent = Assert.IsType<SimpleEventWithId>(Assert.Single(dispatcher.Sent));
            Assert.Equal("ReelsJackpotShowPopupEvent", sent.Id);
            // The event data wraps the given info object together with the wait action the action
            // is waiting on.
            var data = Assert.IsType<WaitActionAndData>(sent.Data);
            Assert.Same(info, data.Data);
            Assert.False(action.IsDone);

            data.WaitAction.Skip = true; // what ShowPopupComponent does once the popup closes
            // After Skip is set, one more step lets the action finish.
            action.Step(0.1f);
            Assert.True(action.IsDone);
        }
    }
}
