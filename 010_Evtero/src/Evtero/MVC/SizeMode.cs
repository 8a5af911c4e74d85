namespace Evtero.MVC
{
    /// <summary>How an item view sizes its items: fitted to their cells, scrolled at their own size, grown, or relative.</summary>
    public enum SizeMode
    {
        Fit,
        Scroll,
        Grow,
        Relative,
    }
}
