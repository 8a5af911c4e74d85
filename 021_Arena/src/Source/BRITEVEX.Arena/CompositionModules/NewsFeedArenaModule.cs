/*
 * Registers the news-feed parts. The image storage monitor and the background image loader are
 * container-wide singletons, and each of the two commands is built anew per resolve. The icon
 * controller and views are externally owned, so the container never disposes them.
 */
using Autofac;
using BRITEVEX.Arena.NewsFeed;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.AutofacExtensions;
using SM.NewsFeed.API.Contracts;

namespace BRITEVEX.Arena.CompositionModules
{
	public class NewsFeedArenaModule : IModuleBootstrapper
	{
		public void Register(ContainerBuilder builder)
		{
			builder.RegisterType<NewsFeedImagesStorageMonitor>().As<INewsFeedImagesStorageMonitor>().SingleInstance();
			builder.RegisterType<NewsFeedBackgroundImagesLoader>().As<INewsFeedBackgroundImagesLoader>().SingleInstance();
			builder.RegisterType<NewsFeedRunBackgroundImagesLoadingCommand>().As<INewsFeedRunBackgroundImagesLoadingCommand>();
			builder.RegisterType<NewsFeedEnsureFirstInAppCommand>().As<INewsFeedEnsureFirstInAppCommand>();

			builder.RegisterType<NewsFeedIconController>().ExternallyOwned();
			builder.RegisterType<NewsFeedIconView>().ExternallyOwned();
			builder.RegisterType<NewsFeedIconReminderView>().ExternallyOwned();
			// The later InstancePerMatchingLifetimeScope call replaces the SingleInstance
			// lifetime, which leaves one settings object per "Authenticated" scope.
			builder.RegisterType<NewsFeedIconSettings>().SingleInstance().InstancePerMatchingLifetimeScope("Authenticated");
		}
	}
}
