using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels
{
    /// <summary>
    /// The promotion's model where the reels engine takes it (ReelsEngine.IIconModel gives scene objects and sound scene
    /// objects): the promotion icons' nodes and the current model's icons and sounds, as the newer members give them.
    /// </summary>
    public partial class LucyOnReelsPromotionIconModel
    {
        SceneObject IIconModel.Icon(int reelIndex, int iconIndex, bool animated)
        {
            if (System.Array.IndexOf(_promoIcons, iconIndex) < 0)
            {
                return _currentModel.Icon(reelIndex, iconIndex, animated);
            }
            return Icon(reelIndex, iconIndex, animated);
        }

        BaseSoundSceneObject IIconModel.GetIconSound(int iconIndex)
        {
            return _currentModel.GetIconSound(iconIndex);
        }
    }
}
