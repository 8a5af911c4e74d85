/*
 * Wires bonus, gift, lotto and special-bonus services and controllers into an Autofac container.
 * Many services are scoped to the lifetime scope tagged "Authenticated", so each such scope shares
 * one instance, and resolving them outside a scope with that tag fails. Controllers and popups are
 * ExternallyOwned, so whoever resolves them, not the container, disposes them. Commands and small
 * helpers keep the default lifetime, which builds a new instance on each resolve. The time-bonus
 * registrations come in through the nested TimeBonusesModule.
 */
using Autofac;
using BRITEVEX.Arena.Arena.FriendsAndGifts;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.Controller;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Controller;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Service;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Storage;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.MysteryGift.Command;
using BRITEVEX.Arena.Arena.LottoBonus;
using BRITEVEX.Arena.Arena.LottoBonus.Controller;
using BRITEVEX.Arena.Arena.LottoBonus.Settings;
using BRITEVEX.Arena.Panels;
using BRITEVEX.Arena.Panels.Bonus;
using BRITEVEX.Arena.Panels.Bonus.Behaviour;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Bonuses.API;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.MegaBonus.Controller;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.MysteryGift;
using BRITEVEX.Shared.UserBonuses;
using BRITEVEX.Shared.UserBonuses.SpecialBonus;
using BRITEVEX.Shared.UserBonuses.SpecialBonus.Model;
using BRITEVEX.TimeBonuses.Registration;
using BRITEVEX.UserBonuses;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Frontend;
using BRITEVEX.UserBonuses.API.Legacy;
using BRITEVEX.UserBonuses.API.SkuModelConverter;
using BRITEVEX.UserBonuses.ModelConverter;
using BRITEVEX.WelcomeBonus.Model;

namespace BRITEVEX.Arena.CompositionModules
{
    public class BonusesModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            // BonusApi is one object per Authenticated scope, exposed under its own type and four
            // interfaces. Every consumer of any of these services within that scope therefore gets
            // the same instance.
            builder.RegisterType<BonusApi>()
                .AsSelf()
                .As<IStarDiceBonusApi>()
                .As<IInviteFriendsApi>()
                .As<IMegaBonusApi>()
                .As<ISpecialBonusApi>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            // IBonusSettingsApi goes through the RegisterBasedOnFeatureName extension, with
            // LottoBonusTimeBonusesApiAdapter and BonusApi as the two candidates and
            // TimeBonusesApiMigration as the feature key. Which class serves the interface is
            // settled by that extension, not here.
            builder.RegisterBasedOnFeatureName<IBonusSettingsApi, LottoBonusTimeBonusesApiAdapter, BonusApi>(GameFeatureString.TimeBonusesApiMigration);

            // Uses the same candidates and feature key as IBonusSettingsApi. Changing one of these
            // two lines without the other would bind the two interfaces by different rules.
            builder.RegisterBasedOnFeatureName<ILottoBonusApi, LottoBonusTimeBonusesApiAdapter, BonusApi>(GameFeatureString.TimeBonusesApiMigration);

            builder.RegisterType<LegacyUserBonusApi>()
            .As<ILegacyUserBonusApi>()
            .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<UserBonusApi>()
                .As<IUserBonusApi>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<UserBonusApiProvider>()
                .As<IUserBonusApiProvider>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<UserBonusBuilder>()
                .As<IUserBonusBuilder>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<LegacyBonusModelBuilder>()
                .As<ILegacyBonusModelBuilder>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<SkuModelConverter>()
                .As<ISkuModelConverter>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            // One registration serves both IUserBonusService and IUserBonusServiceInjectable, so
            // inside an Authenticated scope both resolve to the same instance. Splitting it into
            // two registrations would create two separate objects.
            builder.RegisterType<UserBonusService>()
                .As<IUserBonusService>()
                .As<IUserBonusServiceInjectable>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<BonusPurchaseRecoverService>()
                .As<IBonusPurchaseRecoverService>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            // These commands, like the response validator below, have no lifetime set, so each
            // resolve produces a new instance.
            builder.RegisterType<PlayMysteryGiftBonusCommand>();
            builder.RegisterType<ShowMysteryGiftCollectLaterCommand>();
            // The binder is a container-wide singleton exposed only as IEventBusCommandsBinder, so
            // it outlives every Authenticated scope. It cannot depend on Authenticated-scoped
            // services, because Autofac resolves singletons from the root scope, where that tag is
            // absent.
            builder.RegisterType<MysteryGiftCommandBinder>().As<EventBus.Extensions.Commands.IEventBusCommandsBinder>().SingleInstance();

            builder.RegisterType<UserBonusResponseValidator>();

            // ExternallyOwned controllers are built by the container but never disposed by it.
            // Disposal is left to the code that resolved them.
            builder.RegisterType<BonusController>().ExternallyOwned();
            builder.RegisterType<BonusPurchaseRecoveryController>().ExternallyOwned();
            builder.RegisterType<BonusBoostersController>().ExternallyOwned();
            builder.RegisterType<HrPowerController>().ExternallyOwned();
            // The three lotto controllers also get their public settable properties filled after
            // construction. Those injected dependencies are therefore not yet set while their
            // constructors run.
            builder.RegisterType<LottoBonusController>().PropertiesAutowired().ExternallyOwned();
            builder.RegisterType<LottoBonusFreeController>().PropertiesAutowired().ExternallyOwned();
            builder.RegisterType<LottoBonusPremiumController>().PropertiesAutowired().ExternallyOwned();
            builder.RegisterType<UserBonusController>().ExternallyOwned();
            // The gift-card storage is a root singleton, so its state survives across
            // Authenticated scopes. The statistics and analytics services below are rebuilt for
            // each scope instead.
            builder.RegisterType<ExtendGiftCardsStorage>().As<IExtendGiftCardsStorage>().SingleInstance();
            builder.RegisterType<ExtendGiftCardsResultPopup>().ExternallyOwned();
            builder.RegisterType<ExtendGiftCardsLimitOfferPopup>().ExternallyOwned();
            builder.RegisterType<ExtendGiftCardsController>().ExternallyOwned();
            builder.RegisterType<ExtendGiftCardsResultController>().ExternallyOwned();
            builder.RegisterType<GiftCardStatistics>().As<IGiftCardsStatistics>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<ExtendGiftCardsAnalytics>().As<IExtendGiftCardsAnalytics>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<MysteryGiftController>().ExternallyOwned();
            builder.RegisterType<MegaBonusBoostMeController>().ExternallyOwned();
            builder.RegisterType<CollectGiftCoinsBonusController>().ExternallyOwned();
            builder.RegisterType<RewardedVideosSpecialBonusController>().ExternallyOwned();
            // The indication behaviour has the default lifetime, so each consumer gets its own
            // instance.
            builder.RegisterType<SpecialBonusPromotionInidicationBehaviour>().As<ISpecialBonusPromotionInidicationBehaviour>();

            // Both settings classes are registered as themselves, with one instance per
            // Authenticated scope.
            builder.RegisterType<LottoBonusSettings>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<WelcomeBonusSettings>().InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<ShowLottoBonusReadyCommand>();

            // Adds all of TimeBonusesModule's registrations to this same builder.
            builder.RegisterModule(new TimeBonusesModule());

            // The two model builders are created on each resolve, while SpecialBonusService is
            // shared within an Authenticated scope.
            builder.RegisterType<LottoBonusModelBuilder>().As<ILottoBonusModelBuilder>();
            builder.RegisterType<SpecialBonusModelBuilder>().As<ISpecialBonusModelBuilder>();
            builder.RegisterType<SpecialBonusService>().As<ISpecialBonusService>().InstancePerMatchingLifetimeScope("Authenticated");
        }
    }
}
