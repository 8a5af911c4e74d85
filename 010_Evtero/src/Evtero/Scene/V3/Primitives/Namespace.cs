namespace Evtero.Scene.V3.Primitives { }
