/*
 * Handles a contact-support event from the bus by forwarding it to the IContactSupportCommand
 * supplied by the command factory, passing on the view context and popup text carried in the event
 * parameters.
 */
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Contracts.Command;
using System.Threading.Tasks;
using BRITEVEX.EventBusExtensions.Params;


namespace BRITEVEX.Shared.ContactSupport
{
    public class ContactSupportBusCommand : EventBusCommand<ContactSupportBusCommandParams>
    {
        private readonly ICommandFactory _commandFactory;
        public ContactSupportBusCommand(ResponseWithTopic responseWithTopic, IEventBusService busService, ICommandFactory commandFactory)
            : base(responseWithTopic, busService)
        {
            _commandFactory = commandFactory;
        }

        protected override Task ProcessCommand(ContactSupportBusCommandParams param)
        {
            // A fresh command is fetched on each event. The second argument is left at its
            // default, so no cancellation token is passed along.
            return _commandFactory.Get<IContactSupportCommand>().Execute(param.ViewContext, default, param.PopupTextDescriptor);
        }
    }
}
