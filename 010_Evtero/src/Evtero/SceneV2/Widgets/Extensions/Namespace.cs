namespace Evtero.SceneV2.Widgets.Extensions
{
}
