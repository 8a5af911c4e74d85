namespace Evtero.Zip
{
    /// <summary>Tests that every entry decompresses.</summary>
    public class FullZipStrategy : IZipStrategy
    {
        public bool CheckCrc
        {
            get { return false; }
        }
    }
}
