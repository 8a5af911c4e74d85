using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Promotions.FastCash
{
    /// <summary>
    /// The promotion's model where the reels engine takes it (ReelsEngine.IIconModel gives scene objects and sound scene
    /// objects): the cash icons' nodes for the promotion's icons, the base model's icons and sounds for the others,
    /// as LucyOnReelsPromotionIconModel joins them.
    /// </summary>
    internal partial class FastCashPromotionIconModel
    {
        SceneObject IIconModel.Icon(int reelIndex, int iconIndex, bool animated)
        {
            if (!System.Linq.Enumerable.Contains(_promoIcons, iconIndex))
            {
                return _baseModel.Icon(reelIndex, iconIndex, animated);
            }
            return Icon(reelIndex, iconIndex, animated);
        }

        BaseSoundSceneObject IIconModel.GetIconSound(int iconIndex)
        {
            return _baseModel.GetIconSound(iconIndex);
        }
    }
}
