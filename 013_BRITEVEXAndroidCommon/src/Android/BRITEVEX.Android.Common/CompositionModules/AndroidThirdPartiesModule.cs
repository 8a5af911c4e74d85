/*
 * Registers third-party SDK wrappers for the container. Several of them read identifiers from
 * dynamic configuration when first resolved. The Facebook wrapper uses a 15-second timeout and a
 * decorator bound to the game thread scheduler. AndroidOneReward lives once per "Authenticated"
 * lifetime scope.
 */
using System;
using Android.App;
using Autofac;
using Core;
using DynamicConfig;
using Facebook.Common;
using Evtero;
using BRITEVEX.Android.Common.Adx;
using BRITEVEX.Android.Common.AppsFlyer;
using BRITEVEX.Android.Common.TRS;
using BRITEVEX.Arena;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.AppsFlyer;
using BRITEVEX.Shared.CompositionModules;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.TotalRewardsSocial.Communicator;
using Facebook.Android;

namespace BRITEVEX.Android.Common.CompositionModules
{
	public class AndroidThirdPartiesModule : Module
	{
		private readonly Game _game;
		private readonly MainActivity _activity;

		public AndroidThirdPartiesModule(Game game, MainActivity activity)
		{
			_game = game;
			_activity = activity;
		}

		protected override void Load(ContainerBuilder builder)
		{
			// Google Analytics
			builder.RegisterType<AndroidGoogleAnalyticsSettings>().SingleInstance();
			builder.RegisterType<AndroidGoogleAnalytics>().As<IGoogleAnalytics>().SingleInstance();

			// Adx Connect
			builder.RegisterType<AdxConnect>().SingleInstance();
			builder.RegisterType<AdxConnectSettings>().SingleInstance();

			// One Reward
			builder.RegisterType<AndroidOneReward>()
				.As<IOneReward>()
				.InstancePerMatchingLifetimeScope(
					"Authenticated");

			// Facebook
			builder.Register(cntx => new FacebookFacade(
				new FacebookActiveObjectDecorator(
					new AndroidFacebook(_activity,
						_activity,
						cntx.Resolve<IDynamicConfig>().Get<string>("stage_data:facebook_app_id"),
						cntx.Resolve<IDynamicConfig>().Get<string>("stage_data:facebook_namespace"),
						TimeSpan.FromSeconds(15)
					),
					_game.Platform.GameThreadEnvironment.TaskScheduler)
				)
			).As<IFacebook>().SingleInstance();

			// Chartboost
			builder.Register(ctx =>
				new AndroidChartboost(_activity,
					_activity.EventAggregator,
					ctx.Resolve<IDynamicConfig>().Get<string>("chartboost:app_id"),
					ctx.Resolve<IDynamicConfig>().Get<string>("chartboost:app_signature")))
				.As<IChartboost>().SingleInstance();

			// Chooses the real AppsFlyer wrapper or the stub from the "apps_flyer:enabled" config
			// value.
			builder.RegisterBasedOnCondition<IAppsFlyer, AndroidAppsFlyer, AppsFlyerStub>(
				ctx => ctx.Resolve<IDynamicConfig>().Get<bool>("apps_flyer:enabled"))
				.SingleInstance();

			// Casts the game to RenvatraGame, which throws InvalidCastException for any other Game
			// type.
			builder.Register(ctx => new AndroidParamsMapper(_activity, _activity.EventAggregator, ((RenvatraGame)_game).EventAggregator)).As<ParamsMapperBase>().SingleInstance();
		}
	}
}
