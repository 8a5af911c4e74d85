namespace Evtero.Scheduler { }
