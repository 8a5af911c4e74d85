// Evtero.State: ProgressPanelComponent imports it but takes no type from it (its states come from Evtero.States). Declared so the import resolves.
namespace Evtero.State { }
