/*
 * Popup shown when free spins end. It writes the formatted total win into every text object with
 * id "total_win_text" and picks the "win" or "lose" page.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Shared.Extentions;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game12
{
    [MachinesSceneResource("popups/freespins/scene.object")]
    class OrientalSecretsEndFreeSpinPopup : EndFreeSpinPopup
    {
        private readonly List<TextSceneObject> _totalWinText;

        public OrientalSecretsEndFreeSpinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _totalWinText = _sceneObject.FindAllById<TextSceneObject>((FastString)"total_win_text");
        }

        public override EndFreeSpinPopup WithTotalWin(double totalWin)
        {
            // Each comma separator in the formatted number becomes the letter 'a' before display.
            var str = totalWin.ToCommaSeparatedStringWithFractional().Replace(',', 'a');

            foreach (var textSceneObject in _totalWinText)
            {
                textSceneObject.Text = str;
            }

            // Totals at or below 0.00001 show the "lose" page, so 0 and tiny floating remainders
            // count as no win.
            SetPage(totalWin > 0.00001f ? "win" : "lose");
            return this;
        }
    }
}
