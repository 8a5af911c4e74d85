namespace Evtero.Scene.StateMachines
{
}
