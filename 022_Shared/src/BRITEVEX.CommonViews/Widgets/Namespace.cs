namespace BRITEVEX.CommonViews.Widgets
{
}
