namespace Evtero.GamePlugin { }
