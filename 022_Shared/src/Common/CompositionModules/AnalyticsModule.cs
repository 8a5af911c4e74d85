/*
 * Registers analytics services with Autofac: a single RenvatraAnalytics instance, AppsFlyer and
 * AdWords settings read from dynamic config, an AdWords tracker and the application state holder.
 * The LoadingTimeEventSender given to the constructor receives the analytics instance as soon as
 * the container first creates it. That way it reports through the same singleton that every other
 * consumer resolves.
 */
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Analytics;
using RenvatraAnalytics = BRITEVEX.Analytics.RenvatraAnalytics;
using BRITEVEX.Analytics.AdWords;
using BRITEVEX.Analytics.AppsFlyer;
using Autofac;
using DynamicConfig;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Contracts.GameState;
using BRITEVEX.Shared.Application;

namespace BRITEVEX.Shared.CompositionModules
{
    public class AnalyticsModule : IModuleBootstrapper
    {
        private readonly LoadingTimeEventSender _loadingTimeEventSender;

        public AnalyticsModule( LoadingTimeEventSender loadingTimeEventSender)
        {
            _loadingTimeEventSender = loadingTimeEventSender;
        }

        public void Register(ContainerBuilder builder)
        {
            // Because the registration is SingleInstance, OnActivated runs once, when the first
            // resolve creates the instance. The sender is not wired up until something resolves
            // this service.
            builder.RegisterType<RenvatraAnalytics>().As<IRenvatraAnalytics>().AsSelf().SingleInstance().OnActivated(args =>
            {
                _loadingTimeEventSender.SetRenvatraAnalytics(args.Instance);
            });


            builder.Register(ctx => new AppsFlyerSettings(
                    ctx.Resolve<IDynamicConfig>().Get<string>("apps_flyer:apps_flyer_key"),
                ctx.Resolve<IAppSettings>().Guid.Value))
                   .SingleInstance();

            builder.RegisterType<AdWordsTracker>().SingleInstance();
            builder.RegisterType<AdWordsTrackerSettings>().WithParameter((pi, ctx) => pi.ParameterType == typeof(int) && pi.Name == "fireAdwordsPaymentConversion",
                                                                        (pi, ctx) => ctx.Resolve<IDynamicConfig>().Get<int>("adwords:fire_adwords_payment_conversion"));

            builder.RegisterType<ApplicationStateHolder>().As<IApplicationStateHolder>().SingleInstance();
        }
    }
}
