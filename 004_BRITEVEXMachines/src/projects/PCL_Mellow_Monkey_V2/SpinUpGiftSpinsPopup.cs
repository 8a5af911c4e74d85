/*
 * Popup that shows a spin count on one of two pages. Each builder method posts an event to the
 * pages state machine: "lose" for gift spins, "win" for free spins. It then writes the count into
 * the single text object that both pages share. The back-to-game button closes the popup with
 * Unit.Nothing.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
    [MachinesSceneResource("popups/giftspins/scene.object")]
    internal class SpinUpGiftSpinsPopup : Popup<Unit>
    {
        private readonly SceneObject _pages;
        private readonly TextSceneObject _spinsText;

        public SpinUpGiftSpinsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _pages = _sceneObject.FindById<SceneObject>("pages");
            _spinsText = _pages.FindById<TextSceneObject>("spins_win_text");
            var backToGameButton = _pages.FindById<Button>("back_to_game");
            backToGameButton.Clicked += () => DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Returns this so the call can be chained right after the popup is created. The page event
        /// is posted before the text is set.
        /// </summary>
        public virtual SpinUpGiftSpinsPopup WithGiftSpinsCount(int count)
        {
            _pages.PostStateMachineEvent("lose");
            SetSpinsWinText(count);
            return this;
        }

        public virtual SpinUpGiftSpinsPopup WithFreeSpinsCount(int count)
        {
            _pages.PostStateMachineEvent("win");
            SetSpinsWinText(count);
            return this;
        }

        /// <summary>
        /// Both pages use this one text object, so whichever builder method runs last sets the
        /// shown count.
        /// </summary>
        protected virtual void SetSpinsWinText(int count)
        {
            _spinsText.Text = count.ToString();
        }
    }
}
