/*
 * Builds a scene tree by hand from buttons and objects with the Ids given here, wraps it in
 * MachineUnlockedPopup, and records the result of its Close event.
 */
using BRITEVEX.Machines.UI.Popups.MachineUnlocked;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class MachineUnlockedPopupTests
    {
        // The unlocked-machine popup: play now closes it with PlayNow, and it is hidden when the machine can't start at once.
        [Fact]
        public void PlayNowClosesWithPlayNowAndIsHiddenWhenNotAllowed()
        {
            var game = new Game(null);
            var root = new SceneObject(game, null);
            var play = new Button(game, null) { Id = FastString.Make("PlayNowBtn") };
            play.AddChild(new TextSceneObject(game, null, null) { Id = FastString.Make("BtnName") });
            root.AddChild(play);
            root.AddChild(new Button(game, null) { Id = FastString.Make("BackToLobbyBtn") });
            root.AddChild(new Button(game, null) { Id = FastString.Make("CloseBtn") });
            root.AddChild(new SceneObject(game, null) { Id = FastString.Make("Icon1") });
            root.AddChild(new SceneObject(game, null) { Id = FastString.Make("Icon2") });
            var popup = new MachineUnlockedPopup(root);
            // Stays null until Close fires, so if the click does not close the popup, the next
            // assertion throws instead of failing on a value.
            OperationResult<MachineUnlockedPopupDestination> closed = null;
            popup.Close += r => closed = r;

            // CanPlayNow is set before the click, so the click finds play allowed.
            popup.CanPlayNow = true;
            play.DoClick();
            Assert.True(closed.IsCompleted);
            Assert.Equal(MachineUnlockedPopupDestination.PlayNow, closed.Result);

            // Turning the flag off afterwards must hide the play button itself.
            popup.CanPlayNow = false;
            Assert.False(play.Visible);
        }
    }
}
