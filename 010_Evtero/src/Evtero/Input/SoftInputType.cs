namespace Evtero.Input
{
    // values chosen: no file of the first commit gives them
    public enum SoftInputType
    {
        Text = 0,
        NumberInput = 1
    }
}
