/*
 * Content provider for machine assets that can hold one extra provider for game-specific content.
 * It also chooses the config folder, "config" when that entry exists and "common" otherwise.
 */
using ContentSystem;

namespace BRITEVEX.Machines.Resources
{
    public class MachinesContentProvider : ContentProvider
    {
        public MachinesContentProvider _additionalProvider ;
        
        public MachinesContentProvider(ContentHierarchy hierarchy) : base(hierarchy) { }

        /// <summary>
        /// Only one extra provider is kept: a later call replaces the earlier one, and gameId is
        /// not stored.
        /// </summary>
        public void AddContentProvider(int gameId, MachinesContentProvider provider)
        {
            _additionalProvider = provider;
        }

        public MachinesContentProvider GetProvider(int gameId)
        {
            // Returns the stored extra provider for any gameId, or null if none was added.
            return _additionalProvider;
        }
        
        public string GetConfigFolder()
        {
            return Contains("config") ? "config" : "common";
        }
    }
}
