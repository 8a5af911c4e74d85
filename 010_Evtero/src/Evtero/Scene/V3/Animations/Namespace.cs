namespace Evtero.Scene.V3.Animations { }
