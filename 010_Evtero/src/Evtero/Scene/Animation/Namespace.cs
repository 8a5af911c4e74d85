namespace Evtero.Scene.Animation
{
}
