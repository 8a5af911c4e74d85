namespace SYDENOR.Common.Utils
{
    public enum CountDownMode
    {
        Immidiately,
        Manualy,
        Seconds // value chosen: no file of the sources gives it; counts (not Manualy) and ticks by the refresh interval, like Immidiately
    }
}
