namespace Evtero.Renderers
{
    public enum StretchDirection
    {
        // values chosen: no file of the sources gives them (MachineSidePanelsComponent names Both)
        Both,
        UpOnly,
        DownOnly,
    }
}
