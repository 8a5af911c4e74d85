// Imported (using Evtero.Reanimation, Evtero.Reanimation.PropValues) by MiniGame21's ResourceConstants without using any type of them.
namespace Evtero.Reanimation.PropValues { }
