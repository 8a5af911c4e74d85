namespace Evtero.BaseGame { }
