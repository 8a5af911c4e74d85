namespace Evtero.Graphics.Content
{
    // Imported by BRITEVEX.Machines.Slots.Components.MultiEngine's MultiEngineIconRenderObjectComponent and
    // MultiEngineNInRowPopupComponent, which use no type of it.
}
