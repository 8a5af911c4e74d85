namespace Evtero.State { }
