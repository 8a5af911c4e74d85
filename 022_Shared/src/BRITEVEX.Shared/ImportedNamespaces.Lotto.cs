namespace BRITEVEX.Contracts.Settings.GameSettings
{
}
