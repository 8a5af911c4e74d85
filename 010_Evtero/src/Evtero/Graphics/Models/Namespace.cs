namespace Evtero.Graphics.Models
{
    // Imported by BRITEVEX.Machines.UI.Icons.IconReelIconsSceneObject, which uses no type of it.
}
