namespace Evtero.Scene.ImageScene
{
}
