/*
 * Adds a multiplier object and two dust objects to the free-spin bottom panel, each found by name
 * once at construction. It also exposes the inherited total-win and balance texts for value
 * animations and can blank the multiplier texts.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.UI.Panels;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game319
{
    class JadeEmpressFreeSpinBottomPanel : FreeSpinBottomPanel
    {
        public SceneObject Multiplier { get; private set; }
        public SceneObject FirstDust { get; private set; }
        public SceneObject SecondDust { get; private set; }

        public IEnumerable<TextSceneObject> TotalWinLabels
        {
            get { return TotalWinTexts; }
        }

        public IEnumerable<TextSceneObject> BalanceLabels
        {
            get { return BalanceTexts; }
        }

        public JadeEmpressFreeSpinBottomPanel(SceneObject sceneObject) : base(sceneObject)
        {
            Multiplier = sceneObject.BFSearch<SceneObject>("multiplier");
            FirstDust = sceneObject.BFSearch<SceneObject>("mult_dust_1");
            SecondDust = sceneObject.BFSearch<SceneObject>("mult_dust_2");
        }

        /// <summary>
        /// Empties every multiplier text rather than hiding the object. The component calls this
        /// when the multiplier is zero.
        /// </summary>
        public void ClearMultiplier()
        {
            foreach (TextSceneObject label in MultiplierTexts)
            {
                label.Text = string.Empty;
            }
        }
    }
}
