namespace Evtero.Scene.Resource
{
    // order (values) chosen: no file of the sources gives it
    public enum InterpolationType
    {
        None,
        Linear,
        Cubic
    }
}
