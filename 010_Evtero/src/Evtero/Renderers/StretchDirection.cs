namespace Evtero.Renderers
{
    /// <summary>Which way StretchMode may scale a sprite to its renderer's Size: only up, only down, or both.</summary>
    public enum StretchDirection
    {
        // values chosen: no file of the first commit gives them (MachineSidePanelsComponent names Both)
        Both,
        UpOnly,
        DownOnly,
    }
}
