/*
 * Binds a plain UI control to the coins scene resource, which is shown and hidden with the normal
 * hide animation.
 */
using SYDENOR.Common.UI;
using Evtero.Scene;

namespace BRITEVEX.Shared.LevelUp
{
    [SYDENOR.Common.UI.SceneResource("Coins/sceneLevelUpCoins.object", ScreenConstructor.UISceneWithNormalHideAnimation)]
    public class LevelUpCoins : UIControl
    {
        public LevelUpCoins(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
        }
    }
}
