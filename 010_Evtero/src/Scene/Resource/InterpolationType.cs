namespace Evtero.Scene.Resource
{
    // Members named by ActionBuilder; order (values) chosen: no file of the first commit gives it.
    // How an Interpolation<T> moves between its frames (ActionBuilder picks the interpolation function by it).
    public enum InterpolationType
    {
        None,
        Linear,
        Cubic
    }
}
