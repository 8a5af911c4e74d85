namespace BRITEVEX.Machines.Constants.Converters
{
}
