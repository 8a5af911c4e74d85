// Evtero.Services: the top panel (TopPanel.Locale.cs) and CelticShoresWildsChangesComponent import it but take no type from it. Declared so those imports resolve.
namespace Evtero.Services { }
