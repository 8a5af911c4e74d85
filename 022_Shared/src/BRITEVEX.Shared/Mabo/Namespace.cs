namespace BRITEVEX.Shared.Mabo
{
}
