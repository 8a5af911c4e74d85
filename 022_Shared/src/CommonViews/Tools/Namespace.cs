namespace BRITEVEX.CommonViews.Tools
{
}
