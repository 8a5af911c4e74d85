/*
 * Adds a constructor overload that takes the icons as a SceneObject, converts them to
 * ContainerNode and chains to the ContainerNode constructor with the other arguments unchanged.
 */
using Evtero.Scene;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels
{
    public partial class LucyOnReelsPromotionIconModel
    {
        public LucyOnReelsPromotionIconModel(IIconModel currentModel, SceneObject icons, IIconNameConvention nameConvention,
            string animationName, params int[] promoIcons)
            : this(currentModel, (ContainerNode)icons, nameConvention, animationName, promoIcons)
        {
        }
    }
}
