namespace BRITEVEX.Shared.Sound
{
}
