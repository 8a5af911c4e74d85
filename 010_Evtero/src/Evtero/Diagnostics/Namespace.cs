namespace Evtero.Diagnostics { }
