/*
 * Registers the loading flow with an Autofac builder. The presenter gets a null
 * LoadingFlowParameters argument. The three loaders are all exposed as ILoader, so a consumer can
 * resolve them together as a collection. The overlay and the V2 error-handling registrations are
 * added last.
 */
#region using

using Autofac;
using SYDENOR.Common.View;
using BRITEVEX.Viper.Extensions.ErrorHandlingV2.Bootstrap;
using BRITEVEX.Viper.Extensions.LoadingFlow.Common;
using BRITEVEX.Viper.Extensions.LoadingFlow.Loader;
using BRITEVEX.Viper.Extensions.LoadingFlow.Presenter;

#endregion

namespace BRITEVEX.Viper.Extensions.LoadingFlow.Bootstrap
{
	public static class LoadingFlowConfiguration
	{
		public static void ConfigureBuilder( ContainerBuilder builder )
		{
			builder.RegisterType< LoadingFlowPresenter >().WithParameter( TypedParameter.From< LoadingFlowParameters >( null ) );

			builder.RegisterType< StaticAssetsLoader >().As< ILoader >();
			builder.RegisterType< DynamicAssetsLoader >().As< ILoader >();
			builder.RegisterType< CustomLoader >().As< ILoader >();

			builder.RegisterType< Overlay >().As< IOverlay >();

			ErrorHandlingConfiguration.ConfigureBuilder( builder );
		}
	}
}
