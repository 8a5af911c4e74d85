namespace BRITEVEX.Shared.BottomPanel
{
}
