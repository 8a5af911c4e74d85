namespace Evtero.Scene.Loader
{
    // Imported by BRITEVEX.Machines.SlotEngine.ArtEngine.Core's ArtEngineContext and ArtEngineComponent, which use no type of it.
}
