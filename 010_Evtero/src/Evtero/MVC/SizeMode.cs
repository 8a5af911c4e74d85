namespace Evtero.MVC
{
    public enum SizeMode
    {
        Fit,
        Scroll,
        Grow,
        Relative,
        // value chosen: no file of the sources gives it
        Manual,
    }
}
