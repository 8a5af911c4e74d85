/*
 * Binds the "ContactSupport" event on the "ServicePopups" topic to ContactSupportBusCommand,
 * exposing that single binding to the base binder.
 */
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions.Commands;


namespace BRITEVEX.Shared.ContactSupport
{
    public class ContactSupportCommandBinder : BaseCommandBinder
    {
        private readonly List<CommandBinding> _bindings = new List<CommandBinding>();

        public ContactSupportCommandBinder(IEventBusSubscriber subscriber) : base(subscriber)
        {
            _bindings.Add(new CommandBinding("ServicePopups", "ContactSupport", typeof(ContactSupportBusCommand), "contact_support_command"));
        }

        public override IEnumerable<CommandBinding> Bindings
        {
            // Returns the same list instance on every call; it holds the one binding added in the
            // constructor.
            get { return _bindings; }
        }
    }
}
