/*
 * Maps two command names under the "FeatureInfo" group to their handling command classes, one
 * showing a video and one an image.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Shared.FeatureInfoVideo.Commands
{
	public class FeatureInfoCommandBinder : GenericCommandBinder
	{
		public FeatureInfoCommandBinder(IEventBusSubscriber subscriber) : base(subscriber, "FeatureInfo")
		{
			Bind("ShowFeatureInfoVideo").To<ShowFeatureInfoVideoCommand>().Build();
			Bind("ShowFeatureInfoImage").To<ShowFeatureInfoImageCommand>().Build();
		}
	}
}
