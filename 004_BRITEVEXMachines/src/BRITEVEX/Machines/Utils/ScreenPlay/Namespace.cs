namespace BRITEVEX.Machines.Utils.ScreenPlay.AnimationCommand.Animators
{
}
