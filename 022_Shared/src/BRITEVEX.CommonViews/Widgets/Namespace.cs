// Imported by the arena's SimpleFeatureIconView, which takes no type from it; declared for the using directive.
namespace BRITEVEX.CommonViews.Widgets
{
}
