/*
 * Extension helpers that try to build a resource by name and return the built instance, or null
 * when TryBuild reports failure. Callers therefore test the result for null to detect a missing
 * file.
 */
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Slots.Components
{
    public static class ResourceManagerExtensions
    {
        public static PolylineSheet LoadPolylineSheet(this IResourceManager resources, string filename)
        {
            return resources.TryBuild<PolylineSheet>(filename) ? resources.Get<PolylineSheet>(filename) : null;
        }

        public static T Load<T>(this IResourceManager resources, string path, object user) where T : class
        {
            return resources.TryBuild<T>(path) ? resources.Get<T>(path) : null;
        }
    }
}
