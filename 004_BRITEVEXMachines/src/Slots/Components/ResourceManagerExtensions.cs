using Evtero.Polyline;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Slots.Components
{
    /// <summary>The loads the newer slot components make from the machine's resources (their ResourceFactory).</summary>
    public static class ResourceManagerExtensions
    {
        /// <summary>
        /// Loads a polyline sheet of the machine by file name (as MachinesResourceFactory.LoadPolylineSheet does):
        /// the loaded sheet, or null when the machine has no such file.
        /// </summary>
        public static PolylineSheet LoadPolylineSheet(this IResourceManager resources, string filename)
        {
            return resources.TryBuild<PolylineSheet>(filename) ? resources.Get<PolylineSheet>(filename) : null;
        }

        /// <summary>
        /// Loads a resource of the machine by path for the object that uses it (the newer callers name it; the machine's
        /// resource manager keeps the resource until it unloads): the loaded resource, or null when the machine has none.
        /// </summary>
        public static T Load<T>(this IResourceManager resources, string path, object user) where T : class
        {
            return resources.TryBuild<T>(path) ? resources.Get<T>(path) : null;
        }
    }
}
