/*
 * Holds the card views, the external card view manager and the images provider that the apply
 * screen receives together. The constructor stores the references as given, so the array is shared
 * with the caller, not copied.
 */
using BRITEVEX.ShinyWand.View.ApplyScreen.Card;
using BRITEVEX.SlotoCardsV2.API.Card;
using BRITEVEX.ShinyWand.Assets;

namespace BRITEVEX.ShinyWand.View.ApplyScreen
{
    public class ShinyWandApplyScreenParameters
    {
        public readonly ShinyWandApplyCardView[] Cards;
        public readonly IExternalCardViewManager ExternalCardViewManager;
        public readonly ShinyWandImagesProvider ImagesProvider;

        public ShinyWandApplyScreenParameters(ShinyWandApplyCardView[] cards, IExternalCardViewManager externalCardViewManager, ShinyWandImagesProvider imagesProvider)
        {
            Cards = cards;
            ExternalCardViewManager = externalCardViewManager;
            ImagesProvider = imagesProvider;
        }
    }
}
