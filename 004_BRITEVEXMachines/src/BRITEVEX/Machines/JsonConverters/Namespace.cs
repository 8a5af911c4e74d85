namespace BRITEVEX.Machines.JsonConverters
{
}
