/*
 * Starts and stops every event bus command binder the container supplies. Start calls BindAll on
 * each binder in sequence order, and Dispose passes each one to DisposeIfNotNull. The injected
 * sequence is enumerated afresh on each of these calls.
 */
using System.Collections.Generic;
using EventBus.Extensions.Commands;
using Evtero.Ext;
using XLog;

namespace BRITEVEX.Orchestrator.Registration
{
	public class EventBusBinderStarter : IModuleStartable
    {
        private readonly IEnumerable<IEventBusCommandsBinder> _binder;
        private readonly Autofac.IComponentContext _context;

        private readonly Logger Logger = LogManager.Default.GetLogger(typeof(EventBusBinderStarter).ToString());

        public EventBusBinderStarter(IEnumerable<IEventBusCommandsBinder> binder, Autofac.IComponentContext context)
        {
            _binder = binder;
            _context = context;
        }

        public void Dispose()
        {
            foreach(var b in _binder)
            {
                b.DisposeIfNotNull();
            }
        }

        public void Start()
        {
            foreach (var b in _binder)
            {
                b.BindAll();
            }
        }
	}
}
