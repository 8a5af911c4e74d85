/*
 * Builds the executable command for a binding, resolving each command type from Autofac with the
 * ResponseWithTopic passed as a typed parameter. A binding with no error handlers and one command
 * type returns that command directly. Otherwise the commands are wrapped in a parallel or
 * sequenced decorator, and that decorator is wrapped again in an error-handler decorator when
 * handlers exist. Only the outermost command gets RaiseEventOnComplete set, so only it publishes
 * the response.
 */
using System.Linq;
using Autofac;
using EventBus;
using EventBus.Extensions.Commands;

namespace BRITEVEX.EventBusExtensions.Commands
{
    public class EventBusCommandsFactory : IEventBusCommandsFactory
    {
        private readonly IComponentContext _componentContext;

        public EventBusCommandsFactory(IComponentContext componentContext)
        {
            _componentContext = componentContext;   
        }
        
        public IEventBusCommand Resolve(CommandBinding binding, ResponseWithTopic responseWithTopic)
        {
            if (!binding.ErrorHandlers.Any() && binding.CommandTypes.Count() == 1)
            {
                //if simple
                var singleCommand = _componentContext
                    .Resolve(binding.CommandTypes.First(), new TypedParameter(
                        typeof(ResponseWithTopic), responseWithTopic)) as IEventBusCommand;
                // If the resolved object is not an IEventBusCommand, the cast gives null and the
                // code falls through to the decorator path.
                if (singleCommand != null)
                {
                    singleCommand.RaiseEventOnComplete = true;
                    return singleCommand;
                }
            }

            var busService = _componentContext.Resolve<IEventBusService>();
            
            var busCommand = binding.CommandTypes
                .Select(p => _componentContext.Resolve(p, new TypedParameter(
                    typeof(ResponseWithTopic), responseWithTopic)) as IEventBusCommand)
                .ToList();
            
            IEventBusCommand after;
            
            if (binding.InParallel)
            {
                after = new ParallelCommandDecorator(responseWithTopic, busCommand,
                    busService);
            }
            else
            {
                after = new SequencedCommandDecorator(responseWithTopic, busCommand,
                    busService);
            }

            // Example: two command types, sequential, with no handlers returns the
            // SequencedCommandDecorator itself; adding one handler wraps it once more.
            if (!binding.ErrorHandlers.Any())
            {
                after.RaiseEventOnComplete = true;
                return after;
            }

            return new ErrorHandlerCommandDecorator(responseWithTopic, 
                _componentContext.Resolve<IEventBusErrorHandlersFactory>(), after, 
                binding.ErrorHandlers, busService){RaiseEventOnComplete = true};
        }
    }
}
