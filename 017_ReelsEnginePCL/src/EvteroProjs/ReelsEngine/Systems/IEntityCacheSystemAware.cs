/*
 * Lets an EntityCacheMappingSystem be injected into or read from an implementer.
 */
namespace ReelsEngine.Systems
{
    public interface IEntityCacheSystemAware
    {
        EntityCacheMappingSystem EntityCacheMappingSystem { get; set; }
    }
}
