using BRITEVEX.Machines.UI.Popups.BonusRestore;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class BonusRestorePopupTests
    {
        // The bonus restore offer: play closes it completed (MachinesExecutionStrategies restores the bonus), close cancels it (the bonus is ignored).
        [Fact]
        public void PlayRestoresTheBonusAndCloseIgnoresIt()
        {
            var game = new Game(null);
            var root = new SceneObject(game, null);
            var play = new Button(game, null) { Id = FastString.Make("PlayBtn") };
            var close = new Button(game, null) { Id = FastString.Make("CloseBtn") };
            root.AddChild(play);
            root.AddChild(close);
            var popup = new BonusRestorePopup(root);
            OperationResult<Unit> closed = null;
            popup.Close += r => closed = r;

            play.DoClick();
            Assert.True(closed.IsCompleted);

            close.DoClick();
            Assert.True(closed.IsCancelled);
        }

        // An older popup shown from a node view context is among the game's top components until it closes, and its result is returned.
        [Fact]
        public async Task OlderPopupShownFromANodeContextReturnsItsResult()
        {
            var game = new Game(null);
            var root = new SceneObject(game, null);
            var play = new Button(game, null) { Id = FastString.Make("PlayBtn") };
            root.AddChild(play);
            root.AddChild(new Button(game, null) { Id = FastString.Make("CloseBtn") });
            var popup = new BonusRestorePopup(root);
            IViewContext context = new SYDENOR.Common.UI.ViewContext.ViewContext(new ContainerNode(null), new SYDENOR.Common.NavigationStack());

            Task<OperationResult<Unit>> shown = context.ShowModal(popup, CancellationToken.None);
            Assert.Contains(popup, game.Components.All);
            play.DoClick();

            Assert.True((await shown).IsCompleted);
            Assert.DoesNotContain(popup, game.Components.All);
            Assert.False(context.IsLocked);
        }
    }
}
