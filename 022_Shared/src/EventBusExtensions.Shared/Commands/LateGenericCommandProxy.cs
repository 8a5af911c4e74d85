/*
 * Extends the generic proxy with late binders, which are handed to the base together with the
 * ordinary binders. Their BindAll runs only when Initialize is called, not during construction.
 */
using System.Collections.Generic;
using System.Linq;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;

namespace BRITEVEX.EventBusExtensions.Commands
{
    public class LateGenericCommandProxy : GenericCommandProxy
    {
        private readonly IEnumerable<ILateEventBusCommandsBinder> _lateBindings;
        
        public LateGenericCommandProxy(IEventBusService busService, IEnumerable
                <ILateEventBusCommandsBinder> lateBindings, IEnumerable<IEventBusCommandsBinder> bindings, 
            IEventBusCommandsFactory factory,
            EventBusProxyStorage storage) :
            base(busService, bindings.Concat(lateBindings), factory, storage)
        {   
            _lateBindings = lateBindings;
        }

        public void Initialize()
        {
            // Called once per late binder, in enumeration order.
            foreach (var lateBinding in _lateBindings)
            {
                lateBinding.BindAll();
            }
        }
    }
}
