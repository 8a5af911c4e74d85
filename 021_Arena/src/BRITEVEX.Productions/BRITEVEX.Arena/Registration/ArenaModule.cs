/*
 * Registers arena controllers, an arena component and a long list of UI views and popups with an
 * Autofac container builder. Register adds the controllers and the component, then hands off to
 * RegisterViews for the views. Almost every registration is ExternallyOwned, so the container
 * creates these objects but never disposes them; whoever resolves one must release it. Types
 * registered without As are resolved by their own concrete type.
 */
using Autofac;
using BRITEVEX.Arena.Arena.Arena.Facelift;
using BRITEVEX.Arena.Arena.SlimArena;
using BRITEVEX.Arena.Arena.SlimArena.Components;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.SlotoCards.Album.UI;
using BRITEVEX.SlotoCards.Set.UI;
using BRITEVEX.SlotoCards.Crafting.UI;
using BRITEVEX.SlotoCards.Prizes.UI;
using BRITEVEX.SlotoCards.Prizes.UI.Builder;
using BRITEVEX.SlotoCards.UI;
using BRITEVEX.SlotoCards.UI.Card;
using BRITEVEX.SlotoCards.WildCard.UI;
using BRITEVEX.SlotoCards.WildCard.UI.CardView;
using BRITEVEX.SlotoCards.ChoosePackage.UI;
using BRITEVEX.SlotoCards.History.UI;
using BRITEVEX.SlotoCards.MainGallery.UI;
using BRITEVEX.SlotoCards.GoldenBonus.View;
using BRITEVEX.BlastGame.Tutorial.UI;
using BRITEVEX.BlastGame.UI;
using BRITEVEX.BlastGame.UI.Popups;
using BRITEVEX.BlastGame.UI.ProgressPanel;
using BRITEVEX.Tutorial.View.Challenges;
using BRITEVEX.Tutorial.View.HiddenObjects;
using BRITEVEX.Tutorial.View.OnBoarding;
using BRITEVEX.SlotoCards.Ribbons.UI;
using BRITEVEX.SlotoCards.Rules.UI;
using BRITEVEX.SlotoCards.NotificationPopups;
using SM.RestoreYourBalance.View;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Registration
{
    public class ArenaModule : IModuleBootstrapper
    {
        /// <summary>
        /// No registration sets a scope, so each uses Autofac's default of a new instance per
        /// resolution. Order only matters when two registrations share a service, and then the
        /// later one wins by default.
        /// </summary>
        public void Register(ContainerBuilder builder)
        {
            // The Sm subclass is exposed only as FaceliftArenaController, so resolving
            // FaceliftArenaControllerSm directly fails. PropertiesAutowired also fills its public
            // settable properties from the container after construction.
            builder.RegisterType<FaceliftArenaControllerSm>()
                .As<FaceliftArenaController>()
                .PropertiesAutowired()
                .ExternallyOwned();

            builder.RegisterType<SlimArenaController>().ExternallyOwned();
            // Unlike the controllers, the redirector is container-owned: if it is disposable, the
            // lifetime scope that resolved it disposes it.
            builder.RegisterType<SlimArenaRedirector>().As<ISlimArenaRedirector>();

            // The two As calls share no instance, so resolving IArenaComponent and then
            // ISlimArenaComponent gives two separate SagaArenaComponent objects, not one object
            // behind both interfaces.
            builder.RegisterType<SagaArenaComponent>()
                .As<IArenaComponent>()
                .As<ISlimArenaComponent>()
                .ExternallyOwned();

            // The views go into the same builder, so all of them are in place once Register
            // returns.
            RegisterViews(builder);
        }

        /// <summary>
        /// Each view is registered under its concrete type, so consumers must request the exact
        /// class. Adding As&lt;...&gt; to a line would hide the class itself as a service unless
        /// AsSelf is also added.
        /// </summary>
        private static void RegisterViews(ContainerBuilder builder)
        {
            // Each resolution builds a fresh object, so two requests for the same popup type give
            // two distinct popups.
            builder.RegisterType<SlotoCardsWildCardAreYouSurePopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsWildCardSelectionPopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsWildCardSlider>().ExternallyOwned();
            builder.RegisterType<SlotoCardsWildCardSliderContainer>().ExternallyOwned();
            builder.RegisterType<WildCardScrollCardView>().ExternallyOwned();
            builder.RegisterType<WildCardScrollSetView>().ExternallyOwned();
            builder.RegisterType<WildCardSorryGameExpiredPopup>().ExternallyOwned();
            builder.RegisterType<WildCardTimeToExpirePopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsBackgroundSound>().ExternallyOwned();
            builder.RegisterType<SlotoCardsSmallCardBaseView>().ExternallyOwned();
            builder.RegisterType<PuzzleWildCardScrollCardView>().ExternallyOwned();
            builder.RegisterType<CollectiblesBigCardPopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsArchiveSetHeader>().ExternallyOwned();
            builder.RegisterType<SlotoCardsSetExtraBadge>().ExternallyOwned();
            builder.RegisterType<SlotoCardsSetHeader>().ExternallyOwned();
            builder.RegisterType<SlotoCardsSetPopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsRulesPopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsCraftingRibbon>().ExternallyOwned();
            builder.RegisterType<RegularSlotoCardsPrizesItem>().ExternallyOwned();
            builder.RegisterType<PuzzleSlotoCardsPrizesItem>().ExternallyOwned();
            // The only interface-only, container-owned entry in this list. Consumers must depend
            // on IPrizesSimpleItemModelBuilder, and the container disposes the builder with its
            // scope if it is disposable.
            builder.RegisterType<PrizesSimpleItemModelBuilder>().As<IPrizesSimpleItemModelBuilder>();
            builder.RegisterType<SlotoCardsPrizesPopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsPrizesSlider>().ExternallyOwned();
            builder.RegisterType<SlotoCardsPrizesSliderContainer>().ExternallyOwned();
            builder.RegisterType<TrsControl>().ExternallyOwned();
            builder.RegisterType<AceChallengeProgressPopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsHistoryItem>().ExternallyOwned();
            builder.RegisterType<SlotoCardsHistoryPopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsGoldenBonusNotifyPopup>().ExternallyOwned();
            builder.RegisterType<AlbumCompleteBenefitIndication>().ExternallyOwned();
            builder.RegisterType<CraftingCoinsAnimation>().ExternallyOwned();
            builder.RegisterType<CraftingMiniGamePopup>().ExternallyOwned();
            builder.RegisterType<CraftingPreviewPopup>().ExternallyOwned();
            builder.RegisterType<CraftingSelectionCardPopup>().ExternallyOwned();
            builder.RegisterType<CraftingSlider>().ExternallyOwned();
            builder.RegisterType<CraftingSliderContainer>().ExternallyOwned();
            builder.RegisterType<GoldenCardsBenefitIndication>().ExternallyOwned();
            builder.RegisterType<PuzzleCardsBenefitIndication>().ExternallyOwned();
            builder.RegisterType<ShinyCardsBenefitIndication>().ExternallyOwned();
            builder.RegisterType<GalleryAlbumItem>().ExternallyOwned();
            builder.RegisterType<GalleryAlbumsContent>().ExternallyOwned();
            builder.RegisterType<HeroesGalleryAlbumsContentView>().ExternallyOwned();
            builder.RegisterType<HeroesGalleryMenuView>().ExternallyOwned();
            builder.RegisterType<HeroesMainGalleryPopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsChoosePackageAllStarPopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsChoosePackageCraftPopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsAlbumCraftingBenefit>().ExternallyOwned();
            builder.RegisterType<SlotoCardsAlbumHeader>().ExternallyOwned();
            builder.RegisterType<SlotoCardsAlbumPopup>().ExternallyOwned();
            builder.RegisterType<SlotoCardsArchiveAlbumHeader>().ExternallyOwned();
            builder.RegisterType<SlotoCardsSlider>().ExternallyOwned();
            builder.RegisterType<SlotoCardsSliderContainer>().ExternallyOwned();
            builder.RegisterType<RestoreYourBalanceAreYouSurePopup>().ExternallyOwned();
            builder.RegisterType<RestoreYourBalancePopup>().ExternallyOwned();
            builder.RegisterType<RestoreYourBalanceSuccessPopup>().ExternallyOwned();
            // Removing a line here makes resolving that class throw, unless the container has
            // another source for concrete types.
            builder.RegisterType<OnBoardingLevelUpTutorialView>().ExternallyOwned();
            builder.RegisterType<OnBoardingProgressCoinsView>().ExternallyOwned();
            builder.RegisterType<OnBoardingProgressTutorialView>().ExternallyOwned();
            builder.RegisterType<OnBoardingSpinIntroView>().ExternallyOwned();
            builder.RegisterType<OnBoardingTutorialView>().ExternallyOwned();
            builder.RegisterType<OnBoardingUnlockFeatureView>().ExternallyOwned();
            builder.RegisterType<HiddenObjectTutorialView>().ExternallyOwned();
            builder.RegisterType<ChallengesTutorialTooltips>().ExternallyOwned();
            // The blast game views are externally owned like the rest, so a caller that resolves
            // one holding resources must dispose it itself.
            builder.RegisterType<BlastGamePopup>().ExternallyOwned();
            builder.RegisterType<BlastGameProgressPanel>().ExternallyOwned();
            builder.RegisterType<BlastGameGoAgainPopup>().ExternallyOwned();
            builder.RegisterType<BlastGameGoNextBoardPopup>().ExternallyOwned();
            builder.RegisterType<BlastGameGrandWinPopup>().ExternallyOwned();
            builder.RegisterType<BlastGameLosePopup>().ExternallyOwned();
            builder.RegisterType<BlastGameSmallWinPopup>().ExternallyOwned();
            builder.RegisterType<BlastGameSuperWinPopup>().ExternallyOwned();
            builder.RegisterType<BlastGameWelcomePopup>().ExternallyOwned();
            builder.RegisterType<BlastGameTutorialPopup>().ExternallyOwned();
            // If another module also registers UIControlV3, the registration added later is the
            // one Autofac resolves by default.
            builder.RegisterType<UIControlV3>().ExternallyOwned();
        }
    }
}
