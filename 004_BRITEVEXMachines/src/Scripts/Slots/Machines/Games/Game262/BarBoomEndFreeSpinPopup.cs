/*
 * Popup shown at the end of free spins that adds a multiplier label and a formula line to the base
 * popup; the caller fills both through the chainable WithAdditionalParams.
 */
using Evtero.Ext;
using System;
using System.Globalization;
using Evtero.Scene;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
    internal class BarBoomEndFreeSpinPopup : EndFreeSpinPopup
    {
        private readonly TextSceneObject _multiplierText;
        private readonly TextSceneObject _formulaText;

        public BarBoomEndFreeSpinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _multiplierText = _sceneObject.FindById<TextSceneObject>("mult_mc_text");
            _formulaText = _sceneObject.FindById<TextSceneObject>("formula_text");
        }

        /// <summary>
        /// Writes "X" followed by the multiplier, and "freeSpinsWin X multiplier = finalWin" with
        /// both amounts in the comma-separated fractional format, then returns this so calls can
        /// chain.
        /// </summary>
        public BarBoomEndFreeSpinPopup WithAdditionalParams(double freeSpinsWin, double finalWin, int multiplier)
        {
            _multiplierText.Text = String.Format("X{0}", multiplier.ToString(CultureInfo.InvariantCulture));
            _formulaText.Text = String.Format("{0} X {1} = {2}",
                freeSpinsWin.ToCommaSeparatedStringWithFractional(), multiplier, finalWin.ToCommaSeparatedStringWithFractional());

            return this;
        }
    }
}
