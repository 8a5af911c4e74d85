/*
 * Shows a scatter game's total win in a popup whose back button closes it with Yes or No,
 * depending on whether the share checkbox is down. The With methods return the same popup so they
 * can be chained after creation, and disposal unloads the content manager once the base class has
 * disposed.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Behaviors;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Tournamania.Views;
using System;
using BRITEVEX.Machines.Controllers.Events;

namespace BRITEVEX.Machines.Slots.Games.Game317
{
    /// <summary>
    /// Represents a popup for Witchy wins scatter game.
    /// </summary>
    [MachinesSceneResource("popups/scatter/scene.object")]
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    internal class WitchyWinsScatterGamePopup : Popup<SharingPopupResult>
    {
        private readonly Button _back;
        private readonly CheckBox _share;
        private readonly TextSceneObject _totalWin;

        public WitchyWinsScatterGamePopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _back = _sceneObject.FindById<Button>("back_to_game");
            _share = _sceneObject.FindById<CheckBox>("share");
            _totalWin = _sceneObject.FindById<TextSceneObject>("total_win_text");
            // The result is read from the checkbox when the back button is clicked, so the player
            // can toggle sharing freely until then.
            _back.Clicked += () =>
            {
                var result = _share.Down
                    ? SharingPopupResult.Yes
                    : SharingPopupResult.No;

                DoClose(result);
            };
        }

        public WitchyWinsScatterGamePopup WithTotalWinText(string totalWinText)
        {
            _totalWin.Text = totalWinText;
            return this;
        }

        /// <summary>
        /// The action runs at once, while the popup is being built, not when it is shown or closed.
        /// </summary>
        public WitchyWinsScatterGamePopup WithAction(Action action)
        {
            action();
            return this;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Unloading happens only on explicit disposal and after base disposal, so the popup is
            // torn down before its content is released.
            if (disposing)
            {
                ContentManager.UnLoad();
            }
        }
    }
}
