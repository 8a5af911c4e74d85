namespace Evtero.Services { }
