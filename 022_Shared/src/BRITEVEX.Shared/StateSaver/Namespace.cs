namespace BRITEVEX.Shared.StateSaver
{
}
