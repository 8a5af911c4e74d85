// Namespace the generated V3 popups of Dorvenia.CommonViews import without using a type of it.
namespace ContentSystem.Scenes.Impl
{
}
