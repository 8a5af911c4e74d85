// The reels engine's entities namespace: the files that import it (EntityCacheMappingSystem, SlotStateComponent, …)
// use none of its types in this version, so it is declared here for their using directives.
namespace ReelsEngine.Entities
{
}
