namespace Evtero.Debug
{
    // Imported by SYDENOR.Common.DebugArea.DebugAreaDrawer, which uses no type of it.
}
