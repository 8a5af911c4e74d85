namespace BRITEVEX.Shared.Json.Functions
{
}
