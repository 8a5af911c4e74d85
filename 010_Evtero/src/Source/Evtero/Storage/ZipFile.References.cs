/*
 * Counts references on a ZipFile and disposes it when the last reference is released.
 */
namespace Evtero.Storage
{
    public partial class ZipFile
    {
        private int _references;

        public void AddReference()
        {
            _references++;
        }

        public void Release()
        {
            // A Release while the count is already zero does nothing. For example, two
            // AddReference calls followed by two Release calls dispose the file on the second
            // Release.
            if (_references > 0 && --_references == 0)
                Dispose();
        }
    }
}
