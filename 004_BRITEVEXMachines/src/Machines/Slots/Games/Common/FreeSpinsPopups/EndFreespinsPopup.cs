/*
 * Base end-of-free-spins popup. Callers fill it through the chained With methods, each of which
 * returns the same instance; the back-to-game button then hides it with a sharing result taken
 * from the optional share checkbox and the SharingOption flag.
 */
using System.Collections.Generic;
using Evtero.Content;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    [MachinesSceneResource]
	class EndFreespinsPopup : FreeSpinsPopupWithButtonBase
    {
		/// <summary>
		/// Set through WithSharing; a checked box alone does not produce a Yes result unless this
		/// is true.
		/// </summary>
		protected bool SharingOption;
        protected readonly CheckBoxNode ShareCheckBox;
        readonly List<BitmapTextNode> _totalWinTexts;

        public EndFreespinsPopup(ControlNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
	        // All nodes with this id are collected, so every total-win text in the scene shows the
	        // same value.
	        _totalWinTexts = _sceneObject.FindAllById<BitmapTextNode>("txt_totalWin");
	        // May be null in scenes without a share checkbox; every use is guarded.
	        ShareCheckBox = _sceneObject.FindById<CheckBoxNode>("ckx_share");
        }

		public EndFreespinsPopup WithParams(string totalWin)
        {
            _totalWinTexts.ChangeText(totalWin);
            return this;
        }

        public EndFreespinsPopup WithSharingState(bool sharingChecked)
        {
	        if (ShareCheckBox != null)
	        {
		        ShareCheckBox.Checked = sharingChecked;
	        }

	        return this;
        }

        public EndFreespinsPopup WithSharing(bool sharingOption)
        {
            SharingOption = sharingOption;
            return this;
	    }

	    public EndFreespinsPopup WithFormula(string formulaText)
	    {
	    	var txtFormulaText = _sceneObject.FindAllById<BitmapTextNode>("txt_formulaText");
	    	txtFormulaText.ChangeText(formulaText);
	    	return this;
	    }

        protected override IReadOnlyList<ButtonNode> GetButtons()
        {
            return _sceneObject.FindAllById<ButtonNode>("btn_backToGame");
        }
        
        protected override void OnButtonClicked()
        {
			var sharingPopupResult = SharingPopupResult.No;
	        // Without a checkbox the result stays No; with one, Yes needs both the box checked and
	        // SharingOption set.
	        if (ShareCheckBox != null)
	        {
		        sharingPopupResult = ShareCheckBox.Checked && SharingOption
			        ? SharingPopupResult.Yes
			        : SharingPopupResult.No;
	        }

	        HidePopup(sharingPopupResult);
        }
    }
}
