namespace Evtero.Animations { }
