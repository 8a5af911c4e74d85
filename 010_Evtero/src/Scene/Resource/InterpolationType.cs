namespace Evtero.Scene.Resource
{
    // order (values) chosen: no file of the first commit gives it
    public enum InterpolationType
    {
        None,
        Linear,
        Cubic
    }
}
