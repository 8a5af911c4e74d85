namespace Evtero.Graphics.Primitives { }
