using Evtero.Scene;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels
{
    public partial class LucyOnReelsPromotionIconModel
    {
        /// <summary>
        /// The model over the game's older icon scene (GameEnvironment.Icons): its promotion icons are looked for in the
        /// scene's V3 canvas, where LucyOnReelsPromotionIconInjectComponent puts them (the scene taken as a ContainerNode).
        /// </summary>
        public LucyOnReelsPromotionIconModel(IIconModel currentModel, SceneObject icons, IIconNameConvention nameConvention,
            string animationName, params int[] promoIcons)
            : this(currentModel, (ContainerNode)icons, nameConvention, animationName, promoIcons)
        {
        }
    }
}
