namespace Evtero.Input
{
    /// <summary>The kind of on-screen keyboard a text field asks for. Values chosen: no file of the first commit gives them.</summary>
    public enum SoftInputType
    {
        Text = 0,
        NumberInput = 1
    }
}
