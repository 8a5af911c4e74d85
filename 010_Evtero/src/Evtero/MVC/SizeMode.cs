namespace Evtero.MVC
{
    /// <summary>How an item view sizes its items: fitted to their cells, scrolled at their own size, grown, or relative.</summary>
    public enum SizeMode
    {
        Fit,
        Scroll,
        Grow,
        Relative,
        // Neither fitted nor scrolled: items keep their own size, the view the size its owner sets (ArenaPanel's games table).
        // value chosen: no file of the first commit gives it
        Manual,
    }
}
