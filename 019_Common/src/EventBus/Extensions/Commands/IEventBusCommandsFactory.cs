/*
 * Creates the command for a binding, given where that command should publish its completion.
 */
namespace EventBus.Extensions.Commands
{
    public interface IEventBusCommandsFactory
    {
        IEventBusCommand Resolve(CommandBinding binding, ResponseWithTopic responseWithTopic);
    }
}
