namespace Evtero.Graphics
{
    public enum HAlignment
    {
        None,
        Left,
        Center,
        Right,
        Near = Left // newer name of Left (the leading edge), UniformGridConfiguration's default
    }
}
