/*
 * Explicit IIconModel implementation that routes icon requests. Indexes found in the promo icons
 * go to this model's own Icon and all others go to the base model. Sounds always come from the
 * base model.
 */
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Promotions.FastCash
{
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
