using System;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Dtos;
using BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Implementation;
using Evtero;
using Evtero.Scene;
using Newtonsoft.Json;
using SYDENOR.Common.UI;
using Xunit;

namespace Renvatra.Tests.Jobs
{
    public class OlderUiAndRestoreTests
    {
        private sealed class IntPopup : Popup<int>
        {
            public IntPopup(SceneObject root) : base(root) { }
        }

        // A restored bonus: each pick the server lists in RESTORE_CHOISES gets the amount at the same place in RESTORE_VALUES, shown as won.
        [Fact]
        public void RestoredPicksPairServerChoicesWithTheirValues()
        {
            var response = JsonConvert.DeserializeObject<CommonResponse>(
                "{\"additionalValues\":{\"RESTORE_CHOISES\":[4,1],\"RESTORE_VALUES\":[250,0]}}");

            var items = new DefaultRestoreItemInfoBuilder().Build(response);

            Assert.Equal(new[] { 4, 1 }, Array.ConvertAll(items, i => i.Id));
            Assert.Equal(new[] { 250L, 0L }, Array.ConvertAll(items, i => i.Value));
            Assert.All(items, i => Assert.Equal(ItemInfoState.Win, i.ItemState));
            Assert.All(items, i => Assert.False(i.Selected));
        }

        // A popup closed with a result hands that result to its Close listeners; the back button closes it cancelled.
        [Fact]
        public void PopupClosedWithAResultReportsItAndBackCancels()
        {
            var game = new Game(new TestPlatform());
            var popup = new IntPopup(new SceneObject(game, null));
            OperationResult<int> closed = null;
            popup.Close += r => closed = r;

            popup.DoClose(7);
            Assert.True(closed.IsCompleted);
            Assert.Equal(7, closed.Result);

            popup.Cancel();
            Assert.True(closed.IsCancelled);
        }
    }
}
