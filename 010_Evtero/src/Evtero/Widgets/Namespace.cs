namespace Evtero.Widgets { }
