namespace Evtero.SceneV2.Widgets
{
    /// <summary>When a scroll bar shows: always, while scrolling (then hides), or only when the content is larger than the viewport.</summary>
    public enum ScrollBarStyle
    {
        AlwaysVisible,
        AutoHide,
        DependsContent,
        // A fixed-size bar (FixedScrollBar) shown only while there is content to scroll (MvcUtils mirrors its visibility).
        Fixed = DependsContent
    }
}
