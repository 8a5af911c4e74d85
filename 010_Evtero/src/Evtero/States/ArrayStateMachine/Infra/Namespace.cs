namespace Evtero.States.ArrayStateMachine.Infra
{
}
