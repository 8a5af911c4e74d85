// Evtero.Diagnostics: the floating popup commands import it but take no type from it. Declared so those imports resolve.
namespace Evtero.Diagnostics { }
