/*
 * Registers the payment page template's services, commands, presenters, model builders, result
 * composers, adjuster options and views with an Autofac ContainerBuilder. Lifetimes differ by
 * role. The service pair and asset settings live per lifetime scope, and the asset repository is
 * one instance for the whole container. Commands, presenters and views are made per resolve and
 * marked externally owned, so the container never disposes them. Adjuster options are keyed by
 * PaymentPageTemplateBenefitAdjusterType and reached through
 * PaymentPageTemplateBenefitAdjusterOptionActivator. Several builders and composers share one
 * interface: resolving it as IEnumerable yields every registration, while a single resolve yields
 * only the last one registered.
 */
using Autofac;
using Autofac.Core;
using PaymentPageTemplate.Command;
using PaymentPageTemplate.DynamicAssets;
using PaymentPageTemplate.DynamicAssets.DynamicIcons;
using PaymentPageTemplate.API.DynamicIconsContract;
using PaymentPageTemplate.Model.Builder;
using PaymentPageTemplate.Model.BenefitAdjuster;
using PaymentPageTemplate.Model.BenefitAdjuster.Option;
using PaymentPageTemplate.Presenter;
using PaymentPageTemplate.Presenter.CardPresenters;
using PaymentPageTemplate.Provider;
using PaymentPageTemplate.ResultComposer;
using PaymentPageTemplate.Model.BenefitData.Builder;
using PaymentPageTemplate.Service;
using PaymentPageTemplate.View;
using PaymentPageTemplate.View.Benefits;
using PaymentPageTemplate.ViewModel;
using BRITEVEX.AutofacExtensions;
using PaymentPageTemplate.API;
using PaymentPageTemplate.API.View.Benefits;
using PaymentPageTemplate.Model.BenefitAdjuster.Option.Contract;

namespace PaymentPageTemplate.Registration
{
    public class PaymentPageTemplateModule : IModuleBootstrapper
    {
        /// <summary>
        /// Must run on the builder before its Build call; the registrations only reach a container
        /// built afterwards.
        /// </summary>
        public void Register(ContainerBuilder builder)
        {
            // The concrete service is registered only as itself, so IPaymentPageTemplateService
            // resolves to PaymentPageTemplateServiceAssetsDecorator instead. Both are per lifetime
            // scope, so every request for either type within one scope returns the same instance,
            // and a new scope gets new ones.
            builder.RegisterType<PaymentPageTemplateService>()
                .AsSelf()
                .InstancePerLifetimeScope()
                ;

            builder.RegisterType<PaymentPageTemplateServiceAssetsDecorator>()
                .As<IPaymentPageTemplateService>()
                .InstancePerLifetimeScope()
                ;

            // Externally owned with no lifetime call means a fresh command per resolve that the
            // container does not track for disposal; whoever resolves it must dispose it if it is
            // disposable. The same holds for the other externally owned commands, presenters and
            // views below.
            builder.RegisterType<PaymentPageTemplatePurchaseCommand>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateComposeResultCommand>()
                .ExternallyOwned()
                ;

            // Any request for IPaymentPageDynamicAssetsProvider gets the default icons provider; a
            // later registration against that interface would replace it for single resolves.
            builder.RegisterType<DefaultDynamicIconsProvider>()
                .As<IPaymentPageDynamicAssetsProvider>()
                .ExternallyOwned()
                ;

            builder.RegisterType<CollectDynamicBenefitAssetsCommand>()
                .As<ICollectDynamicBenefitAssetsCommand>()
                .ExternallyOwned()
                ;

            builder.RegisterType<UpdateDynamicIconsCommand>()
                .As<IUpdateDynamicBenefitIconsCommand>()
                .ExternallyOwned()
                ;

            builder.RegisterType<DisposeDynamicIconsCommand>()
                .As<IDisposeDynamicBenefitIconsCommand>()
                .ExternallyOwned()
                ;

            builder.RegisterType<GetDynamicIconCommand>()
                .As<IGetDynamicBenefitIconCommand>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateFilterSupportedBundlesCommand>()
                .ExternallyOwned()
                ;

            // Explicitly per dependency and not externally owned: each consumer gets its own
            // formatter, and the owning lifetime scope disposes it if it is disposable.
            builder.RegisterType<PaymentPageTemplateCurrencyFormatter>()
                .As<ICurrencyFormatter>()
                .InstancePerDependency()
                ;

            // CardModel
            builder.RegisterType<PaymentPageTemplateCardViewModel>()
                ;
            
            // The card view model above has no lifetime or ownership call, so it is created per
            // resolve and tracked by its scope for disposal, unlike the externally owned
            // presenters that follow.
            builder.RegisterType<PaymentPageTemplateCardLegacyPresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardBuyButtonPresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateMostPopularPresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardPriceDiscountBadgePresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardBestValuePresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardMainIconPresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardDynamicIconPresenter>()
                .ExternallyOwned()
                ;

            // The group and the provider are exposed only through their interfaces, so resolving
            // either by its class name fails, unlike the card presenters registered by concrete
            // type.
            builder.RegisterType<PaymentPageTemplateCardPresentersGroup>()
                .As<IPaymentPageTemplateCardPresentersGroup>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardPresenterProvider>()
                .As<IPaymentPageTemplateCardPresenterProvider>()
                .ExternallyOwned()
                ;

            // Card V2
            builder.RegisterType<PaymentPageTemplateCardV2RootPresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardV2SaleBadgePresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardV2CouponBadgePresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardV2CouponParticlesPresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardV2AvailabilityPresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardV2BuyButtonPresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardV2BenefitsPresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardV2BenefitIconPresenter>()
                .ExternallyOwned()
                ;

            builder.RegisterType<PaymentPageTemplateCardV2DynamicArtPresenter>()
                .ExternallyOwned()
                ;

            // One repository instance is shared by every lifetime scope and disposed only with the
            // root container. A per-scope service taken in its constructor would therefore come
            // from the root scope and outlive every child scope.
            builder.RegisterType<DynamicAssetsRepository>()
                .SingleInstance()
                ;

            // Each lifetime scope gets its own settings instance, separate from the shared
            // repository above.
            builder.RegisterType<DynamicAssetsSettings>()
                .InstancePerLifetimeScope()
                ;

            // Model builders use the default per-dependency lifetime and are reachable only by
            // interface, so each resolve creates a new builder.
            builder.RegisterType<PaymentPageTemplateBenefitModelBuilder>().As<IPaymentPageTemplateBenefitModelBuilder>();
            builder.RegisterType<PaymentPageTemplateCardHolderModelBuilder>().As<IPaymentPageTemplateCardHolderModelBuilder>();
            builder.RegisterType<PaymentPageTemplateCardModelBuilder>().As<IPaymentPageTemplateCardModelBuilder>();
            builder.RegisterType<PaymentPageTemplateModelBuilder>().As<IPaymentPageTemplateModelBuilder>();
            builder.RegisterType<PaymentPageTemplateOptionModelBuilder>().As<IPaymentPageTemplateOptionModelBuilder>();

            // ResultComposer collections
            builder.RegisterType<PaymentPageTemplateResultComposerCoins>().As<IPaymentPageTemplateResultComposer>();
            builder.RegisterType<PaymentPageTemplateResultComposerGems>().As<IPaymentPageTemplateResultComposer>();
            builder.RegisterType<PaymentPageTemplateResultComposerLevelBoom>().As<IPaymentPageTemplateResultComposer>();
            builder.RegisterType<PaymentPageTemplateResultComposerStarDice>().As<IPaymentPageTemplateResultComposer>();
            builder.RegisterType<PaymentPageTemplateResultComposerMegaBonanza>().As<IPaymentPageTemplateResultComposer>();

            // Every benefit data builder is registered against the same interface. Resolving
            // IEnumerable of IPaymentPageTemplateBenefitDataModelBuilder yields one instance per
            // registration line, in registration order, and a single resolve gets the last one.
            builder.RegisterType<PaymentPageTemplateBenefitCocktailBonusModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitCoinsModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitLevelBoomBoosterModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitLuckySpinModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitMegaBonanzaBoosterModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitSlotoCardsModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitExtraPicksModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitAdditionalGiftCardsModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitDoorsTicketsModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitHintsModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitSlotoClubModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitSnakesDiceRollModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitStarDiceBoosterModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitTrsPointsModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitTwoHrPowerModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitCollectAllModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitGiftCardModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitSecondCurrencyModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitStampModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitChallengeExtendModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitTimeMachineWinModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitTimeMachineBatteryModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitProgressionBoosterSpinsModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitProgressionBoosterExtraSpinsModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitDataPachinkoModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitLeprechaunModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitCalendarEventModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitDataHiddenObjectExtraTimeModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitPachinkoJackpotBallsBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitCreateLootboxBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitSlotoBucksModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitJourneyModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitCoinsModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitSlotMissionsPowerUpModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitCasinoGuardBoosterModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();
            builder.RegisterType<PaymentPageTemplateBenefitChooseYourFeatureModelBuilder>().As<IPaymentPageTemplateBenefitDataModelBuilder>();

            // Resolved by concrete type, created per resolve and never disposed by the container.
            builder.RegisterType<PaymentPageTemplateBenefitAdjuster>()
                .ExternallyOwned();

            // Options are keyed by adjuster type, so only PaymentPageFacelift and ExtraBenefitsBox
            // resolve; ResolveKeyed with any other enum value throws
            // ComponentNotRegisteredException. A new option type needs its own keyed registration
            // here.
            builder.RegisterType<PaymentPageFaceliftBenefitAdjusterOption>()
                .Keyed<IPaymentPageTemplateBenefitAdjusterOption>(PaymentPageTemplateBenefitAdjusterType.PaymentPageFacelift);

            builder.RegisterType<ExtraBenefitsBoxBenefitAdjusterOption>()
                .Keyed<IPaymentPageTemplateBenefitAdjusterOption>(PaymentPageTemplateBenefitAdjusterType.ExtraBenefitsBox);

            // With no lifetime call, a new activator is built per resolve. Its delegate resolves
            // options on demand, so
            // Activator(PaymentPageTemplateBenefitAdjusterType.ExtraBenefitsBox) returns a new
            // ExtraBenefitsBoxBenefitAdjusterOption on each call.
            builder.Register(c =>
            {
                // The context passed to a registration lambda is valid only during that call, so
                // capturing c in the delegate would fail once it runs later. Resolving
                // IComponentContext gives a context the delegate can keep.
                var context = c.Resolve<IComponentContext>();
                return new PaymentPageTemplateBenefitAdjusterOptionActivator(
                    serviceKey => context.ResolveKeyed<IPaymentPageTemplateBenefitAdjusterOption>(serviceKey));
            });
            
            // Both view factories are exposed only through their interfaces and are not disposed
            // by the container.
            builder.RegisterType<PaymentPageTemplateBenefitsHolderViewFactory>()
                .As<IPaymentPageTemplateBenefitsHolderViewFactory>()
                .ExternallyOwned();

            builder.RegisterType<PaymentPageTemplateBenefitsPanelViewFactory>()
                .As<IPaymentPageTemplateBenefitsPanelViewFactory>()
                .ExternallyOwned();

            // Views go last, but order matters only among registrations sharing one service, and
            // each view here is registered under its own type.
            RegisterViews(builder);
        }

        /// <summary>
        /// Every view is registered by its concrete type, created per resolve and externally owned,
        /// so code that resolves a view is responsible for disposing it.
        /// </summary>
        private void RegisterViews(ContainerBuilder builder)
        {
            builder.RegisterType<PaymentPageTemplateCardView>().ExternallyOwned();
            builder.RegisterType<PaymentPageTemplateCardViewV2>().ExternallyOwned();

            builder.RegisterType<PaymentPageTemplateBenefitText>().ExternallyOwned();
            builder.RegisterType<PaymentPageTemplateBenefitScrollItem>().ExternallyOwned();
            builder.RegisterType<PaymentPageTemplateBenefitSeparatorItem>().ExternallyOwned();
            builder.RegisterType<PaymentPageTemplateBenefitsHolderView>().ExternallyOwned();
            builder.RegisterType<PaymentPageTemplateBenefitView>().ExternallyOwned();
        }
    }
}
