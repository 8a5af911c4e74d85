/*
 * Finds the scatter-pay popup's scene objects once, at construction, and exposes them with its
 * state names as public read-only members. The class has no behaviour of its own and leaves all
 * animation to callers.
 */
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource(sceneObjectPath: "popups/scatterPay/scene.object")]
    public class RiverBoatScatterPayPopup : UIControl
    {
        /// <summary>
        /// These state names are for callers to apply to the exposed objects; nothing inside this
        /// class uses them.
        /// </summary>
        public const string State_Play = "play";
        public const string State_Off = "off";
        public const string State_Static = "static";
        public const string State_Show = "show";
        public const string State_Default = "default";
        public const string State_WinStart = "win_start";
        public const string State_WinStaticFlying = "win_static_flying";

        public readonly SceneObject ScatterDiamond;
        public readonly SceneObject ScatterWin;
        public readonly SceneObject SplashCoins;
        public readonly SceneObject SoundFlyEfect;

        public RiverBoatScatterPayPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            ScatterDiamond = _sceneObject.BFSearch<SceneObject>("scatter_diamond");
            ScatterWin = _sceneObject.BFSearch<SceneObject>("scatter_win");
            SplashCoins = _sceneObject.BFSearch<SceneObject>("splash_coins");
            SoundFlyEfect = _sceneObject.BFSearch<SceneObject>("sound_fly_efect");
        }
    }
}
