namespace Evtero.SceneV2.Widgets
{
    /// <summary>When a scroll bar shows: always, while scrolling (then hides), or only when the content is larger than the viewport.</summary>
    public enum ScrollBarStyle
    {
        AlwaysVisible,
        AutoHide,
        DependsContent,
        // A fixed-size bar (FixedScrollBar) shown only while there is content to scroll (MvcUtils mirrors its visibility).
        Fixed = DependsContent,
        // The iOS way: the bar shows while the content is dragged and hides after (value chosen: no file of the first
        // commit gives it; V3 MvcUtils' slider, whose track follows the bar's visibility).
        IOS = AutoHide
    }
}
