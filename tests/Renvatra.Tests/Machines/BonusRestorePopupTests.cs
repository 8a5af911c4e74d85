using BRITEVEX.Machines.UI.Popups.BonusRestore;
using Evtero;
using Evtero.Scene;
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
    }
}
