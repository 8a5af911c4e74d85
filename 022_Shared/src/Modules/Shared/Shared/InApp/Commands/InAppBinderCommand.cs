/*
 * Registers the "HandleInAppAction" command under the "InApps" name so that its messages are
 * handled by HandleInAppActionCommand.
 */
namespace BRITEVEX.Shared.InApp.Commands
{
    using global::EventBus;
    using EventBusExtensions.Commands;

    public class InAppBinderCommand : GenericCommandBinder
    {
        public InAppBinderCommand(IEventBusSubscriber subscriber)
            : base(subscriber, "InApps")
        {
            Bind("HandleInAppAction").To<HandleInAppActionCommand>().Build();
        }
    }
}
