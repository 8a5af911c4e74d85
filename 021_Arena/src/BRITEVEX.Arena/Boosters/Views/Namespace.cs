namespace BRITEVEX.Arena.Boosters.Views
{
}
