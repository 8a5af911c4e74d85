/*
 * Wraps the free-spin bottom panel scene object. It locates the multiplier and the two dust effect
 * objects by breadth-first search under that object. It also exposes the inherited total-win and
 * balance text collections as read-only sequences so the panel component can animate them.
 */
namespace BRITEVEX.Machines.Slots.Games.Game332.FreeSpinBottomPanel
{
    using System.Collections.Generic;

    using Evtero.Scene;

    using UI.Panels;

    internal class PeterPanFreeSpinBottomPanel : FreeSpinBottomPanel
    {
        public SceneObject Multiplier { get; private set; }
        public SceneObject FirstDust { get; private set; }
        public SceneObject SecondDust { get; private set; }

        public IEnumerable<TextSceneObject> TotalWinLabels { get { return TotalWinTexts; } }

        public IEnumerable<TextSceneObject> BalanceLabels { get { return BalanceTexts; } }

        public PeterPanFreeSpinBottomPanel(SceneObject sceneObject)
            :
            base(sceneObject)
        {
            // The lookups run once in the constructor, so the object names must exist under the
            // panel root when the panel is created.
            Multiplier = sceneObject.BFSearch<SceneObject>("multiplier");
            FirstDust = sceneObject.BFSearch<SceneObject>("mult_dust_1");
            SecondDust = sceneObject.BFSearch<SceneObject>("mult_dust_2");
        }

        /// <summary>
        /// Blanks every multiplier text. The panel component calls this instead of SetMultiplier
        /// when the response carries a multiplier of zero.
        /// </summary>
        public void ClearMultiplier()
        {
            foreach (var multiplierText in MultiplierTexts)
            {
                multiplierText.Text = string.Empty;
            }
        }
    }
}
