/*
 * Adds a formula line to the end-of-scatter popup, in the form scatter win x bet = total, each
 * value formatted with comma grouping. The formula lookup runs after the base lookups, so
 * WithFormula needs InitializeComponents to have run first.
 */
using Evtero;
using Evtero.Scene;
using Evtero.Ext;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.Slots.Games.Game19
{
    [MachinesSceneResource("popups/end_scatter/scene.object")]
    class DownUnderScatterWinPopup : EndScatterBonusPopup
    {
        private TextSceneObject _formula;

        public DownUnderScatterWinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _formula = _sceneObject.FindById<TextSceneObject>("formula");
        }

        /// <summary>
        /// Formats the three values as given and does not check that the product matches the total.
        /// </summary>
        public DownUnderScatterWinPopup WithFormula(double scatterWin, double bet, double totalWin)
        {
            _formula.Text = string.Format("{0} x {1} = {2}",
                scatterWin.ToCommaSeparatedStringWithFractional(),
                bet.ToCommaSeparatedStringWithFractional(),
                totalWin.ToCommaSeparatedStringWithFractional());
            return this;
        }
    }
}
