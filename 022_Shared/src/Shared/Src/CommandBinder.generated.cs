/*
 * Binds "TrackInstallationCommand" to TrackInstallationEventBusCommand in the binder's
 * constructor, passing the subscriber and "General" to the base binder.
 */
using BRITEVEX.Shared.Analytics.Commands;
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Shared.Analytics.Commands
{
  public class AnalyticsCommandBinder : BRITEVEX.EventBusExtensions.Commands.GenericCommandBinder
	{
	  public AnalyticsCommandBinder(global::EventBus.IEventBusSubscriber subscriber)
	    : base(subscriber, "General"){
			Bind("TrackInstallationCommand")
				.To<TrackInstallationEventBusCommand>()
				.Build();
		}
	}
}
