namespace BRITEVEX.Shared.Infra
{
}
