/*
 * Free-spins bottom panel for this game that adds a multiplier holder and a detonator holder to
 * the shared panel, both looked up by name in the panel's scene tree for other components to use.
 */
using Evtero.Scene;
using BRITEVEX.Machines.UI.Panels;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
    internal class BarBoomFreeSpinsBottomPanel : FreeSpinBottomPanel
    {
        private const string MultiplierPrefix = "x";
        private const string MultiplierHolderName = "multiplier_holder";
        private const string DetonatorHolderName = "detonator";

        private readonly SceneObject _multiplierHolder;
        private readonly SceneObject _detonatorHolder;

        public SceneObject MultiplierHolder
        {
            get { return _multiplierHolder; }
        }

        public SceneObject DetonatorHolder
        {
            get { return _detonatorHolder; }
        }

        public BarBoomFreeSpinsBottomPanel(SceneObject sceneObject) : base(sceneObject)
        {
            _detonatorHolder = sceneObject.BFSearch<SceneObject>(DetonatorHolderName);
            _multiplierHolder = sceneObject.BFSearch<SceneObject>(MultiplierHolderName);
        }

        /// <summary>
        /// Prefixes "x" with no digit grouping, so 12 gives "x12".
        /// </summary>
        public static string GetMultiplierText(int value)
        {
            return MultiplierPrefix + value;
        }
    }
}
