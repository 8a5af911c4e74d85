namespace Evtero.SceneV2.Widgets
{
    public enum ScrollBarStyle
    {
        AlwaysVisible,
        AutoHide,
        DependsContent,
        Fixed = DependsContent,
        // value chosen: no file of the sources gives it
        IOS = AutoHide
    }
}
