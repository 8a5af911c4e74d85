/*
 * Fills the end-of-freespins popup with a spin count, a total win and a "win X multiplier = total"
 * formula, then closes it when the back button is clicked. Each With method returns the popup, so
 * calls can be chained. WithParams also posts the show event, so it should come after any text it
 * needs on screen. WithSharing must be called, or the back button has no handler at all. On a
 * click, the share checkbox and the sharing option together choose Share or Close; the popup then
 * stops its background sound, posts the hide event and closes with that result.
 */
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;

using System.Collections.Generic;
using System.Globalization;

using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2;
using Evtero.States;

using BRITEVEX.Shared.Tournamania.Views;
namespace BRITEVEX.Machines.UI.Popups
{
    [MachinesSceneResource(sceneObjectPath: "popups/freespins/win/scene.object")]
    public class PartitionedEndFreespinsPopup : BgSoundPopup
    {
        private const string HideStateName = "default";
        private const string ShowStateName = "show";
        /// <summary>
        /// The text lists hold every scene object with the matching id, because one id may appear
        /// several times; SetText writes the same string to each of them.
        /// </summary>
        private readonly List<SceneObject> _totalWinText;
        private readonly List<SceneObject> _spinsText;
        private readonly List<SceneObject> _formulaText;
        private readonly Button _backButton;
        private readonly CheckBox _share;

        /// <summary>
        /// Set by WithSharing. A Share result is possible only if this is true and the share
        /// checkbox is ticked.
        /// </summary>
        private bool _sharingOption;

        public PartitionedEndFreespinsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _totalWinText = _sceneObject.FindAllById<SceneObject>("txt_totalWin");
            _spinsText = _sceneObject.FindAllById<SceneObject>("txt_spins");
            _formulaText = _sceneObject.FindAllById<SceneObject>("txt_formulaText");
            _share = _sceneObject.FindById<CheckBox>("share");
            _backButton = _sceneObject.FindById<Button>("btn_backToGame");
        }

        public virtual PartitionedEndFreespinsPopup WithSpinsWin(int spinsWin)
        {
            // Formats with comma group separators and no decimals, so 12345 becomes "12,345".
            // Because the separator is given explicitly, the result does not follow the current
            // culture's grouping symbol.
            var spinsWinText = spinsWin.ToString(
                "N0", new NumberFormatInfo { NumberGroupSeparator = "," }
            );
            SetText(_spinsText, spinsWinText);

            return this;
        }

        public virtual PartitionedEndFreespinsPopup WithParams(double totalWin)
        {
            var totalWonString = totalWin.ToCommaSeparatedStringWithFractional();
            SetText(_totalWinText, totalWonString);

            // The show event is posted only here, after the total win text is written, so the
            // popup opens with that value already in place.
            _sceneObject.StateMachine.PostEvent(
                new ParamEvent<FastString>(ShowStateName));

            return this;
        }

        public virtual PartitionedEndFreespinsPopup WithFormula(double win, int multiplier, double totalWin)
        {
            // Builds "<win> X <multiplier> = <totalWin>" from three separate arguments. totalWin
            // is shown exactly as given and is not computed from win times multiplier.
            SetText(_formulaText, string.Format($"{win.ToCommaSeparatedStringWithFractional()} X {multiplier} = {totalWin.ToCommaSeparatedStringWithFractional()}")
            );

            return this;
        }

        public virtual PartitionedEndFreespinsPopup WithSharing(bool sharingOption)
        {
            _sharingOption = sharingOption;
            // The back button gets its handler only through this call.
            _backButton.Clicked += OnBackButtonClicked;

            return this;
        }

        void OnBackButtonClicked()
        {
            var result = SharingPopupResult.Close;
            // The result is Share only when the checkbox exists, is down and _sharingOption is
            // true. A missing checkbox leaves the result at Close.
            if (_share != null)
            {
                result = _share.Down && _sharingOption ? SharingPopupResult.Share : SharingPopupResult.Close;
            }

            // The handler is removed before closing, so a further click cannot run OnDone a second
            // time.
            _backButton.Clicked -= OnBackButtonClicked;
            OnDone(result);
        }

        protected void OnDone(SharingPopupResult result)
        {
            // Stops the background sound and moves the scene back to the default state before
            // DoClose hands the result on.
            BgSoundOff();
            _sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(HideStateName));
            DoClose(result);
        }

        public void SetText(List<SceneObject> textFields, string text)
        {
            foreach (var textField in textFields)
            {
                TextHelpers.ChangeText(textField, text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // During managed disposal, content loaded through ContentManager is unloaded after
                // the base class has finished its own disposal.
                ContentManager.UnLoad();
            }
        }
    }
}
