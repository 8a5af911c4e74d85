namespace Evtero.Scene.Js
{
}
