// Evtero.Scheduler: MiniGame341's scripts import it but take no type from it. Declared so those imports resolve.
namespace Evtero.Scheduler { }
