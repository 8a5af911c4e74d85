namespace Evtero.Transition { }
