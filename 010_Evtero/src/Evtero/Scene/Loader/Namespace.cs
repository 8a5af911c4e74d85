namespace Evtero.Scene.Loader
{
}
