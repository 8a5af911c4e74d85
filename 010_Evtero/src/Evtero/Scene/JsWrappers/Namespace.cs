namespace Evtero.Scene.JsWrappers
{
}
