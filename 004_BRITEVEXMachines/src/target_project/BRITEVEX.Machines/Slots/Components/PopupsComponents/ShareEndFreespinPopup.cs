/*
 * Defines the end-of-free-spins popup view. It fills every text node that shares the win,
 * spin-count or lose id, and picks the "lose", "win" or "win_share" page. When a back_to_game
 * button is clicked, it closes with Share or NotShare. The fluent With* methods configure the
 * popup before it is shown. WithParams writes the texts immediately, so any template change must
 * come before it.
 */
using System.Collections.Generic;
using System.Globalization;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    /// <summary>
    /// Loads the popup from this scene path, using the V1 scene format.
    /// </summary>
    [MachinesSceneResource("slot/popups/freespins/scene.object", ContentSystem.Scenes.SceneVersion.V1)]
    public class ShareEndFreespinPopup : PopupV3<SharingPopupResult>
    {
        /// <summary>
        /// A list because several nodes can share the same id, and each of them gets the same text.
        /// </summary>
        private readonly List<BitmapTextNode> _totalWinText;

        private readonly List<BitmapTextNode> _spinsWinText;

        private readonly List<BitmapTextNode> _spinsLoseText;
        
        private readonly CheckBoxNode _shareCheckBox;

        /// <summary>
        /// Set by WithParams; when false, the popup closes with NotShare even if the checkbox is
        /// ticked.
        /// </summary>
        private bool _canShare;

        /// <summary>
        /// Applied to the formatted total win; the default "{0}" shows the amount unchanged.
        /// </summary>
        protected string WinAmountTemplate = "{0}";

        public ShareEndFreespinPopup(
            ContainerNode rootSceneObject,
            IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
        {
            _totalWinText = rootSceneObject.FindAllById<BitmapTextNode>("total_win_text");
            _spinsWinText = rootSceneObject.FindAllById<BitmapTextNode>("spins_win_text");
            _spinsLoseText = rootSceneObject.FindAllById<BitmapTextNode>("spins_lose_text");
            
            _shareCheckBox = rootSceneObject.FindById<CheckBoxNode>("share");
            // Every node with this id closes the popup, not only the first one found.
            var buttons = rootSceneObject.FindAllById<ButtonNode>("back_to_game");
            foreach (var button in buttons)
                button.Clicked += OnClick;
        }

        private void OnClick()
        {
            OnDone(_canShare && _shareCheckBox.Checked ? SharingPopupResult.Share : SharingPopupResult.NotShare);
        }

        private void OnDone(SharingPopupResult result)
        {
            DoClose(result);
        }

        public virtual ShareEndFreespinPopup WithParams(double totalWin, int spinsWin, bool canShare)
        {
            _canShare = canShare;

            // Formats with a comma as the group separator and no decimals, whatever the current
            // culture: 12345 becomes "12,345".
            var spinsWinStr = spinsWin.ToString("N0", new NumberFormatInfo {NumberGroupSeparator = ","});
            foreach (var bitmapTextNode in _spinsWinText)
            {
                bitmapTextNode.TextLineRenderer.Text = spinsWinStr;
            }
            foreach (var bitmapTextNode in _spinsLoseText)
            {
                bitmapTextNode.TextLineRenderer.Text = spinsWinStr;
            }
            
            var totalWinStr = totalWin.ToCommaSeparatedStringWithFractional();
            
            foreach (var bitmapTextNode in _totalWinText)
            {
                bitmapTextNode.TextLineRenderer.Text = string.Format(WinAmountTemplate,totalWinStr);
            }
            
            // A total below 0.01 counts as a loss whatever canShare is. For example, 0.005 selects
            // "lose", 10 with canShare selects "win_share", and 10 without it selects "win".
            SetPage(totalWin < 0.01 ? "lose" : canShare ? "win_share" : "win");
            
            return this;
        }

        public ShareEndFreespinPopup WithSharingState(bool sharingChecked)
        {
            _shareCheckBox.Checked = sharingChecked;
            return this;
        }

        protected virtual void SetPage(string page)
        {
            // If there is no "pages" node or it has no state machine, no page is selected and
            // nothing fails.
            var pages = _sceneObject.BfSearch<ControlNode>("pages");
            if (pages != null && pages.StateMachine != null)
            {
                pages.PostStateMachineEvent(page);
            }
        }

        /// <summary>
        /// Affects only texts that WithParams writes afterwards.
        /// </summary>
        protected ShareEndFreespinPopup WithWinAmountTemplate(string template)
        {
            WinAmountTemplate = template;
            return this;
        }

    }
}
