namespace Evtero.Scene.AnimationUtils.NState
{
}
