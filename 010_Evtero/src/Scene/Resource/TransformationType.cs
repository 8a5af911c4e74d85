namespace Evtero.Scene.Resource
{
    // Members named by ActionBuilder/Resources.cs; order (values) chosen: no file of the first commit gives it.
    // Basic: the frames are added to the value the node has when the action begins; Absolute: the frames are set as they are.
    public enum TransformationType
    {
        Basic,
        Absolute
    }
}
