namespace Evtero.Input
{
    // values chosen: no file of the sources gives them
    public enum SoftInputType
    {
        Text = 0,
        NumberInput = 1
    }
}
