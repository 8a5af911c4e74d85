namespace Evtero.SceneV2.Widgets
{
    public enum ScrollBarStyle
    {
        AlwaysVisible,
        AutoHide,
        DependsContent,
        Fixed = DependsContent,
        // value chosen: no file of the first commit gives it
        IOS = AutoHide
    }
}
