using System;

namespace Evtero.Components
{
    /// <summary>
    /// What a node registers with the game besides its place in the scene tree (GameIconNode asks for nothing more:
    /// None; it is updated and drawn through its parent).
    /// </summary>
    [Flags]
    public enum RegistrationOptions
    {
        None = 0
    }
}
