namespace Evtero.Scene
{
    /// <summary>Scene: the object lives on its scene's frames; Interface: it drives its own frames while it plays.</summary>
    public enum ComponentLifeMode
    {
        Scene,
        Interface
    }
}
