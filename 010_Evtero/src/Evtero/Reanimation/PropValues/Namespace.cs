namespace Evtero.Reanimation.PropValues { }
