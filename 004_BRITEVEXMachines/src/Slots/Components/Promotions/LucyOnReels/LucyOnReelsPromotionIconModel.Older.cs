/*
 * Explicit IIconModel implementation that routes icon requests. Indexes found in the promo icons
 * go to this model's own Icon and all others go to the current model. Sounds always come from the
 * current model.
 */
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels
{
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
