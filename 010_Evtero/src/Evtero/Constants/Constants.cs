namespace Evtero.Constants
{
    public static class Constants
    {
        // value chosen: no file of the sources gives it
        public const double MinDiff = 0.0001;
    }
}
