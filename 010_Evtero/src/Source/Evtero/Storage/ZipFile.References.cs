namespace Evtero.Storage
{
    /// <summary>
    /// A zip file shared by storages: each holder adds a reference, and the last one to let go closes the archive.
    /// </summary>
    public partial class ZipFile
    {
        private int _references;

        public void AddReference()
        {
            _references++;
        }

        public void Release()
        {
            if (_references > 0 && --_references == 0)
                Dispose();
        }
    }
}
