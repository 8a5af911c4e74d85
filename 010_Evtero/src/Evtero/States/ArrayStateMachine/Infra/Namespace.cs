// Imported by BRITEVEX.Machines' WelcomeSoundComponent, which uses no type of it: declared so the import stays valid.
namespace Evtero.States.ArrayStateMachine.Infra
{
}
