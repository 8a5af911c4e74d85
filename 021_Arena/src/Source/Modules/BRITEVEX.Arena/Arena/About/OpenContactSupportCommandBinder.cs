/*
 * Registers OpenContactSupportCommand to run for the "OpenContactSupport" binding under the
 * "ServicePopups" name given to the base binder.
 */
using EventBus;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Arena.Arena.About
{
    public class OpenContactSupportCommandBinder : GenericCommandBinder
    {
        public OpenContactSupportCommandBinder(IEventBusSubscriber subscriber)
            : base(subscriber, "ServicePopups")
        {
            Bind("OpenContactSupport")
                .To<OpenContactSupportCommand>()
                .Build();
        }
    }
}
