/*
 * Shows the end-of-scatter-bonus popup with the total win and a share checkbox. The back button
 * closes it with Show when the checkbox is down and NoShow otherwise. The constructor reads
 * _backButton, so the lookups in InitializeComponents must already have run by then.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Machines.Controllers.Commands;
using BRITEVEX.Shared.Tournamania.Views;
using SYDENOR.Common.UI;
using SF.Sound.Controller.Commands;
using BRITEVEX.Shared.Managers;
using BRITEVEX.Shared.Services.SlotStateService.SoundCodes;

namespace BRITEVEX.Machines.UI.Popups
{
    [MachinesSceneResource("popups/scatter/scene.object")]
    public class EndScatterBonusPopup : Popup<SharingPopupResult>
    {
        private CheckBox _shareCheckBox;
        private Button _backButton;
        private TextSceneObject _winText;

        /// <summary>
        /// The ids share, back_to_game and win_text must exist in the loaded scene, or the fields
        /// stay unresolved.
        /// </summary>
        protected override void InitializeComponents()
        {
            _shareCheckBox = _sceneObject.FindById<CheckBox>(FastString.Make("share"));
            _backButton = _sceneObject.FindById<Button>(FastString.Make("back_to_game"));
            _winText = _sceneObject.FindById<TextSceneObject>(FastString.Make("win_text"));
            base.InitializeComponents();
        }

        public EndScatterBonusPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _backButton.Clicked += () => 
                DoClose(_shareCheckBox.Down ? SharingPopupResult.Show : SharingPopupResult.NoShow);
        }

        /// <summary>
        /// Returns the popup itself so it can be chained after construction.
        /// </summary>
        public EndScatterBonusPopup WithPointsWin(double totalWin)
        {
            _winText.Text = totalWin.ToCommaSeparatedStringWithFractional();
            return this;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                ContentManager.UnLoad();
            }
        }
    }
}
