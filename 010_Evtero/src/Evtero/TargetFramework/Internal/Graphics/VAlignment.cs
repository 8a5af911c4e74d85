namespace Evtero.Graphics
{
    public enum VAlignment
    {
        None,
        Top,
        Center,
        Bottom,
        Middle = Center // newer name of Center (vertical middle), set by 022's card views
    }
}
