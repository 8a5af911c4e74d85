// The reels engine's view namespace: the files that import it (DefaultIconModel, ReelAnimatonActivators, …)
// use none of its types in this version, so it is declared here for their using directives.
namespace ReelsEngine.View
{
}
