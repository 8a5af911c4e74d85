/*
 * Holds the IDirectory passed to the constructor and returns that same instance from GetDirectory,
 * with no checks, so null is stored and returned as given.
 */
using Evtero;
using SyncPclStorage;

namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    public class CustomCheatGameDirectory
    {
        private readonly IDirectory _directory;
        public CustomCheatGameDirectory(IDirectory directory)
        {
            _directory = directory;
        }

        public IDirectory GetDirectory()
        {
            return _directory;
        }
    }
}
